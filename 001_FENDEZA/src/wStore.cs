/*
 * Presenter for the store window, driven by two statics: StoreType picks the tab and StoreSource
 * records which window opened it. ShowStore sets both and opens the window. Refresh defaults an
 * unset type to baggage, and show turns on the matching tab toggle. Exit resets the view,
 * refreshes the equipment selector when it was the source, then restores the defaults.
 */
using System;
using UnityEngine;

namespace FENDEZA
{
    /// <summary>
    /// 商店窗户
    /// </summary>
    public class wStore : Presenter<wStoreView>
    {
        /// <summary>
        /// 0 means no type requested; OnRefresh replaces it with ItemType.Baggage.
        /// </summary>
        public static int StoreType = 0;
        /// <summary>
        /// 1 is the default source; 2 means opened from the equipment selector, as in
        /// wSelectEquView.onShopClick.
        /// </summary>
        public static int StoreSource = 1;

        #region 商店窗户的具体行为
        public override void Init()
        {
            
        }

        public override void OnClose()
        {

        }

        public override void OnDestory()
        {
            base.OnDestory();
        }

        public override void OnExit()
        {
            _view.ResetStore();
            switch (StoreSource)
            {
                case 1:
                    break;
                case 2:
                //装备页面打开的商店，需要刷新装备栏
                    wSelectEqu.RefreshSelectEqu();
                    break;
                case 3:
                //并未找到其他由商店跳转的页面
                    break;
            }
            // Reset so the next opening without ShowStore starts from the defaults.
            StoreType = 0;
            StoreSource = 1;
        }

        public override void OnHide()
        {

        }

        public override void OnRefresh()
        {
            _view.GetItemData();
            if (StoreType == 0)
            {//购买类型默认为行李
                StoreSource = 1;
                StoreType = ItemType.Baggage;
            }
            _view.SetGold();
        }

        public override void OnShow()
        {
            _view.isFirst = true;
            _view.SetGold();
            // A type without a matching case, such as 4, turns on no tab toggle.
            switch (StoreType)
            {
                case ItemType.Bento:
                    _view.Toggle_Bento.isOn = true;
                    break;
                case ItemType.Baggage:
                    _view.Toggle_Baggage.isOn = true;
                    break;
                case ItemType.Map:
                    _view.Toggle_Map.isOn = true;
                    break;
            }
        }

        public override void OnUpdate()
        {

        }

        /// <summary>
        /// 打开商店界面的方法
        /// </summary>
        /// <param name="Source">由哪个界面调用了商店，用来指示返回时返回哪里</param>
        /// <param name="Type">点击的类型按钮，用来指示需要打开哪个类型的商店页面</param>
        public static void ShowStore(int Source, int Type)
        {
            StoreSource = Source;
            StoreType = Type;
            WindowsController.ShowWin("wStore");
        }

       
        #endregion
    }
}
