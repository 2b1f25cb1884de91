/*
 * Base class for a window or scene view that wraps one GameObject. Init must set that object
 * before Show, Hide or Close is called. WinState guards each call, so a Busy view or a view
 * already in the target state is left alone. Objects on layer 5 also have their CanvasGroup faded
 * and their input toggled. All views are hidden by moving them 10000 units down, and only Close
 * also deactivates them.
 */
using UnityEngine;

namespace FENDEZA
{

    /// <summary>
    /// 整个UI界面是通过游戏对象控制：将不同游戏对象显示出来，就形成不同界面。
    /// Present控制业务逻辑，View显示界面
    /// </summary>
    public abstract class View
    {
        /// <summary>
        /// Init  Close  Hide  Show   任何UI都具备  所以写到抽象父类中
        /// </summary>
        public GameObject _view = null;

        public WindowsState WinState = WindowsState.NoStart;

        public virtual void Init(GameObject view)
        {
            _view = view;
        }

        /// <summary>
        /// 移动位置可以使用view.transform.localPosition = 控制
        /// 根据layer识别是场景还是弹窗
        /// </summary>
        public virtual void Show()
        {
            // Only Busy and Show block this call, so a view can be shown again after Hide or after
            // Close.
            if (WinState == WindowsState.Busy || WinState == WindowsState.Show)
            {
                return;
            }

            // Layer 5 is Unity's built-in UI layer. Views on it must carry a CanvasGroup, which is
            // fetched on each call.
            if (_view.layer == 5)
            {
                _view.transform.localPosition = Vector3.zero;
                _view.GetComponent<CanvasGroup>().alpha = 1;
                _view.GetComponent<CanvasGroup>().interactable = true;
                _view.GetComponent<CanvasGroup>().blocksRaycasts = true;
                _view.SetActive(true);
                //将本身置为顶层
                Top();
            }
            else
            {
                _view.transform.localPosition = Vector3.zero;
                _view.SetActive(true);
            }
            WinState = WindowsState.Show;
        }

        public virtual void Hide()
        {
            if (WinState == WindowsState.Busy || WinState == WindowsState.Hide)
            {
                return;
            }
            //同步操作

            if (_view.layer == 5)
            {   
                // The object stays active, so its scripts keep running while it sits off-screen
                // and cannot be clicked.
                _view.transform.localPosition = new Vector3(0, -10000, 0);
                _view.GetComponent<CanvasGroup>().alpha = 0;
                _view.GetComponent<CanvasGroup>().interactable = false;
                _view.GetComponent<CanvasGroup>().blocksRaycasts = false;
            }
            else
            {
                _view.transform.localPosition = new Vector3(0, -10000, 0);
            }
            WinState = WindowsState.Hide;
        }

        public virtual void Close()
        {
            if (WinState == WindowsState.Busy || WinState == WindowsState.Close)
            {
                return;
            }
            //同步操作

            if (_view.layer == 5)
            {
                _view.transform.localPosition = new Vector3(0, -10000, 0);
                _view.GetComponent<CanvasGroup>().alpha = 0;
                _view.GetComponent<CanvasGroup>().interactable = false;
                _view.GetComponent<CanvasGroup>().blocksRaycasts = false;
                // Unlike Hide, Close also deactivates the object, so a later Show must reactivate
                // it.
                _view.SetActive(false);
            }
            else
            {
                _view.transform.localPosition = new Vector3(0, -10000, 0);
                _view.SetActive(false);
            }

            WinState = WindowsState.Close;
        }

        //把该窗口界面置为顶层，防止被设计师拖到最底层
        public void Top()
        {
            // The last sibling is drawn after the others, so the view ends up on top of its
            // siblings.
            _view.transform.SetAsLastSibling();
        }
    }
}
