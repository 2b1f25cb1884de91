/*
 * Shows a popup with one item's icon and count. The static ShowItem stores the item ID and count
 * and opens wItemNotice; its presenter calls SetItem on refresh to draw them and ResetItem on exit
 * to clear them. A click on the mask button closes the window.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace FENDEZA
{
    public class wItemNoticeView : View
    {
        #region Var =====================

        Image Item_Icon;
        Button Btn_Mask;
        Text Txt_Count;

        /// <summary>
        /// Static because ShowItem runs before any view instance is ready; only the most recent
        /// call is kept.
        /// </summary>
        static int ItemID;
        static int ItemCount;

        #endregion

        #region View Func ===============================

        /// <summary>
        /// 初始化组件
        /// </summary>
        public override void Init(GameObject view)
        {
            base.Init(view);

            #region Get Component

            Btn_Mask = _view.transform.Find("Btn_Mask").GetComponent<Button>();

            Item_Icon = _view.transform.Find("Item_Icon").GetComponent<Image>();
            Txt_Count = Item_Icon.transform.Find("lblNum").GetComponent<Text>();

            #endregion

            SetBtnEvent();
        }

        // 按钮事件
        void SetBtnEvent()
        {
            Btn_Mask.onClick.AddListener(onMaskClick);
        }

        #endregion

        #region Private Func ====================

        public void SetItem()
        {
            // The item ID as text is the sprite name, so ID 1005 loads sprite "1005" from the Item
            // source.
            TImage.SetSprite(Item_Icon, ItemID.ToString(), "Item", 1, false);
            // A count of 3 is shown as "X3".
            Txt_Count.text = "X" + ItemCount.ToString();
        }

        public void ResetItem()
        {
            TImage.ResetSprite(Item_Icon);
            Txt_Count.text = "";
        }

        #endregion


        #region Fuc ==================

        public static void ShowItem(int itemId, int count)
        {
            ItemID = itemId;
            ItemCount = count;

            WindowsController.ShowWin("wItemNotice");
        }

        #endregion

        #region Btn Func ==============

        void onMaskClick()
        {
            WindowsController.CloseWin("wItemNotice");
        }

        #endregion
    }
}
