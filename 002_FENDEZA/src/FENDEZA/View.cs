/*
 * Base class that wraps one GameObject and tracks its visibility in WinState, so each transition
 * runs only once. Show, Hide and Close return early when the state is Busy or already the target.
 * Otherwise they move the object and, for objects on layer 5 (the UI layer), set the CanvasGroup
 * alpha, interactivity and raycast blocking. Hide parks the object at y = -10000 but leaves it
 * active; Close also deactivates it. Show brings it back to the origin, activates it and raises UI
 * objects to the top. Init must supply the GameObject before any of these are called.
 */
using UnityEngine;

namespace FENDEZA
{
    public abstract class View
    {
        public GameObject _view;
        /// <summary>
        /// While this is Busy, Show, Hide and Close all do nothing until other code changes the
        /// state.
        /// </summary>
        public WindowsState WinState;

        protected View( ) {
        }

        public virtual void Init( GameObject view ) {
            this._view = view;
        }
        /// <summary>
        /// 视图显示 再次显示 在隐藏之后
        /// </summary>
        public virtual void Show( ) {
            if(this.WinState == WindowsState.Busy) {
                return;
            }
            if(this.WinState == WindowsState.Show) {
                return;
            }
            // UI-layer objects need a CanvasGroup component, because all three transitions set its
            // properties.
            if(this._view.layer == 5) //UI
            {
                this._view.transform.localPosition = Vector3.zero;
                this._view.GetComponent<CanvasGroup>().alpha = 1;
                this._view.GetComponent<CanvasGroup>().interactable = true;
                this._view.GetComponent<CanvasGroup>().blocksRaycasts = true;
                this._view.SetActive( true );
                // The view is raised after it is activated, so it draws above its siblings under
                // the same parent.
                Top( );
            }
            else {
                this._view.transform.localPosition = Vector3.zero;
                this._view.SetActive( true );
            }


            this.WinState = WindowsState.Show;
        }

        /// <summary>
        /// 视图隐藏 再次显示在Show
        /// </summary>
        public virtual void Hide( ) {
            if(this.WinState == WindowsState.Busy) {
                return;
            }
            if(this.WinState == WindowsState.Hide) {
                return;
            }

            if(this._view.layer == 5) {
                // The object stays active, so its scripts keep running. Only the offscreen
                // position and the CanvasGroup settings hide it and stop input.
                this._view.transform.localPosition = new Vector3( 0, -10000, 0 );
                this._view.GetComponent<CanvasGroup>().alpha = 0;
                this._view.GetComponent<CanvasGroup>().interactable = false;
                this._view.GetComponent<CanvasGroup>().blocksRaycasts = false;
            }
            else {
                this._view.transform.localPosition = new Vector3( 0, -10000, 0 );
            }
            this.WinState = WindowsState.Hide;
        }

        /// <summary>
        /// 视图关闭 再次关闭需重新打开
        /// </summary>
        public virtual void Close( ) {
            if(this.WinState == WindowsState.Busy) {
                return;
            }
            if(this.WinState == WindowsState.Close) {
                return;
            }

            if(this._view.layer == 5) {
                this._view.transform.localPosition = new Vector3( 0, -10000, 0 );
                this._view.GetComponent<CanvasGroup>().alpha = 0;
                this._view.GetComponent<CanvasGroup>().interactable = false;
                this._view.GetComponent<CanvasGroup>().blocksRaycasts = false;
                // Deactivation is the one step that sets Close apart from Hide.
                this._view.SetActive( false );

            }
            else {
                this._view.transform.localPosition = new Vector3( 0, -10000, 0 );
                this._view.SetActive( false );
            }
            this.WinState = WindowsState.Close;
        }


        public void Top( ) {
            // As the last sibling, the view is drawn after, and therefore on top of, the other
            // children of its parent.
            _view.transform.SetAsLastSibling( );
        }
    }
}
