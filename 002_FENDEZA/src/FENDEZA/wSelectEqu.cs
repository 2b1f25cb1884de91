/*
 * Lets the player choose which owned item fills one equipment or reserve slot. ShowSelectEqu
 * stores the item type, slot index and TyNum in static fields before opening the window. The
 * presenter's OnRefresh then builds EquData from the profile, and OnShow draws a nine-slot page of
 * it. Picking an item swaps it into the slot, moves counts between the slot and the inventory,
 * saves the profile, refreshes wEquipments and closes the window. A TyNum below 99 targets
 * GameProfile.Profile.Equipment through Trip.EquipmentsKey; any other value targets Reserve
 * through Trip.ReserveKey. A slot value of 0 means empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FENDEZA
{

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

        public static void ShowSelectEqu(int equType, int equIndex, int TyID)
        {
            wSelectEquView.EquType = equType;
            wSelectEquView.EquIndex = equIndex;
            wSelectEquView.TyNum = TyID;
            WindowsController.ShowWin("wSelectEqu");
        }

        public static void RefreshSelectEqu()
        {
            // Rebuilds the list and redraws the page in place; wStore calls this on exit when it
            // was opened with source 2.
            _view.GetData();
            _view.SetItemsGrid();
        }
    }

    public class wSelectEquView : View
    {
        private Button Btn_Mask;
        private Button Btn_Shop;
        private GameObject Go_Grid;
        private Button Button_Left;
        private Button Button_Right;
        private Image Button_Shop;

        private Text Title;
        private Text EquDes;

        /// <summary>
        /// Static so that ShowSelectEqu can set them before the view draws; they keep their values
        /// until the next call.
        /// </summary>
        public static int EquType;
        public static int EquIndex;
        public static int TyNum;

        /// <summary>
        /// Index into EquData of the first item on the current page; it is only ever set to 0 or
        /// moved by equCount, so it stays a multiple of 9.
        /// </summary>
        private int nowItemIndex;
        /// <summary>
        /// Number of toggles per page, matching the 0..8 fill loop in SetItemsGrid.
        /// </summary>
        const int equCount = 9;
        private List<Item> EquData = new List<Item>();
        private List<GameObject> EquItems = new List<GameObject>();
        public override void Init(GameObject view)
        {
            base.Init(view);
            Btn_Mask = _view.transform.Find("Btn_Mask").GetComponent<Button>();
            Button_Left = _view.transform.Find("Button_Left").GetComponent<Button>();
            Button_Right = _view.transform.Find("Button_Right").GetComponent<Button>();
            Btn_Shop = _view.transform.Find("Button_Shop").GetComponent<Button>();
            Button_Shop = _view.transform.Find("Button_Shop").GetComponent<Image>();
            Title = _view.transform.Find("Title").GetComponent<Text>();
            EquDes = _view.transform.Find("EquDes").GetComponent<Text>();
            Go_Grid = _view.transform.Find("Grid").gameObject;

            SetBtnEvent();
            InitItems();
        }

        void SetBtnEvent()
        {
            Btn_Mask.onClick.AddListener(onMaskClick);
            Button_Left.onClick.AddListener(onLeftClick);
            Button_Right.onClick.AddListener(onRightClick);
            Btn_Shop.onClick.AddListener(onShopClick);
        }

        void InitItems()
        {
            nowItemIndex = 0;
            foreach (Transform child in Go_Grid.transform)
            {
                child.GetComponent<Toggle>().onValueChanged.AddListener(delegate
                {
                    // nowItemIndex is read when the toggle fires, not when the listener is added,
                    // so the index follows the current page; for example, slot 2 on the second
                    // page passes 9 + 2 = 11.
                    onItemsClick(child.GetComponent<Toggle>(), nowItemIndex + child.GetSiblingIndex());
                });
                EquItems.Add(child.gameObject);
            }
            Go_Grid.GetComponent<ToggleGroup>().SetAllTogglesOff();
        }

        public void GetData()
        {
            // Keeps items the player still owns, plus the item currently in the target slot even
            // if its count is 0, then keeps only those whose ItemType equals EquType.
            EquData.Clear();
            List<Item> items = GameProfile.Profile.Items;
            for (int i = 0; i < items.Count; i++)
            {
                Item item = items[i];
                if (TyNum < 99)
                {
                    if (item.Count == 0 && item.ID != GameProfile.Profile.Equipment[Trip.EquipmentsKey[EquIndex]])
                    {
                        continue;
                    }
                }
                else
                {
                    if (item.Count == 0 && item.ID != GameProfile.Profile.Reserve[Trip.ReserveKey[EquIndex]])
                    {
                        continue;
                    }
                }

                if (GameData.Data.Item[item.ID].ItemType == EquType)
                {
                    EquData.Add(item);
                }
            }
        }

        public void SetItemsGrid()
        {
            // Titles exist only for types 1 to 4; any other type keeps the previous title.
            switch (EquType)
            {
                case 1:
                    Title.text = "行   李";
                    break;
                case 2:
                    Title.text = "便   当";
                    break;
                case 3:
                    Title.text = "地   图";
                    break;
                case 4:
                    Title.text = "宝   物";
                    break;
            }
            // Every slot is blanked first, so icons from an earlier, fuller page don't remain.
            for (int i = 0; i < EquItems.Count; i++)
            {
                ResetItem(EquItems[i]);
            }

            if (EquData.Count == 0)
            {
                EquDes.gameObject.SetActive(true);
                Btn_Shop.gameObject.SetActive(true);
                // With nothing to show, the grid and paging buttons hide. Type 4 shows only the
                // message; other types also offer the shop button.
                if (EquType == 4)
                {
                    TImage.SetSprite(Button_Shop, "Menu_Items", "Menu");
                    Btn_Shop.gameObject.SetActive(false);
                    EquDes.text = "您的背包中没有宝物.";
                    Go_Grid.transform.gameObject.SetActive(false);
                    Button_Left.gameObject.SetActive(false);
                    Button_Right.gameObject.SetActive(false);
                }
                else
                {
                    TImage.SetSprite(Button_Shop, "Menu_Store", "Menu");
                    Btn_Shop.gameObject.SetActive(true);
                    EquDes.text = "您的背包中没有物品,请去商店购买.";
                    Go_Grid.transform.gameObject.SetActive(false);
                    Button_Left.gameObject.SetActive(false);
                    Button_Right.gameObject.SetActive(false);
                }
            }
            else
            {
                EquDes.gameObject.SetActive(false);
                Btn_Shop.gameObject.SetActive(false);
                Go_Grid.transform.gameObject.SetActive(true);
                Button_Left.gameObject.SetActive(true);
                Button_Right.gameObject.SetActive(true);
                // Fills slots from the page start and leaves the rest blank; for example, with 11
                // items on the second page (start 9), only slots 0 and 1 are filled.
                for (int i = 0; i <= 8; i++)
                {
                    if (EquData.Count < nowItemIndex + i + 1)
                    {
                        continue;
                    }
                    SetItem(nowItemIndex + i, EquItems[i]);
                }
            }
            // Clears the selection after redrawing, so the next click turns a toggle on and
            // reaches onItemsClick.
            Go_Grid.GetComponent<ToggleGroup>().SetAllTogglesOff();
        }

        void SetItem(int index, GameObject item)
        {
            Image Icon = item.transform.Find("Image").GetComponent<Image>();
            Image Notice = item.transform.Find("Notice").GetComponent<Image>();
            Text Num = item.transform.Find("Num").GetComponent<Text>();

            int ID = EquData[index].ID;
            int IconID = GameData.Data.Item[ID].IconID;

            // Marks the item already in the target slot with the Notice image.
            if (TyNum < 99)
            {
                if (ID == GameProfile.Profile.Equipment[Trip.EquipmentsKey[EquIndex]])
                {
                    Notice.color = new Color(1, 1, 1, 1);
                    Notice.gameObject.SetActive(true);
                }
            }
            else
            {
                if (ID == GameProfile.Profile.Reserve[Trip.ReserveKey[EquIndex]])
                {
                    Notice.color = new Color(1, 1, 1, 1);
                    Notice.gameObject.SetActive(true);
                }
            }
            TImage.SetSprite(Icon, IconID.ToString(), "Item");
            // The count is read from the profile's ID-keyed Item dictionary, not from the EquData
            // entry.
            Num.text = GameProfile.Profile.Item[ID.ToString()].Count.ToString();
        }

        void ResetItem(GameObject item)
        {
            item.transform.Find("Image").GetComponent<Image>().color = new Color(1, 1, 1, 0);
            item.transform.Find("Notice").GetComponent<Image>().color = new Color(1, 1, 1, 0);
            item.transform.Find("Notice").gameObject.SetActive(false);
            item.transform.Find("Num").GetComponent<Text>().text = string.Empty;
        }

        void onItemsClick(Toggle toggle, int index)
        {
            // Busy and toggle-off events are ignored, and the range check drops clicks on blank
            // slots past the end of the list.
            if (WinState == WindowsState.Busy)
            {
                return;
            }
            if (toggle.isOn == false)
            {
                return;
            }
            if (nowItemIndex + toggle.transform.GetSiblingIndex() > EquData.Count - 1)
            {
                return;
            }

            if (TyNum < 99)
            {
                // Clicking the item already in the slot empties the slot (0) and returns one of
                // that item to the inventory.
                if (GameProfile.Profile.Equipment[Trip.EquipmentsKey[EquIndex]] == EquData[index].ID)
                {
                    GameProfile.Profile.Equipment[Trip.EquipmentsKey[EquIndex]] = 0;
                    if (GameData.Data.Item.ContainsKey(EquData[index].ID))
                    {
                        Items.Add(EquData[index].ID, 1);
                    }
                }
                else
                {
                    // Otherwise, an item already in the slot goes back to the inventory when the
                    // picked ID exists in GameData.Data.Item. The picked item then takes the slot
                    // and one is removed from the inventory; for example, if the slot holds 5 and
                    // 7 is clicked, item 5 gains one and item 7 loses one.
                    if (GameProfile.Profile.Equipment[Trip.EquipmentsKey[EquIndex]] != 0)
                    {
                        if (GameData.Data.Item.ContainsKey(EquData[index].ID))
                        {
                            Items.Add(GameProfile.Profile.Equipment[Trip.EquipmentsKey[EquIndex]], 1);
                        }
                    }
                    GameProfile.Profile.Equipment[Trip.EquipmentsKey[EquIndex]] = EquData[index].ID;
                    Items.Minus(EquData[index].ID, 1);
                }
            }
            else
            {
                // The same swap as above, applied to the reserve slot.
                if (GameProfile.Profile.Reserve[Trip.ReserveKey[EquIndex]] == EquData[index].ID)
                {
                    GameProfile.Profile.Reserve[Trip.ReserveKey[EquIndex]] = 0;
                    if (GameData.Data.Item.ContainsKey(EquData[index].ID))
                    {
                        Items.Add(EquData[index].ID, 1);
                    }
                }
                else
                {
                    if (GameProfile.Profile.Reserve[Trip.ReserveKey[EquIndex]] != 0)
                    {
                        if (GameData.Data.Item.ContainsKey(EquData[index].ID))
                        {
                            Items.Add(GameProfile.Profile.Reserve[Trip.ReserveKey[EquIndex]], 1);
                        }
                    }
                    GameProfile.Profile.Reserve[Trip.ReserveKey[EquIndex]] = EquData[index].ID;
                    Items.Minus(EquData[index].ID, 1);
                }
            }

            // Persists the change and redraws the equipment screen before closing; the page index
            // resets so the next opening starts at the first page.
            GameProfile.SaveProfile();
            wEquipments.SetEqus();
            wEquipments.SetMeal();

            nowItemIndex = 0;
            WindowsController.HideWin("wSelectEqu");
        }

        void onMaskClick()
        {
            nowItemIndex = 0;
            WindowsController.HideWin("wSelectEqu");
        }

        void onLeftClick()
        {
            AudioManager.PlayClickEffect();
            // Left moves forward one page, and only if items remain beyond the current page; with
            // 9 items and start 0 it stays put, while with 10 items it moves to 9.
            if (EquData.Count <= nowItemIndex + equCount)
            {
                return;
            }
            nowItemIndex += equCount;
            SetItemsGrid();
        }

        void onRightClick()
        {
            AudioManager.PlayClickEffect();
            // Right moves back one page and stops at the first page.
            if (nowItemIndex < equCount)
            {
                return;
            }
            nowItemIndex -= equCount;
            SetItemsGrid();
        }

        void onShopClick()
        {
            // Acts only in the empty state, and for type 4 it only plays the click sound. Source 2
            // makes wStore refresh this window when the store exits.
            if (EquData.Count != 0)
            {
                return;
            }
            AudioManager.PlayClickEffect();
            if (EquType != 4)
            {
                wStore.ShowStore(2, EquType);
            }
        }
    }
}
