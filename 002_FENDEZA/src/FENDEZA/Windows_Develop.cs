/*
 * A window component that forwards each lifecycle call to a presenter created by reflection, like
 * Windows_Android, but it resolves the type with Type.GetType and does not use GameController.
 * InitPresenter creates an instance of FENDEZA.<windowName> and caches the public method named
 * after each lifecycle step. Each override then invokes the cached method on that instance if the
 * method exists. Unity's Update and OnDestroy messages feed OnUpdate and Destory.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace FENDEZA
{
    public class Windows_Develop : Windows_Base
    {
        private Type m_type = null;
        private object m_presenter = null;

        System.Reflection.MethodInfo mFnInit;
        System.Reflection.MethodInfo mFnShow;
        System.Reflection.MethodInfo mFnClose;
        System.Reflection.MethodInfo mFnHide;

        System.Reflection.MethodInfo mFnOnShow;
        System.Reflection.MethodInfo mFnOnUpdate;
        System.Reflection.MethodInfo mFnOnClose;
        System.Reflection.MethodInfo mFnOnHide;
        System.Reflection.MethodInfo mFnOnExit;
        System.Reflection.MethodInfo mFnOnRefresh;
        System.Reflection.MethodInfo mFnOnDestory;

        System.Reflection.MethodInfo mFnBindView;
        bool _isStart = false;

        public override void InitPresenter(string windowName)
        {
            // Type.GetType with a name that is not assembly-qualified searches only the calling
            // assembly and the core library, so the presenter must be compiled alongside this
            // class. An unknown name yields null, and CreateInstance then throws.
            m_type = Type.GetType("FENDEZA." + windowName);
            m_presenter = System.Activator.CreateInstance(m_type);
            // Lookups find public methods only; an overloaded name throws.
            mFnInit = m_type.GetMethod("Init");
            mFnShow = m_type.GetMethod("Show");
            mFnClose = m_type.GetMethod("Close");
            mFnHide = m_type.GetMethod("Hide");
            mFnOnShow = m_type.GetMethod("OnShow");
            mFnOnUpdate = m_type.GetMethod("OnUpdate");
            mFnOnClose = m_type.GetMethod("OnClose");
            mFnOnHide = m_type.GetMethod("OnHide");
            mFnOnExit = m_type.GetMethod("OnExit");
            mFnOnRefresh = m_type.GetMethod("OnRefresh");
            mFnOnDestory = m_type.GetMethod("OnDestory");
            mFnBindView = m_type.GetMethod("BindView");
        }

        /// <summary>
        /// Unity calls this every frame, so the presenter's OnUpdate runs once per frame.
        /// </summary>
        void Update()
        {
            this.OnUpdate();
        }

        /// <summary>
        /// Unity's OnDestroy message reaches the presenter's OnDestory through Destory.
        /// </summary>
        void OnDestroy()
        {
            this.Destory();
        }

        /// <summary>
        /// 绑定窗口
        /// </summary>
        public override void BindView()
        {
            // Only the cached method is checked, not the presenter. Before InitPresenter runs,
            // every cached method is null, so each forwarder returns early.
            if (mFnBindView == null)
            {
                return;
            }
            // Passes the window's GameObject as the single argument; Invoke throws if the
            // presenter's BindView signature does not accept it.
            mFnBindView.Invoke(m_presenter, new object[] { gameObject });
        }
        public override void Init()
        {
            if (mFnInit == null)
            {
                return;
            }
            // Null arguments match the parameterless lifecycle methods.
            mFnInit.Invoke(m_presenter, null);
        }
        public override void OnRefresh()
        {
            if (mFnOnRefresh == null)
            {
                return;
            }
            mFnOnRefresh.Invoke(m_presenter, null);
        }
        public override void Show()
        {
            if (mFnShow == null)
            {
                return;
            }
            mFnShow.Invoke(m_presenter, null);
        }

        public override void OnShow()
        {
            if (mFnOnShow == null)
            {
                return;
            }
            mFnOnShow.Invoke(m_presenter, null);
        }
        public override void OnUpdate()
        {
            if (mFnOnUpdate == null)
            {
                return;
            }
            mFnOnUpdate.Invoke(m_presenter, null);
        }

        public override void Close()
        {
            if (mFnClose == null)
            {
                return;
            }
            mFnClose.Invoke(m_presenter, null);
        }

        public override void OnClose()
        {
            if (mFnOnClose == null)
            {
                return;
            }
            mFnOnClose.Invoke(m_presenter, null);
        }

        public override void Hide()
        {
            if (mFnHide == null)
            {
                return;
            }
            mFnHide.Invoke(m_presenter, null);
        }
        public override void OnHide()
        {
            if (mFnOnHide == null)
            {
                return;
            }
            mFnOnHide.Invoke(m_presenter, null);
        }

        public override void OnExit()
        {
            if (mFnOnExit == null)
            {
                return;
            }
            mFnOnExit.Invoke(m_presenter, null);
        }

        public override void Destory()
        {
            if (mFnOnDestory == null)
            {
                return;
            }
            mFnOnDestory.Invoke(m_presenter, null);
        }
    }
}
