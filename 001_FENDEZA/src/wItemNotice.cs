using System;


namespace FENDEZA
{
    /// <summary>
    /// Item notice popup; the item shown is set through the static ShowItem before the window
    /// opens.
    /// </summary>
    public class wItemNotice : Presenter<wItemNoticeView>
    {
        #region Mono Func ===============================

        public override void Init()
        {

        }

        public override void OnShow()
        {

        }

        /// <summary>
        /// Refresh draws the values stored by ShowItem; OnExit clears them so a reused window does
        /// not show a stale icon.
        /// </summary>
        public override void OnRefresh()
        {
            _view.SetItem();
        }

        public override void OnHide()
        {

        }

        public override void OnExit()
        {
            _view.ResetItem();
        }

        public override void OnClose()
        {

        }


        public override void OnUpdate()
        {

        }

        public override void OnDestory()
        {
            base.OnDestory();
        }

        #endregion

        #region Fuc ============

        public static void ShowItem(int itemID, int count)
        {
            wItemNoticeView.ShowItem(itemID, count);
        }

        #endregion
    }
}
