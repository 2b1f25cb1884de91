/*
 * A window component that forwards each lifecycle call to a script presenter run by ILRuntime
 * inside GameController.I.Appdomain. InitPresenter looks up the interpreted type
 * FENDEZA.<windowName>, instantiates it and caches each method by name and parameter count. The
 * overrides then invoke those methods through the app domain. Unity's Update and OnDestroy
 * messages feed OnUpdate and Destory. Each forwarder returns quietly when GameController.I, the
 * presenter or the method is missing.
 */
using ILRuntime.CLR.Method;
using ILRuntime.CLR.TypeSystem;
using UnityEngine;
namespace FENDEZA
{
    public class Windows_IOS : Windows_Base
    {
        /// <summary>
        /// The interpreted type and its instance, both created through the app domain.
        /// </summary>
        IType m_iType = null;
        object m_presenter = null;

        ILRuntime.CLR.Method.IMethod mIInit;
        ILRuntime.CLR.Method.IMethod mIShow;
        ILRuntime.CLR.Method.IMethod mIClose;
        ILRuntime.CLR.Method.IMethod mIHide;

        ILRuntime.CLR.Method.IMethod mIOnShow;
        ILRuntime.CLR.Method.IMethod mIOnUpdate;
        ILRuntime.CLR.Method.IMethod mIOnClose;
        ILRuntime.CLR.Method.IMethod mIOnHide;
        ILRuntime.CLR.Method.IMethod mIOnExit;
        ILRuntime.CLR.Method.IMethod mIOnRefresh;
        ILRuntime.CLR.Method.IMethod mIOnDestory;

        ILRuntime.CLR.Method.IMethod mIBindView;

        public override void InitPresenter(string windowName)
        {

            // Without GameController.I nothing is created, and every later forwarder is skipped.
            if (GameController.I == null)
            {
                return;
            }
            // LoadedTypes is keyed by full type name, so the FENDEZA prefix must match the
            // interpreted code. Instantiate resolves the same name again to build the instance.
            m_iType = GameController.I.Appdomain.LoadedTypes["FENDEZA." + windowName];
            m_presenter = GameController.I.Appdomain.Instantiate("FENDEZA." + windowName);
            // The second argument is the parameter count: zero for these lifecycle methods, so an
            // overload that takes parameters is not picked.
            mIInit = m_iType.GetMethod("Init", 0);
            mIShow = m_iType.GetMethod("Show", 0);
            mIClose = m_iType.GetMethod("Close", 0);
            mIHide = m_iType.GetMethod("Hide", 0);

            mIOnShow = m_iType.GetMethod("OnShow", 0);
            mIOnUpdate = m_iType.GetMethod("OnUpdate", 0);
            mIOnClose = m_iType.GetMethod("OnClose", 0);
            mIOnHide = m_iType.GetMethod("OnHide", 0);
            mIOnExit = m_iType.GetMethod("OnExit", 0);
            mIOnRefresh = m_iType.GetMethod("OnRefresh", 0);
            mIOnDestory = m_iType.GetMethod("OnDestory", 0);

            // BindView is looked up with one parameter, matching the single GameObject it is later
            // given.
            mIBindView = m_iType.GetMethod("BindView", 1);
        }
        /// <summary>
        /// Unity calls this every frame, so the interpreted OnUpdate runs once per frame.
        /// </summary>
        void Update()
        {
            this.OnUpdate();
        }
        /// <summary>
        /// Unity's OnDestroy message reaches the interpreted OnDestory through Destory.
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
            if (GameController.I == null || mIBindView == null || m_presenter == null)
            {
                return;
            }
            // Calls go through Appdomain.Invoke rather than reflection, with the window's
            // GameObject as the only argument.
            GameController.I.Appdomain.Invoke(mIBindView, m_presenter, new object[] { gameObject });
        }

        public override void Init()
        {
            if (GameController.I == null || mIInit == null || m_presenter == null)
            {
                return;
            }
            // Null arguments suit the parameterless methods found in InitPresenter.
            GameController.I.Appdomain.Invoke(mIInit, m_presenter, null);
        }
        public override void OnRefresh()
        {
            if (GameController.I == null || mIOnRefresh == null || m_presenter == null)
            {
                return;
            }
            GameController.I.Appdomain.Invoke(mIOnRefresh, m_presenter, null);
        }
        public override void Show()
        {
            if (GameController.I == null || mIShow == null || m_presenter == null)
            {
                return;
            }
            GameController.I.Appdomain.Invoke(mIShow, m_presenter, null);
        }

        public override void OnShow()
        {
            if (GameController.I == null || mIOnShow == null || m_presenter == null)
            {
                return;
            }
            GameController.I.Appdomain.Invoke(mIOnShow, m_presenter, null);
        }
        public override void OnUpdate()
        {
            if (GameController.I == null || mIOnUpdate == null || m_presenter == null)
            {
                return;
            }
            GameController.I.Appdomain.Invoke(mIOnUpdate, m_presenter, null);
        }

        public override void Close()
        {
            if (GameController.I == null || mIClose == null || m_presenter == null)
            {
                return;
            }
            GameController.I.Appdomain.Invoke(mIClose, m_presenter, null);
        }

        public override void OnClose()
        {
            if (GameController.I == null || mIOnClose == null || m_presenter == null)
            {
                return;
            }
            GameController.I.Appdomain.Invoke(mIOnClose, m_presenter, null);
        }

        public override void Hide()
        {
            if (GameController.I == null || mIHide == null || m_presenter == null)
            {
                return;
            }
            GameController.I.Appdomain.Invoke(mIHide, m_presenter, null);
        }
        public override void OnHide()
        {
            if (GameController.I == null || mIOnHide == null || m_presenter == null)
            {
                return;
            }
            GameController.I.Appdomain.Invoke(mIOnHide, m_presenter, null);
        }

        public override void OnExit()
        {
            if (GameController.I == null || mIOnExit == null || m_presenter == null)
            {
                return;
            }
            GameController.I.Appdomain.Invoke(mIOnExit, m_presenter, null);
        }
        public override void Destory()
        {
            if (GameController.I == null || mIOnDestory == null || m_presenter == null)
            {
                return;
            }
            GameController.I.Appdomain.Invoke(mIOnDestory, m_presenter, null);
        }
    }
}
