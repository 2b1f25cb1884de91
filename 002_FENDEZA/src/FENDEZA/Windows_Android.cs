/*
 * A window component that forwards each lifecycle call to a presenter object. The presenter's type
 * is found by name in the assembly held by GameController.I and driven through reflection.
 * InitPresenter must run first: it creates the presenter from FENDEZA.<windowName> and caches the
 * public method for each lifecycle name. Until then every forwarder returns without acting.
 * Unity's Update and OnDestroy messages feed the presenter's OnUpdate and OnDestory. Each
 * forwarder also does nothing while GameController.I is null or the presenter lacks that method.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace FENDEZA
{
    public class Windows_Android : Windows_Base
    {
        /// <summary>
        /// Presenter type and instance; both stay null if InitPresenter returned early.
        /// </summary>
        Type m_type = null;
        object m_presenter = null;

        /// <summary>
        /// Cached so that each call skips a name lookup. A null entry means the presenter has no
        /// public method of that name, and that forwarder then does nothing.
        /// </summary>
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

        public override void InitPresenter(string windowName)
        {
            if (GameController.I == null)
            {
                return;
            }
            // Searches only the GameController assembly, by namespace-qualified name; windowName
            // LoginWindow gives FENDEZA.LoginWindow. An unknown name makes GetType return null,
            // and CreateInstance then throws. The type needs a public parameterless constructor.
            m_type = GameController.I.Assembly.GetType("FENDEZA." + windowName);
            m_presenter = Activator.CreateInstance(m_type);
            // Type.GetMethod(string) finds public methods only and throws if the name is
            // overloaded.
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
        /// Unity calls this every frame, so the presenter's OnUpdate runs once per frame through
        /// reflection.
        /// </summary>
        void Update()
        {
            this.OnUpdate();
        }
        /// <summary>
        /// Unity's OnDestroy message is routed to Destory, which calls the presenter's OnDestory.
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
            if (GameController.I == null || mFnBindView == null || m_presenter == null)
            {
                return;
            }
            // The window's own GameObject is the only argument. Invoke throws if the presenter's
            // BindView does not take a single parameter that accepts it.
            mFnBindView.Invoke(m_presenter, new object[] { gameObject });
        }

        public override void Init()
        {
            if (GameController.I == null || mFnInit == null || m_presenter == null)
            {
                return;
            }
            // Null arguments suit the parameterless lifecycle methods.
            mFnInit.Invoke(m_presenter, null);
        }
        public override void OnRefresh()
        {
            if (GameController.I == null || mFnOnRefresh == null || m_presenter == null)
            {
                return;
            }
            mFnOnRefresh.Invoke(m_presenter, null);
        }
        public override void Show()
        {
            if (GameController.I == null || mFnShow == null || m_presenter == null)
            {
                return;
            }
            mFnShow.Invoke(m_presenter, null);
        }

        public override void OnShow()
        {
            if (GameController.I == null || mFnOnShow == null || m_presenter == null)
            {
                return;
            }
            mFnOnShow.Invoke(m_presenter, null);
        }
        public override void OnUpdate()
        {
            if (GameController.I == null || mFnOnUpdate == null || m_presenter == null)
            {
                return;
            }
            mFnOnUpdate.Invoke(m_presenter, null);
        }
        public override void Close()
        {
            if (GameController.I == null || mFnClose == null || m_presenter == null)
            {
                return;
            }
            mFnClose.Invoke(m_presenter, null);
        }

        public override void OnClose()
        {
            if (GameController.I == null || mFnOnClose == null || m_presenter == null)
            {
                return;
            }
            mFnOnClose.Invoke(m_presenter, null);
        }

        public override void Hide()
        {
            if (GameController.I == null || mFnHide == null || m_presenter == null)
            {
                return;
            }
            mFnHide.Invoke(m_presenter, null);
        }
        public override void OnHide()
        {
            if (GameController.I == null || mFnOnHide == null || m_presenter == null)
            {
                return;
            }
            mFnOnHide.Invoke(m_presenter, null);
        }

        public override void OnExit()
        {
            if (GameController.I == null || mFnOnExit == null || m_presenter == null)
            {
                return;
            }
            mFnOnExit.Invoke(m_presenter, null);
        }
        public override void Destory()
        {
            if (GameController.I == null || mFnOnDestory == null || m_presenter == null)
            {
                return;
            }
            mFnOnDestory.Invoke(m_presenter, null);
        }
    }
}
