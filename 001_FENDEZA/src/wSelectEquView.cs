/*
 * Lists owned items of one type for one equipment or reserve slot and lets the player equip or
 * unequip by toggling a cell. GetData filters the profile's items into EquData. SetItemsGrid shows
 * a nine-cell page starting at nowItemIndex, or an empty-state message. onItemsClick updates the
 * slot and item counts, saves the profile, redraws the equipment window and hides itself. The
 * static EquType, EquIndex and TyNum fields are set by wSelectEqu.ShowSelectEqu; a TyNum below 99
 * targets Equipment, otherwise Reserve.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FENDEZA
{
    /// <summary>
    /// 选择装备页面的视图
    /// </summary>
    public class wSelectEquView : View
    {
        #region Data
        //关闭选择装备页面的按钮
        private Button Btn_Mask;
        //前往商店页面的按钮
        private Button Btn_Shop;
        //物品展示Grid的游戏物体
        private GameObject Go_Grid;
        // 查看下一页物品的按钮
        private Button Button_Left;
        //查看上一页物品的按钮
        private Button Button_Right;
        //前往商店按钮的图片
        private Image Button_Shop;
        //标题文字
        private Text Title;
        //该装备的功能描述
        private Text EquDes;
        /// <summary>
        /// 装备物品的种类，用来指示该装备是作用于哪一个物品栏
        /// 1，2，3,4
        /// </summary>
        public static int EquType;
        /// <summary>
        /// 装备物品的栏位，用来指示该装备在物品栏的哪个位置
        /// 1，2，3，4
        /// </summary>
        public static int EquIndex;
        /// <summary>
        /// Chooses the slot table: below 99 uses Equipment with Trip.EquipmentsKey, 99 or above
        /// uses Reserve with Trip.ReserveKey.
        /// </summary>
        public static int TyNum;
        /// <summary>
        /// 列表中最大物品数量
        /// </summary>
        private const int equCount = 9;
        /// <summary>
        /// 用户所有物品对应的表格数据
        /// </summary>
        private List<Item> EquData = new List<Item>();
        /// <summary>
        /// 装备页面的物品视图列表
        /// </summary>
        private List<GameObject> EquItems = new List<GameObject>();
        /// <summary>
        /// 当前显示的第一个物品的索引
        /// </summary>
        private int nowItemIndex = 0;
        #endregion

        #region 选择装备操作
        public override void Init(GameObject view)
        {
            base.Init(view);
            Btn_Mask = _view.transform.Find("Btn_Mask").GetComponent<Button>();
            Button_Left = _view.transform.Find("Button_Left").GetComponent<Button>();
            Button_Right = _view.transform.Find("Button_Right").GetComponent<Button>();
            Btn_Shop = _view.transform.Find("Button_Shop").GetComponent<Button>();
            // Fetches the Image on the same object as Btn_Shop, so the empty-state code can swap
            // its sprite.
            Button_Shop = _view.transform.Find("Button_Shop").GetComponent<Image>();
            Title = _view.transform.Find("Title").GetComponent<Text>();
            EquDes = _view.transform.Find("EquDes").GetComponent<Text>();
            Go_Grid = _view.transform.Find("Grid").gameObject;
            SetBtnEvent();
            // Runs after the lookups above because it needs Go_Grid.
            InitItems();
        }

        /// <summary>
        /// 注册按钮事件
        /// </summary>
        private void SetBtnEvent()
        {
            Btn_Mask.onClick.AddListener(onMaskClick);
            Button_Left.onClick.AddListener(onLeftClick);
            Button_Right.onClick.AddListener(onRightClick);
            Btn_Shop.onClick.AddListener(onShopClick);
        }

        /// <summary>
        /// 初始化装备物品列表
        /// </summary>
        private void InitItems()
        {
            nowItemIndex = 0;
            foreach (Transform child in Go_Grid.transform)
            {
                child.GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool value)
                {
                    // nowItemIndex is read when the toggle fires, not when it is hooked, so on the
                    // second page (nowItemIndex 9) the fourth cell reports index 12.
                    onItemsClick(child.GetComponent<Toggle>(), nowItemIndex + child.GetSiblingIndex());
                });
                EquItems.Add(child.gameObject);
            }
            // Starts with no cell selected; the same reset runs after every redraw.
            Go_Grid.GetComponent<ToggleGroup>().SetAllTogglesOff();
        }

        /// <summary>
        /// 获取符合条件的物品数据
        /// </summary>
        public void GetData()
        {
            EquData.Clear();
            List<Item> items = GameProfile.Profile.Items;
            for (int i = 0; i < items.Count; i++)
            {
                Item item = items[i];
                if (TyNum < 99)
                {
                    // Items with Count 0 are skipped unless they are the one in the target slot,
                    // so the equipped item stays listed and can be clicked to unequip.
                    if (item.Count == 0 && item.ID != GameProfile.Profile.Equipment[Trip.EquipmentsKey[EquIndex]]) continue;
                }
                else
                {
                    if (item.Count == 0 && item.ID != GameProfile.Profile.Reserve[Trip.ReserveKey[EquIndex]]) continue;
                }
                // Only items whose table ItemType equals EquType are kept, in profile order.
                if (GameData.Data.Item[item.ID].ItemType == EquType)
                {
                    EquData.Add(item);
                }
            }
        }

        /// <summary>
        /// 设置物体网格（全局表现）
        /// </summary>
        public void SetItemsGrid()
        {
            // Case 4 is the treasure type, which also changes the empty-state handling below.
            switch (EquType)
            {
                case ItemType.Baggage:
                    Title.text = "行   李";
                    break;
                case ItemType.Bento:
                    Title.text = "便   当";
                    break;
                case ItemType.Map:
                    Title.text = "地   图";
                    break;
                case 4:
                    Title.text = "宝   物";
                    break;
            }
            for (int i = 0; i < EquItems.Count; i++)
            {
                // Every cell is blanked first, so cells past the end of the data stay empty.
                ResetItem(EquItems[i]);
            }
            // With no items, the grid and paging buttons are hidden and the message and store
            // button are shown instead.
            if (EquData.Count == 0)
            {
                EquDes.gameObject.SetActive(true);
                Btn_Shop.gameObject.SetActive(true);
                Go_Grid.transform.gameObject.SetActive(false);
                Button_Left.gameObject.SetActive(false);
                Button_Right.gameObject.SetActive(false);
                if (EquType == 4)
                {
                    // For type 4 the store button, shown a few lines up, is hidden again;
                    // onShopClick also does nothing for this type.
                    TImage.SetSprite(Button_Shop, "Menu_Items", "Menu");
                    Btn_Shop.gameObject.SetActive(false);
                    EquDes.text = "您的背包中没有宝物.";
                }
                else
                {
                    TImage.SetSprite(Button_Shop, "Menu_Store", "Menu");
                    Btn_Shop.gameObject.SetActive(true);
                    EquDes.text = "您的背包中没有物品,请去商店购买.";
                }
            }
            else
            {
                EquDes.gameObject.SetActive(false);
                Btn_Shop.gameObject.SetActive(false);
                Go_Grid.transform.gameObject.SetActive(true);
                Button_Left.gameObject.SetActive(true);
                Button_Right.gameObject.SetActive(true);
                // Fills up to nine cells, matching equCount; with 20 items and nowItemIndex 18,
                // only cells 0 and 1 get items 18 and 19.
                for (int i = 0; i <= 8; i++)
                {
                    if (EquData.Count < nowItemIndex + i + 1)
                    {
                        continue;
                    }
                    else
                        SetItem(nowItemIndex + i, EquItems[i]);
                }
            }
            // Clears the selection after the redraw; turning toggles off does not pass the isOn
            // check in onItemsClick.
            Go_Grid.GetComponent<ToggleGroup>().SetAllTogglesOff();
        }

        /// <summary>
        /// 设置网格内物体
        /// </summary>
        /// <param name="index"></param>
        /// <param name="item"></param>
        private void SetItem(int index, GameObject item)
        {
            Image m_icon = item.transform.Find("Image").GetComponent<Image>();
            Image m_notice = item.transform.Find("Notice").GetComponent<Image>();
            Text m_num = item.transform.Find("Num").GetComponent<Text>();
            // The ID comes from EquData at the global index, not the cell index.
            int ID = EquData[index].ID;
            int IconID = GameData.Data.Item[ID].IconID;
            // Marks the item currently in the target slot with a fully opaque Notice image;
            // ResetItem hid it for all others.
            if (TyNum < 99)
            {
                if (ID == GameProfile.Profile.Equipment[Trip.EquipmentsKey[EquIndex]])
                {
                    m_notice.color = new Color(1, 1, 1, 1);
                    m_notice.gameObject.SetActive(true);
                }
            }
            else
            {
                if (ID == GameProfile.Profile.Reserve[Trip.ReserveKey[EquIndex]])
                {
                    m_notice.color = new Color(1, 1, 1, 1);
                    m_notice.gameObject.SetActive(true);
                }
            }
            TImage.SetSprite(m_icon, IconID.ToString(), "Item");
            // The count comes from the profile's Item lookup keyed by the ID as a string, not from
            // EquData.
            m_num.text = GameProfile.Profile.Item[ID.ToString()].Count.ToString();
        }

        /// <summary>
        /// 重置所选的物体
        /// </summary>
        /// <param name="item"></param>
        private void ResetItem(GameObject item)
        {
            Image m_icon = item.transform.Find("Image").GetComponent<Image>();
            Image m_notice = item.transform.Find("Notice").GetComponent<Image>();
            Text m_num = item.transform.Find("Num").GetComponent<Text>();
            // Alpha 0 makes the icon and notice invisible without disabling the cell.
            m_icon.color = new Color(1, 1, 1, 0);
            m_notice.color = new Color(1, 1, 1, 0);
            m_notice.gameObject.SetActive(false);
            m_num.text = "";
        }

        /// <summary>
        /// 选取某项装备
        /// </summary>
        /// <param name="toggle"></param>
        /// <param name="index"></param>
        private void onItemsClick(Toggle toggle, int index)
        {
            // 目前舞台忙碌不应答玩家操作
            if (this.WinState == WindowsState.Busy) return;
            if (!toggle.isOn) return;
            // Ignores cells with no item behind them, e.g. cell 5 on a page that holds only three
            // items.
            if (nowItemIndex + toggle.transform.GetSiblingIndex() > EquData.Count - 1) return;
            if (TyNum < 99)
            {
                // Clicking the item already in the slot unequips it: the slot becomes 0 and one
                // unit returns to the inventory.
                if (GameProfile.Profile.Equipment[Trip.EquipmentsKey[EquIndex]] == EquData[index].ID)
                {
                    GameProfile.Profile.Equipment[Trip.EquipmentsKey[EquIndex]] = 0;
                    if (GameData.Data.Item.ContainsKey(EquData[index].ID)) Items.Add(EquData[index].ID, 1);
                }
                else
                {
                    // Otherwise an occupied slot's current item is added back with Items.Add, the
                    // clicked item fills the slot and one unit is taken from its count.
                    if (GameProfile.Profile.Equipment[Trip.EquipmentsKey[EquIndex]] != 0)
                    {
                        if (GameData.Data.Item.ContainsKey(EquData[index].ID)) Items.Add(GameProfile.Profile.Equipment[Trip.EquipmentsKey[EquIndex]], 1);
                    }
                    GameProfile.Profile.Equipment[Trip.EquipmentsKey[EquIndex]] = EquData[index].ID;
                    Items.Minus(EquData[index].ID, 1);
                }
            }
            else
            {
                // Same rules as above, applied to the Reserve table.
                if (GameProfile.Profile.Reserve[Trip.ReserveKey[EquIndex]] == EquData[index].ID)
                {
                    GameProfile.Profile.Reserve[Trip.ReserveKey[EquIndex]] = 0;
                    if (GameData.Data.Item.ContainsKey(EquData[index].ID)) Items.Add(EquData[index].ID, 1);
                }
                else
                {
                    if (GameProfile.Profile.Reserve[Trip.ReserveKey[EquIndex]] != 0)
                    {
                        if (GameData.Data.Item.ContainsKey(EquData[index].ID)) Items.Add(GameProfile.Profile.Reserve[Trip.ReserveKey[EquIndex]], 1);
                    }
                    GameProfile.Profile.Reserve[Trip.ReserveKey[EquIndex]] = EquData[index].ID;
                    Items.Minus(EquData[index].ID, 1);
                }
            }
            // Saved once after either branch, then the equipment window is redrawn.
            GameProfile.SaveProfile();
            //更新装备背包UI
            wEquipments.SetEqus();
            wEquipments.SetMeal();
            // Back to the first page so the next opening starts there.
            nowItemIndex = 0;
            WindowsController.HideWin("wSelectEqu");
        }
        #region Btn的点击事件
        /// <summary>
        /// 点击退出窗户时的事件
        /// </summary>
        private void onMaskClick()
        {
            // Resets paging, as onItemsClick does, before hiding.
            nowItemIndex = 0;
            WindowsController.HideWin("wSelectEqu");
        }
        /// <summary>
        /// 点击跳到下一页时的事件
        /// </summary>
        private void onLeftClick()
        {
            AudioManager.PlayClickEffect(null);
            // Advances only if the next page has an item: with 12 items at index 0, 12 > 9 so it
            // moves to 9; at 9, 12 > 18 fails.
            if (EquData.Count > nowItemIndex + equCount)
            {
                nowItemIndex += equCount;
                SetItemsGrid();
            }
            return;
        }
        /// <summary>
        /// 点击跳到上一页时的事件
        /// </summary>
        private void onRightClick()
        {
            AudioManager.PlayClickEffect(null);
            //已在第一页则返回
            if (nowItemIndex < equCount) return;
            // Guarded above, so nowItemIndex never goes negative.
            nowItemIndex -= equCount;
            SetItemsGrid();
        }
        /// <summary>
        /// 点击跳到商店时的事件
        /// </summary>
        private void onShopClick()
        {
            // The store button only acts in the empty state.
            if (EquData.Count != 0) return;
            AudioManager.PlayClickEffect(null);
            if (EquType == 4)
            {
            }
            else
            {
                // Source 2 tells wStore to refresh this window when the store closes; EquType
                // picks the store tab.
                wStore.ShowStore(2, EquType);
            }
        }
        #endregion
        #endregion
    }
}
