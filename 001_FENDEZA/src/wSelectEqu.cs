/*
 * Presenter for the equipment-selection window. ShowSelectEqu stores the item type, slot and TyNum
 * in static view fields and opens the window; refresh rebuilds the filtered item list and show
 * draws the grid. RefreshSelectEqu redoes both for a window that is already open.
 */
using UnityEngine;
namespace FENDEZA
{
    /// <summary>
    /// 选择装备页面
    /// </summary>
    public class wSelectEqu : Presenter<wSelectEquView>
    {
        public override void Init()
        {
            
        }

        public override void OnRefresh()
        {
            _view.GetData();
        }

        public override void OnShow()
        {
            _view.SetItemsGrid();
        }

        public override void OnExit()
        {
            
        }

        public override void OnHide()
        {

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

        /// <summary>
        /// 打开装备选择界面
        /// </summary>
        /// <param name="equType">需要打开的物品类型</param>
        /// <param name="equIndex">对应的装备栏</param>
        public static void ShowSelectEqu(int equType, int equIndex, int TyID)
        {
            // Set before ShowWin, because GetData and SetItemsGrid read these statics.
            wSelectEquView.EquType = equType;
            wSelectEquView.EquIndex = equIndex;
            wSelectEquView.TyNum = TyID;
            WindowsController.ShowWin("wSelectEqu");
        }

        /// <summary>
        /// 刷新界面
        /// </summary>
        public static void RefreshSelectEqu()
        {
            // Called by wStore on exit when opened from here, so newly bought items appear.
            _view.GetData();
            _view.SetItemsGrid();
        }
    }
}
