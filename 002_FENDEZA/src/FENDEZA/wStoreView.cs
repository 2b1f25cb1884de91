/*
 * Drives a shop window that sorts shop entries into three categories and shows them a page at a
 * time on a fixed grid of toggle tiles. GetItemData fills the three lists from GameData. A
 * category toggle then sets the static type (1 baggage, 2 bento, 3 map), points nowItemData at the
 * matching list and fills the tiles from offset 0. The left and right buttons move nowItemIndex by
 * one page of tiles and redraw through LeftGrid. Selecting a tile shows its description, and
 * selecting a toggle already held in PuToggle can open the BuyItem prompt, whose buy button
 * charges the price and adds the item to the profile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


namespace FENDEZA
{
    public class wStoreView : View
    {
        #region 组件变量

        private Button Btn_Exit;
        private Button Button_Left;
        private Button Button_Right;
        private Button Button_Buy;
        private Button Button_NoBuy;
        private Text ItemDes;
        private Text Gold;
        private ToggleGroup Toggle_Group;
        public Toggle Toggle_Bento;
        public Toggle Toggle_Baggage;
        public Toggle Toggle_Map;
        private GameObject Grid_Bento;
        private GameObject BuyItem;
        #endregion

      

        /// <summary>
        /// One GameObject per child tile of the grid, in sibling order; its Count is the page size
        /// used by paging and by SelectItems.
        /// </summary>
        private List<GameObject> Baggage_Items = new List<GameObject>();
        /// <summary>
        /// Holds at most one toggle: the tile picked last, whose description is showing. A later
        /// selection of the same toggle while it is still held leads to the buy prompt; tab
        /// switches and page moves empty it.
        /// </summary>
        private List<Toggle> PuToggle = new List<Toggle>();
        /// <summary>
        /// Active category, shared by every instance because it is static: 1 reads BaggageData, 2
        /// BentoData, 3 MapData. It keeps its value between openings, and any other value makes the
        /// switch-based methods do nothing.
        /// </summary>
        public static int type = 1;
        /// <summary>
        /// Index into the active list of the item shown on the first tile; it stays a multiple of
        /// the tile count, because paging steps by whole pages and tab changes reset it to 0.
        /// </summary>
        private int nowItemIndex;
        private const int GridCount = 4;
        /// <summary>
        /// Lets the first SetBaggageGroup call skip the click sound while later calls play it.
        /// </summary>
        public bool isFirst = true;

        /// <summary>
        /// ShowItem, SelectItem and Gitem record the entry, list index and tile last sent to the
        /// buy prompt, and onBuyClick reads all three.
        /// </summary>
        private XItem ShowItem;
        private int SelectItem;
        private GameObject Gitem;
        private List<XItem> BentoData = new List<XItem>();
        private List<XItem> BaggageData = new List<XItem>();
        private List<XItem> MapData = new List<XItem>();

        private List<GameObject> nowItemsList = new List<GameObject>();
        /// <summary>
        /// Same reference as the active category list, set by the Set...Group methods, and
        /// SelectItems checks bounds against it; it is empty until a category has been shown.
        /// </summary>
        private List<XItem> nowItemData = new List<XItem>();

        /// <summary>
        /// Looks up the child widgets by fixed paths under the view root, then wires events and
        /// collects the tiles, so the paths have to match the prefab's hierarchy.
        /// </summary>
        public override void Init(GameObject view)
        {
            base.Init(view);
            BuyItem = _view.transform.Find("BuyItem").gameObject;
            Button_Buy = BuyItem.transform.Find("Msg/Button_Buy").GetComponent<Button>();
            Button_NoBuy = BuyItem.transform.Find("Msg/Button_NoBuy").GetComponent<Button>();
            Btn_Exit = _view.transform.Find("Btn_Exit").GetComponent<Button>();
            Button_Left = _view.transform.Find("Inner_Bg/Button_Left").GetComponent<Button>();
            Button_Right = _view.transform.Find("Inner_Bg/Button_Right").GetComponent<Button>();
            ItemDes = _view.transform.Find("lblDes").GetComponent<Text>();
            Gold = _view.transform.Find("Store_Gold/Num").GetComponent<Text>();
            Toggle_Group = _view.transform.Find("Toggle_Group").GetComponent<ToggleGroup>();
            Toggle_Bento = _view.transform.Find("Toggle_Bento").GetComponent<Toggle>();
            Toggle_Baggage = _view.transform.Find("Toggle_Baggage").GetComponent<Toggle>();
            Toggle_Map = _view.transform.Find("Toggle_Map").GetComponent<Toggle>();
            Grid_Bento = _view.transform.Find("Inner_Bg/Store/Grid_Store").gameObject;
            InitStore();
        }

        private void InitStore()
        {
            SetBtnEvent();
            InitBaggageItems();
        }

        public void SetGold()
        {
            Gold.text = GameProfile.Profile.Currency.ToString();
        }

        /// <summary>
        /// Rebuilds the three category lists from the shop table, clearing them first so repeated
        /// calls do not duplicate entries. Each shop ID indexes GameData.Data.Item and that item's
        /// ItemType picks the list; types other than 1, 2 and 3 are left out, and list order
        /// follows the shop table.
        /// </summary>
        public void GetItemData()
        {
            BentoData.Clear();
            BaggageData.Clear();
            MapData.Clear();
            
            for (int i = 0; i < GameData.Data.Shops.Count; i++)
            {
                XShop shop = GameData.Data.Shops[i];
                switch (GameData.Data.Item[shop.ID].ItemType)
                {
                    case 1:
                        BaggageData.Add(GameData.Data.Item[shop.ID]);

                        break;
                    case 2:
                        BentoData.Add(GameData.Data.Item[shop.ID]);

                        break;
                    case 3:
                        MapData.Add(GameData.Data.Item[shop.ID]);

                        break;
                }
            }
        }

        private void SetBtnEvent()
        {
            Btn_Exit.onClick.AddListener(onExitClick);
            Button_Left.onClick.AddListener(onLeftClick);
            Button_Right.onClick.AddListener(onRightClick);
            Button_Buy.onClick.AddListener(onBuyClick);
            Button_NoBuy.onClick.AddListener(onNoBuyClick);
            Toggle_Bento.onValueChanged.AddListener(ToggleBentoChange);
            Toggle_Baggage.onValueChanged.AddListener(ToggleBaggageChange);
            Toggle_Map.onValueChanged.AddListener(ToggleMapChange);
        }

        /// <summary>
        /// Treats each direct child of the grid as one tile with a Toggle, added in sibling order,
        /// so Baggage_Items[i] is the tile whose sibling index is i, which SelectItems relies on.
        /// </summary>
        private void InitBaggageItems()
        {
            nowItemIndex = 0;
            Baggage_Items.Clear();
            foreach (Transform child in Grid_Bento.transform)
            {
                // The lambda captures this iteration's child, so each tile reports its own Toggle;
                // the bool argument is ignored because SelectItems reads toggle.isOn itself.
                child.GetComponent<Toggle>().onValueChanged.AddListener((a) => { SelectItems(child.GetComponent<Toggle>()); });
                Baggage_Items.Add(child.gameObject);
            }
            SetBaggage();
        }

        private void SetBaggage()
        {
            Grid_Bento.GetComponent<ToggleGroup>().SetAllTogglesOff();
        }

        /// <summary>
        /// Turns every tile off through the grid's ToggleGroup, leaving PuToggle and the
        /// description text as they are.
        /// </summary>
        public void ResetStore()
        {
            Grid_Bento.GetComponent<ToggleGroup>().SetAllTogglesOff();
        }

        private void onExitClick()
        {
            AudioManager.PlayClickEffect(null);
            WindowsController.HideWin("wStore");
        }

        /// <summary>
        /// Steps back one page. An offset below the tile count means the first page, so nothing
        /// moves; otherwise the description and pending toggle are cleared before the offset drops.
        /// With 4 tiles, offset 8 becomes 4 and 4 becomes 0, while 0 returns early.
        /// </summary>
        private void onLeftClick()
        {
            // The sound plays before the bounds check, so it is heard even when the move is
            // refused.
            AudioManager.PlayClickEffect(null);
            if (nowItemIndex < Baggage_Items.Count)
            {
                return;
            }
            ItemDes.text = string.Empty;
            PuToggle.Clear();
            Grid_Bento.GetComponent<ToggleGroup>().SetAllTogglesOff();
            nowItemIndex -= Baggage_Items.Count;
            LeftGrid();
        }

        /// <summary>
        /// Steps forward one page only when the active list has an item past the current page. With
        /// 4 tiles and 9 items, offset 0 tests 9 &lt;= 4 and moves to 4, offset 4 tests 9 &lt;= 8
        /// and moves to 8, and offset 8 tests 9 &lt;= 12 and stops. The three cases differ only in
        /// the list they test.
        /// </summary>
        private void onRightClick()
        {
            AudioManager.PlayClickEffect(null);
            switch (type)
            {
                case 1:
                    if (BaggageData.Count <= nowItemIndex + Baggage_Items.Count)
                    {
                        return;
                    }
                    ItemDes.text = string.Empty;
                    PuToggle.Clear();
                    Grid_Bento.GetComponent<ToggleGroup>().SetAllTogglesOff();
                    nowItemIndex += Baggage_Items.Count;
                    LeftGrid();
                    break;
                case 2:
                    if (BentoData.Count <= nowItemIndex + Baggage_Items.Count)
                    {
                        return;
                    }
                    ItemDes.text = string.Empty;
                    PuToggle.Clear();
                    Grid_Bento.GetComponent<ToggleGroup>().SetAllTogglesOff();
                    nowItemIndex += Baggage_Items.Count;
                    LeftGrid();
                    break;
                case 3:
                    if (MapData.Count <= nowItemIndex + Baggage_Items.Count)
                    {
                        return;
                    }
                    ItemDes.text = string.Empty;
                    PuToggle.Clear();
                    Grid_Bento.GetComponent<ToggleGroup>().SetAllTogglesOff();
                    nowItemIndex += Baggage_Items.Count;
                    LeftGrid();
                    break;
            }
        }

        /// <summary>
        /// Uses ShowItem, SelectItem and Gitem recorded by SelectItems before the prompt opened.
        /// The result of Currency.Minus picks the branch: on success one copy is added, the profile
        /// saved, the prompt closed, the gold label updated and the tile redrawn so its Notice mark
        /// matches the new ownership; on failure only a message shows and the prompt closes.
        /// </summary>
        private void onBuyClick()
        {
            if (Currency.Minus(ShowItem.Price))
            {
                Items.Add(ShowItem.ID, 1);
                GameProfile.SaveProfile();
                BuyItem.gameObject.SetActive(false);
                wMsg.ShowMsg("购买信息", "购买成功");
                SetGold();
                SetItem(SelectItem, Gitem);
            }
            else
            {
                wMsg.ShowMsg("购买信息", "您的蒲公英数量不足");
                BuyItem.gameObject.SetActive(false);
            }
        }

        private void onNoBuyClick()
        {
            BuyItem.gameObject.SetActive(false);
        }

        /// <summary>
        /// Switching tabs in a ToggleGroup fires onValueChanged for the toggle going off and for
        /// the one coming on, and only the one coming on passes the isOn check. Events while the
        /// window is Busy are ignored.
        /// </summary>
        private void ToggleBentoChange(bool isOn)
        {
            if (WinState == WindowsState.Busy)
            {
                return;
            }

            if (!isOn)
            {
                return;
            }
            AudioManager.PlayClickEffect(null);
            ItemDes.text = string.Empty;
            PuToggle.Clear();
            SetBentoGroup();
        }

        /// <summary>
        /// Plays no click sound here; SetBaggageGroup plays it, except on its first call.
        /// </summary>
        private void ToggleBaggageChange(bool isOn)
        {
            if (WinState == WindowsState.Busy)
            {
                return;
            }

            if (!isOn)
            {
                return;
            }

            ItemDes.text = string.Empty;
            PuToggle.Clear();
            SetBaggageGroup();
        }

        /// <summary>
        /// Same flow as the bento tab, for the map list (type 3).
        /// </summary>
        private void ToggleMapChange(bool isOn)
        {
            if (WinState == WindowsState.Busy)
            {
                return;
            }

            if (!isOn)
            {
                return;
            }
            AudioManager.PlayClickEffect(null);
            ItemDes.text = string.Empty;
            PuToggle.Clear();
            SetMapGroup();
        }

        /// <summary>
        /// Handles a tile turning on. Its sibling index plus nowItemIndex gives the position in the
        /// active list, and a position past the end (a blank slot) clears the pending toggle and
        /// description: with 4 tiles, offset 4 and 6 items, index 2 gives 6 &gt; 5 and counts as
        /// blank. A toggle not yet in PuToggle becomes the pending one and its description shows;
        /// one already held records the selection and goes to SetSelectItem.
        /// </summary>
        private void SelectItems(Toggle toggle)
        {
            if (WinState == WindowsState.Busy)
            {
                return;
            }

            if (!toggle.isOn)
            {
                return;
            }
            int index = toggle.gameObject.transform.GetSiblingIndex();

            if (nowItemIndex + index > nowItemData.Count - 1)
            {
                PuToggle.Clear();
                ItemDes.text = string.Empty;
                return;
            }

            switch (type)
            {
                case 1:

                    if (PuToggle.Contains(toggle))
                    {
                        SelectItem = nowItemIndex + index;
                        Gitem = Baggage_Items[index];
                        ShowItem = BaggageData[nowItemIndex + index];
                        SetSelectItem(Baggage_Items[index], BaggageData[nowItemIndex + index]);
                    }
                    else
                    {
                        PuToggle.Clear();
                        PuToggle.Add(toggle);
                        // Descriptions store line breaks as a backslash followed by n, and Replace
                        // turns them into real newlines for the Text.
                        ItemDes.text = GameData.Data.Item[BaggageData[nowItemIndex + index].ID].Des.Replace("\\n", "\n");
                    }

                    break;
                case 2:

                    if (PuToggle.Contains(toggle))
                    {
                        SelectItem = nowItemIndex + index;
                        Gitem = Baggage_Items[index];
                        ShowItem = BentoData[nowItemIndex + index];
                        SetSelectItem(Baggage_Items[index], BentoData[nowItemIndex + index]);
                    }
                    else
                    {
                        PuToggle.Clear();
                        PuToggle.Add(toggle);
                        ItemDes.text = GameData.Data.Item[BentoData[nowItemIndex + index].ID].Des.Replace("\\n", "\n");
                    }

                    break;
                case 3:

                    if (PuToggle.Contains(toggle))
                    {
                        SelectItem = nowItemIndex + index;
                        Gitem = Baggage_Items[index];
                        ShowItem = MapData[nowItemIndex + index];
                        SetSelectItem(Baggage_Items[index], MapData[nowItemIndex + index]);
                    }
                    else
                    {
                        PuToggle.Clear();
                        PuToggle.Add(toggle);
                        ItemDes.text = GameData.Data.Item[MapData[nowItemIndex + index].ID].Des.Replace("\\n", "\n");
                    }
                    break;
            }
        }

        /// <summary>
        /// Switches to the bento list at offset 0 and fills the first page: tiles with a matching
        /// item are filled and shown, the rest hidden. With 4 tiles and 2 items, tiles 0 and 1 show
        /// and tiles 2 and 3 are hidden; with an empty list every tile is hidden.
        /// </summary>
        private void SetBentoGroup()
        {
            type = 2;
            nowItemIndex = 0;
            nowItemsList = Baggage_Items;
            nowItemData = BentoData;

            Grid_Bento.GetComponent<ToggleGroup>().SetAllTogglesOff();
            PuToggle.Clear();
            for (int i = 0; i < Baggage_Items.Count; i++)
            {
                if (i <= BentoData.Count - 1)
                {
                    SetItem(nowItemIndex + i, Baggage_Items[i]);
                    Baggage_Items[i].transform.gameObject.SetActive(true);
                }
                else
                {
                    Baggage_Items[i].transform.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Same first-page fill as SetBentoGroup for type 1, with isFirst keeping the first call
        /// silent.
        /// </summary>
        private void SetBaggageGroup()
        {
            type = 1;
            nowItemIndex = 0;
            nowItemData = BaggageData;
            if (!isFirst)
            {
                AudioManager.PlayClickEffect(null);
            }
            else
            {
                isFirst = false;
            }
            Grid_Bento.GetComponent<ToggleGroup>().SetAllTogglesOff();
            PuToggle.Clear();
            for (int i = 0; i < Baggage_Items.Count; i++)
            {
                if (i <= BaggageData.Count - 1)
                {
                    SetItem(nowItemIndex + i, Baggage_Items[i]);
                    Baggage_Items[i].transform.gameObject.SetActive(true);
                }
                else
                {
                    Baggage_Items[i].transform.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Same first-page fill for the map list, type 3.
        /// </summary>
        private void SetMapGroup()
        {
            type = 3;
            nowItemIndex = 0;
            nowItemData = MapData;

            Grid_Bento.GetComponent<ToggleGroup>().SetAllTogglesOff();
            PuToggle.Clear();
            for (int i = 0; i < Baggage_Items.Count; i++)
            {
                if (i <= MapData.Count - 1)
                {
                    SetItem(nowItemIndex + i, Baggage_Items[i]);
                    Baggage_Items[i].transform.gameObject.SetActive(true);
                }
                else
                {
                    Baggage_Items[i].transform.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Opens the BuyItem prompt unless the profile already holds this item, keyed by its ID as
        /// a string, and the item's Durability is 0; those are the same tiles on which SetItem
        /// shows the Notice mark.
        /// </summary>
        private void SetSelectItem(GameObject item, XItem xItem)
        {
            if (GameProfile.Profile.Item.ContainsKey(xItem.ID.ToString()))
            {
                if (GameData.Data.Item[xItem.ID].Durability != 0)
                {
                    BuyItem.gameObject.SetActive(true);
                }
            }
            else
            {
                BuyItem.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Redraws the current page after paging: every tile is blanked by ResetItem, then only
        /// slots with data are refilled. Tiles are not shown or hidden here, so their active state
        /// stays as the last Set...Group call left it.
        /// </summary>
        private void LeftGrid()
        {

            for (int i = 0; i < Baggage_Items.Count; i++)
            {
                ResetItem(Baggage_Items[i]);
            }

            switch (type)
            {
                case 1:
                    for (int i = 0; i <= Baggage_Items.Count - 1; i++)
                    {
                        // Skips slots past the end of the list: with 9 items at offset 8, i = 0 is
                        // filled (9 < 9 is false) and i = 1 is skipped (9 < 10).
                        if (BaggageData.Count < nowItemIndex + i + 1)
                        {
                            continue;
                        }
                        SetItem(nowItemIndex + i, Baggage_Items[i]);
                    }
                    break;
                case 2:
                    for (int i = 0; i <= Baggage_Items.Count - 1; i++)
                    {
                        if (BentoData.Count < nowItemIndex + i + 1)
                        {
                            continue;
                        }
                        SetItem(nowItemIndex + i, Baggage_Items[i]);
                    }
                    break;
                case 3:
                    for (int i = 0; i <= Baggage_Items.Count - 1; i++)
                    {
                        if (MapData.Count < nowItemIndex + i + 1)
                        {
                            continue;
                        }
                        SetItem(nowItemIndex + i, Baggage_Items[i]);
                    }
                    break;
            }
        }

        /// <summary>
        /// Blanks a tile by making its icon fully transparent, hiding its Notice mark and clearing
        /// its price and name.
        /// </summary>
        private void ResetItem(GameObject item)
        {
            Image image = item.transform.Find("Item").GetComponent<Image>();
            image.color = new Color(1, 1, 1, 0);

            item.transform.Find("Notice").gameObject.SetActive(false);
            Text itemprice = item.transform.Find("lblPrice").GetComponent<Text>();
            Text itemname = item.transform.Find("lblName").GetComponent<Text>();
            itemprice.text = string.Empty;
            itemname.text = string.Empty;
        }

        /// <summary>
        /// Fills a tile from the active list at index, which has to lie inside that list. The
        /// Notice child shows only when the profile owns the item and its Durability is 0; price,
        /// name and icon come from GameData.Data.Item for the entry's ID, with the icon loaded by
        /// IconID from the "Item" set.
        /// </summary>
        private void SetItem(int index, GameObject item)
        {
            Image i_image = item.transform.Find("Item").GetComponent<Image>();
            Image n_image = item.transform.Find("Notice").GetComponent<Image>();
            Text itemprice = item.transform.Find("lblPrice").GetComponent<Text>();
            Text itemname = item.transform.Find("lblName").GetComponent<Text>();
            switch (type)
            {
                case 1:
                    if (GameProfile.Profile.Item.ContainsKey(BaggageData[index].ID.ToString()))
                    {
                        if (GameData.Data.Item[BaggageData[index].ID].Durability == 0)
                        {
                            n_image.transform.gameObject.SetActive(true);
                        }
                        else
                        {
                            n_image.transform.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        n_image.transform.gameObject.SetActive(false);
                    }

                    itemprice.text = GameData.Data.Item[BaggageData[index].ID].Price.ToString();
                    itemname.text = GameData.Data.Item[BaggageData[index].ID].Name;
                    TImage.SetSprite(i_image, GameData.Data.Item[BaggageData[index].ID].IconID.ToString(), "Item", 1f, true);
                    break;
                case 2:
                    if (GameProfile.Profile.Item.ContainsKey(BentoData[index].ID.ToString()))
                    {
                        if (GameData.Data.Item[BentoData[index].ID].Durability == 0)
                        {
                            n_image.transform.gameObject.SetActive(true);
                        }
                        else
                        {
                            n_image.transform.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        n_image.transform.gameObject.SetActive(false);
                    }
                    itemprice.text = GameData.Data.Item[BentoData[index].ID].Price.ToString();
                    itemname.text = GameData.Data.Item[BentoData[index].ID].Name;
                    TImage.SetSprite(i_image, GameData.Data.Item[BentoData[index].ID].IconID.ToString(), "Item", 1f, true);
                    break;
                case 3:
                    if (GameProfile.Profile.Item.ContainsKey(MapData[index].ID.ToString()))
                    {
                        if (GameData.Data.Item[MapData[index].ID].Durability == 0)
                        {
                            n_image.transform.gameObject.SetActive(true);
                        }
                        else
                        {
                            n_image.transform.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        n_image.transform.gameObject.SetActive(false);
                    }
                    itemprice.text = GameData.Data.Item[MapData[index].ID].Price.ToString();
                    itemname.text = GameData.Data.Item[MapData[index].ID].Name;
                    TImage.SetSprite(i_image, GameData.Data.Item[MapData[index].ID].IconID.ToString(), "Item", 1f, true);
                    break;
            }

        }
    }

}
