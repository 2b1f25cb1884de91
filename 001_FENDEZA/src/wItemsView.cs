/*
 * Drives a two-tab backpack window, one tab for equipment items and one for treasures, each with a
 * grid of slot toggles and a row of page-dot toggles. Init finds every widget by path and wires
 * listeners, and GetItemData must fill ArticlesData and TreasuresData before a tab is opened.
 * Choosing a tab points the shared "now" fields at that tab's slots, dots and data count. SetPoint
 * then switches the first dot on, and that dot's listener fills the slots through SetItemGrid.
 * Picking a slot stores the selection, which the description text and the delete and research
 * buttons then use.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace FENDEZA
{
    /// <summary>
    /// 展示个人背包界面
    /// </summary>
    public class wItemsView : View
    {
        /// <summary>
        /// 返回按钮
        /// </summary>
        private Button Btn_Exit;

        /// <summary>
        /// 装备物品分享按钮
        /// </summary>
        private Button Btn_ArticleShare;

        /// <summary>
        /// 装备物品废弃按钮
        /// </summary>
        private Button Btn_ArticleDel;

        /// <summary>
        /// 奇物研究按钮
        /// </summary>
        private Button Btn_TreasureResearch;

        /// <summary>
        /// 奇物废弃按钮
        /// </summary>
        private Button Btn_TreasureDel;

        /// <summary>
        ///奇物分享按钮
        /// </summary>
        private Button Btn_TreasureShare;

        /// <summary>
        ///装备物品左翻
        /// </summary>
        private Button Button_ArticleLeft;

        /// <summary>
        ///装备物品右翻
        /// </summary>
        private Button Button_ArticleRight;

        /// <summary>
        ///奇物左翻
        /// </summary>
        private Button Button_TreasureLeft;

        /// <summary>
        ///奇物右翻
        /// </summary>
        private Button Button_TreasureRight;

        /// <summary>
        /// 物品种类文本
        /// </summary>
        private Text ArticleDes;

        /// <summary>
        /// 奇物种类文本
        /// </summary>
        private Text lblDes;

        /// <summary>
        /// 类型选择组
        /// </summary>
        private ToggleGroup Toggle_Group;

        /// <summary>
        /// 奇物选择按钮
        /// </summary>
        public Toggle Toggle_Treasure;

        /// <summary>
        /// 物品选择按钮
        /// </summary>
        public Toggle Toggle_Article;

        /// <summary>
        /// 奇物界面
        /// </summary>
        private GameObject Treasure;

        /// <summary>
        /// 物品界面
        /// </summary>
        private GameObject Article;

        /// <summary>
        /// 物品栏格子
        /// </summary>
        private GameObject Grid_Article;

        /// <summary>
        /// 奇物栏格子
        /// </summary>
        private GameObject Grid_Treasure;

        /// <summary>
        /// 物品栏页数
        /// </summary>
        private GameObject Grid_ArticlePoint;

        /// <summary>
        /// 奇物栏页数
        /// </summary>
        private GameObject Grid_TreasurePoint;

        /// <summary>
        /// 当前的item栏
        /// </summary>
        public static Transform transBag;

        /// <summary>
        /// 当前的item首索引
        /// </summary>
        private int nowItemIndex = 0;

        /// <summary>
        /// 当前页索引
        /// </summary>
        private int nowPageIndex = 0;

        /// <summary>
        /// 总的页数
        /// </summary>
        private int pageCount = 0;

        /// <summary>
        /// 当前类的总数量
        /// </summary>
        private int nowTypeCount = 0;

        /// <summary>
        /// 最大页数
        /// </summary>
        private int maxPageCount = 8;

        /// <summary>
        /// 当前页显示的装备物品
        /// </summary>
        private List<Item> ArticleList = new List<Item>();

        /// <summary>
        /// 选中的奇物
        /// </summary>
        public static Treasure TreaItem;

        /// <summary>
        /// 选中奇物的索引
        /// </summary>
        public static int ItemNum;

        /// <summary>
        /// 装备物品组
        /// </summary>
        private List<GameObject> Article_Items = new List<GameObject>();

        /// <summary>
        /// 奇物组
        /// </summary>
        private List<GameObject> Treasure_Items = new List<GameObject>();

        /// <summary>
        /// 装备物品
        /// </summary>
        private List<Item> ArticlesData = new List<Item>();

        /// <summary>
        /// 奇物
        /// </summary>
        private List<Treasure> TreasuresData = new List<Treasure>();

        /// <summary>
        /// 装备物品页数
        /// </summary>
        private List<Toggle> ArticlePoints = new List<Toggle>();

        /// <summary>
        /// 奇物页数
        /// </summary>
        private List<Toggle> TreasurePoints = new List<Toggle>();

        /// <summary>
        /// 当前的items组
        /// </summary>
        private List<GameObject> nowItemsList = new List<GameObject>();

        /// <summary>
        /// 当前的栏
        /// </summary>
        private GameObject nowItemGrid = null;

        /// <summary>
        /// 当前页数显示
        /// </summary>
        private GameObject nowPointGrid = null;

        /// <summary>
        /// 当前页数
        /// </summary>
        private List<Toggle> nowpoints = new List<Toggle>();

        /// <summary>
        /// 类型 1装备物品栏 2奇物栏
        /// </summary>
        public static int type = 1;

        /// <summary>
        /// 点击是否是首次
        /// </summary>
        public bool isFirst = true;

        /// <summary>
        /// 初始化界面
        /// </summary>
        /// <param name="view"></param>
        public override void Init(GameObject view)
        {
            base.Init(view);
            // transBag is static: onTreasureResearchClick slides it down to y -2500 and
            // onExitClick puts it back at the origin.
            transBag = _view.transform.Find("Bag");
            Treasure = _view.transform.Find("Bag/Treasure").gameObject;
            Article = _view.transform.Find("Bag/Article").gameObject;
            Btn_TreasureResearch = _view.transform.Find("Bag/Treasure/Btn_TreasureResearch")
                .GetComponent<Button>();
            Btn_TreasureDel = _view.transform.Find("Bag/Treasure/Btn_TreasureDel").GetComponent<Button>();
            Btn_TreasureShare = _view.transform.Find("Bag/Treasure/Btn_TreasureShare")
                .GetComponent<Button>();
            Btn_ArticleShare = _view.transform.Find("Bag/Article/Btn_ArticleShare").GetComponent<Button>();
            Btn_ArticleDel = _view.transform.Find("Bag/Article/Btn_ArticleDel").GetComponent<Button>();
            Btn_Exit = _view.transform.Find("Btn_Exit").GetComponent<Button>();
            Button_ArticleLeft = Article.transform.Find("Button_ArticleLeft").GetComponent<Button>();
            Button_ArticleRight = Article.transform.Find("Button_ArticleRight").GetComponent<Button>();
            Button_TreasureLeft = Treasure.transform.Find("Button_TreasureLeft").GetComponent<Button>();
            Button_TreasureRight = Treasure.transform.Find("Button_TreasureRight").GetComponent<Button>();
            ArticleDes = Article.transform.Find("ArticleDes").GetComponent<Text>();
            lblDes = Treasure.transform.Find("lblDes").GetComponent<Text>();
            Toggle_Group = _view.transform.Find("Bag/Toggle_Group").GetComponent<ToggleGroup>();
            Toggle_Treasure = _view.transform.Find("Bag/Toggle_Treasure").GetComponent<Toggle>();
            Toggle_Article = _view.transform.Find("Bag/Toggle_Article").GetComponent<Toggle>();
            Grid_Article = _view.transform.Find("Bag/Article/Grid_Article").gameObject;
            Grid_Treasure = _view.transform.Find("Bag/Treasure/Grid_Treasure").gameObject;
            Grid_ArticlePoint = Article.transform.Find("Grid_ArticlePoint").gameObject;
            Grid_TreasurePoint = Treasure.transform.Find("Grid_TreasurePoint").gameObject;
            // Each call of InitItems adds one more listener to every button and toggle.
            InitItems();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void InitItems()
        {
            SetBtnEvent();
            // Article_Items and Treasure_Items are filled in child order, so a slot's list
            // position equals its sibling index, which the selection handlers read back.
            InitArticleGroup();
            InitTreasureGroup();
            InitPoint();
        }

        /// <summary>
        /// Rebuilds both data lists from the saved profile. Items whose table entry has BagType 1
        /// go to ArticlesData in profile order, and the treasures are copied into a fresh list.
        /// Nothing on screen changes until a tab is set up again.
        /// </summary>
        public void GetItemData()
        {
            ArticlesData.Clear();
            TreasuresData.Clear();
            var baglist = GameProfile.Profile.Items;
            for (int i = 0; i < baglist.Count; i++)
            {
                var item = baglist[i];
                // An item ID missing from the game data table is removed from the profile, and the
                // loop goes on with the next item.
                if (GameData.Data.Item.ContainsKey(item.ID) == false)
                {
                    GameProfile.Profile.Item.Remove(item.ID.ToString());
                    continue;
                }
                // Only BagType 1 has a case, so an item of any other bag type falls through the
                // switch and is not listed.
                switch (GameData.Data.Item[item.ID].BagType)
                {
                    case 1:
                        ArticlesData.Add(item);
                        continue;
                }
            }

            // Because this is a new list, adding to or removing from TreasuresData leaves the
            // profile's own collection as it was.
            TreasuresData = new List<Treasure>(GameProfile.Profile.Treasures);
        }

        /// <summary>
        /// 处理UI事件
        /// </summary>
        void SetBtnEvent()
        {
            // Both arrow pairs share onLeftClick and onRightClick, which act on whichever tab the
            // shared fields point at.
            Btn_Exit.onClick.AddListener(onExitClick);
            Btn_TreasureResearch.onClick.AddListener(onTreasureResearchClick);
            Btn_TreasureDel.onClick.AddListener(onTreasureDelClick);
            Btn_TreasureShare.onClick.AddListener(onTreasureShareClick);
            Btn_ArticleShare.onClick.AddListener(onArticleShareClick);
            Btn_ArticleDel.onClick.AddListener(onArticleDelClick);
            Button_ArticleLeft.onClick.AddListener(onLeftClick);
            Button_ArticleRight.onClick.AddListener(onRightClick);
            Button_TreasureLeft.onClick.AddListener(onLeftClick);
            Button_TreasureRight.onClick.AddListener(onRightClick);
            Toggle_Treasure.onValueChanged.AddListener(ToggleTreasureChange);
            Toggle_Article.onValueChanged.AddListener(ToggleItemChange);
        }

        /// <summary>
        /// 初始化物品栏列表
        /// </summary>
        void InitArticleGroup()
        {
            // The lambda captures child, which is declared inside the loop body, so each listener
            // refers to its own slot. It fires on both on and off changes, and
            // SelectedArticleChange handles both.
            for (int i = 0; i < Grid_Article.transform.childCount; i++)
            {
                Transform child = Grid_Article.transform.GetChild(i);
                child.GetComponent<Toggle>().onValueChanged.AddListener((e) =>
                {
                    SelectedArticleChange(child.GetComponent<Toggle>());
                });
                Article_Items.Add(child.gameObject);
            }
        }

        /// <summary>
        /// 初始化奇物栏列表
        /// </summary>
        void InitTreasureGroup()
        {
            // Same wiring as InitArticleGroup, here for the treasure slots and feeding
            // SelectedTreasureChange.
            for (int i = 0; i < Grid_Treasure.transform.childCount; i++)
            {
                Transform child = Grid_Treasure.transform.GetChild(i);
                child.GetComponent<Toggle>().onValueChanged.AddListener((e) =>
                {
                    SelectedTreasureChange(child.GetComponent<Toggle>());
                });
                Treasure_Items.Add(child.gameObject);
            }
        }

        /// <summary>
        /// 设置物品栏
        /// </summary>
        void SetArticleGroup()
        {
            // type 1 makes SetItemGrid read ArticlesData and makes SetClick refresh the article
            // description.
            type = 1;
            nowItemIndex = 0;
            // From here on, nowItemsList, nowItemGrid, nowPointGrid and nowpoints all refer to the
            // article tab, and the page size is nowItemsList.Count.
            this.nowItemsList = Article_Items;
            this.nowTypeCount = ArticlesData.Count;
            this.nowItemGrid = Grid_Article;
            this.nowPointGrid = this.Grid_ArticlePoint;
            this.nowpoints = ArticlePoints;
            // Switching the selected slot off runs SelectedArticleChange with isOn false, which
            // clears ArticleItem. Switching the dots off first makes SetPoint's turning dot 0 back
            // on a real change, so its listener runs and fills the grid.
            Grid_Article.GetComponent<ToggleGroup>().SetAllTogglesOff();
            Grid_ArticlePoint.GetComponent<ToggleGroup>().SetAllTogglesOff();
            SetPoint();
        }

        /// <summary>
        /// 设置奇物栏
        /// </summary>
        public void SetTreasureGroup()
        {
            // type 2 makes SetItemGrid read TreasuresData and makes SetClick refresh the treasure
            // description.
            type = 2;
            nowItemIndex = 0;
            this.nowItemsList = Treasure_Items;
            this.nowTypeCount = TreasuresData.Count;
            this.nowItemGrid = Grid_Treasure;
            this.nowPointGrid = this.Grid_TreasurePoint;
            this.nowpoints = TreasurePoints;
            // Switching the selected slot off clears the static TreaItem and ItemNum through
            // SelectedTreasureChange.
            Grid_Treasure.GetComponent<ToggleGroup>().SetAllTogglesOff();
            Grid_TreasurePoint.GetComponent<ToggleGroup>().SetAllTogglesOff();
            SetPoint();
        }

        /// <summary>
        /// 设置格子背包
        /// </summary>
        void SetItemGrid()
        {
            // ArticleList is rebuilt to hold this page's items in on-screen slot order.
            ArticleList.Clear();
            nowItemGrid.GetComponent<ToggleGroup>().SetAllTogglesOff();
            // This is the first data index of the page: with 10 slots, page 2 starts at 2 * 10 =
            // 20.
            nowItemIndex = nowPageIndex * nowItemsList.Count;
            // Every slot is blanked first, so any slot that gets no data in the loop below shows
            // nothing.
            foreach (var item in nowItemsList)
            {
                ResetItem(item);
            }

            int j = 0;
            switch (type)
            {
                case 1:
                    // i walks the page's data range while j counts filled slots, and an entry with
                    // Count 0 is skipped without using a slot. Example with 4 slots on page 1:
                    // entries 4 to 7 with counts 3, 0, 5, 2 fill slots 0 to 2 with entries 4, 6
                    // and 7, and slot 3 stays empty.
                    for (int i = 0; i < nowItemsList.Count; i++)
                    {
                        // Returns from the whole method as soon as the data runs out.
                        if (nowItemIndex + i > ArticlesData.Count - 1) return;
                        if (ArticlesData[nowItemIndex + i].Count == 0) continue;
                        ArticleList.Add(ArticlesData[nowItemIndex + i]);
                        SetItem(nowItemsList[j], ArticlesData[nowItemIndex + i].ID, ArticlesData[nowItemIndex + i].Count);
                        j++;
                    }

                    break;
                case 2:
                    // Same walk over TreasuresData, except that nothing records which entry landed
                    // in which slot.
                    for (int i = 0; i < nowItemsList.Count; i++)
                    {
                        if (nowItemIndex + i > TreasuresData.Count - 1) return;
                        if (TreasuresData[nowItemIndex + i].Count == 0) continue;
                        SetTreasure(nowItemsList[j], TreasuresData[nowItemIndex + i].ID,
                            TreasuresData[nowItemIndex + i].Count);
                        j++;
                    }

                    break;
            }
        }

        /// <summary>
        /// 设置奇物栏格子
        /// </summary>
        /// <param name="TreasureID"></param>
        /// <param name="TreasureCount"></param>
        void SetTreasure(GameObject item, int TreasureID, int TreasureCount)
        {
            // The sprite name is the treasure table's CloseIcon, taken from the Item set, and the
            // colour is set to opaque white.
            var img = item.transform.Find("Image").GetComponent<Image>();
            var numText = item.transform.Find("Num").GetComponent<Text>();
            int icon = GameData.Data.Treasure[TreasureID].CloseIcon;
            TImage.SetSprite(img, icon.ToString(), "Item");
            img.SetNativeSize();
            img.color = new Color(1f, 1f, 1f, 1f);
            // A count of -1 is shown as N/A instead of a number.
            numText.text = TreasureCount == -1 ? "N/A" : TreasureCount.ToString();
        }

        /// <summary>
        /// 设置物品栏格子
        /// </summary>
        /// <param name="ItemID"></param>
        /// <param name="ItemCount"></param>
        void SetItem(GameObject item, int ItemID, int ItemCount)
        {
            // Same as SetTreasure, except that the icon comes from the item table's IconID.
            var img = item.transform.Find("Image").GetComponent<Image>();
            var numText = item.transform.Find("Num").GetComponent<Text>();
            int icon = GameData.Data.Item[ItemID].IconID;
            TImage.SetSprite(img, icon.ToString(), "Item");
            img.SetNativeSize();
            img.color = new Color(1f, 1f, 1f, 1f);
            numText.text = ItemCount == -1 ? "N/A" : ItemCount.ToString();
        }

        /// <summary>
        /// 重置类型的物品栏
        /// </summary>
        public void ResetItems()
        {
            // Switches off both tab toggles. The tab handlers ignore off events, so no panel
            // changes here.
            Toggle_Group.SetAllTogglesOff();
        }

        /// <summary>
        /// 重置格子背包
        /// </summary>
        void ResetItem(GameObject item)
        {
            // Clears a slot's icon through TImage and empties its count text. SetItemGrid does
            // this to every slot before filling them.
            var img = item.transform.Find("Image").GetComponent<Image>();
            TImage.ResetSprite(img);
            var numText = item.transform.Find("Num").GetComponent<Text>();
            numText.text = "";
        }

        /// <summary>
        /// 初始化页数
        /// </summary>
        void InitPoint()
        {
            // The lists are cleared and rebuilt from the children in order, so a dot's list index
            // equals its sibling index, which the dot handlers take as the page number.
            TreasurePoints.Clear();
            foreach (Transform child in Grid_TreasurePoint.transform)
            {
                // Each listener captures its own child and calls SelectTreasurePoint on both on
                // and off changes.
                child.GetComponent<Toggle>().onValueChanged.AddListener((e) =>
                {
                    SelectTreasurePoint(child.GetComponent<Toggle>());
                });
                TreasurePoints.Add(child.GetComponent<Toggle>());
            }

            ArticlePoints.Clear();
            foreach (Transform child in Grid_ArticlePoint.transform)
            {
                child.GetComponent<Toggle>().onValueChanged.AddListener((e) =>
                {
                    SelectArticlePoint(child.GetComponent<Toggle>());
                });
                ArticlePoints.Add(child.GetComponent<Toggle>());
            }
        }

        /// <summary>
        /// 设置页标
        /// </summary>
        private void SetPoint()
        {
            // The page size is the active tab's slot count, so a tab must have been set up before
            // this runs.
            var pagesize = this.nowItemsList.Count;
            var count = this.nowTypeCount;
            // This is ceiling division: 23 entries over 10 slots gives 2 + 1 = 3 pages.
            this.pageCount = count / pagesize + (count % pagesize > 0 ? 1 : 0);
            // The count is clamped to 1..maxPageCount. No entries still gives one page, while 100
            // entries over 10 slots gives 10, cut to 8, so entries beyond the eighth page are not
            // reachable.
            if (pageCount <= 0)
                this.pageCount = 1;
            else if (pageCount > maxPageCount)
                this.pageCount = maxPageCount;

            // Only the first pageCount dots stay visible, and the rest are hidden.
            for (int i = 0; i < nowpoints.Count; i++)
            {
                if (i + 1 <= pageCount)
                {
                    nowpoints[i].gameObject.SetActive(true);
                }
                else
                {
                    nowpoints[i].gameObject.SetActive(false);
                }
            }

            // Moves the dot row left by half of (pageCount - 1) cell widths and keeps y and z. For
            // example, 3 pages with 40-wide cells puts it at x = -40.
            nowPointGrid.gameObject.transform.localPosition =
                new Vector3(-1 * (pageCount - 1) *
                            nowPointGrid.GetComponent<GridLayoutGroup>().cellSize.x / 2f,
                    nowPointGrid.gameObject.transform.localPosition.y,
                    nowPointGrid.gameObject.transform.localPosition.z);
            // Returns to page 0. Switching dot 0 on runs its listener, which sets nowPageIndex
            // again and fills the slots.
            nowPageIndex = 0;
            nowpoints[nowPageIndex].isOn = true;
        }

        /// <summary>
        /// 切换奇物
        /// </summary>
        /// <param name="isOn"></param>
        void ToggleTreasureChange(bool isOn)
        {
            // A busy window ignores the switch. Otherwise only the on event acts, and the off
            // event from leaving a tab is dropped.
            if (WinState != WindowsState.Busy)
            {
                if (isOn == false) return;
                Treasure.SetActive(isOn);
                Article.SetActive(!isOn);
                // SetItemDes shows whatever TreaItem holds after the reset, which is null when a
                // selected slot was just switched off.
                this.SetTreasureGroup();
                SetItemDes();
            }
        }

        /// <summary>
        /// 切换物品
        /// </summary>
        /// <param name="isOn"></param>
        void ToggleItemChange(bool isOn)
        {
            if (WinState != WindowsState.Busy)
            {
                // Same flow as ToggleTreasureChange, here for the article tab.
                if (isOn == false) return;
                Article.SetActive(isOn);
                Treasure.SetActive(!isOn);
                this.SetArticleGroup();
                this.ArticleItemDes();
            }
        }

        /// <summary>
        /// This is the item picked in the article grid, set by SelectedArticleChange and read by
        /// the description and delete handlers. It is null when nothing is picked.
        /// </summary>
        private Item ArticleItem = null;

        /// <summary>
        /// 选择物品
        /// </summary>
        /// <param name="toggle"></param>
        void SelectedArticleChange(Toggle toggle)
        {
            if (WinState != WindowsState.Busy)
            {
                // The selection is dropped on every change before the isOn check, so deselecting a
                // slot also clears it.
                ArticleItem = null;
                // The sibling index is the slot's position within the current page.
                int index = toggle.gameObject.transform.GetSiblingIndex();
                if (toggle.isOn == false) return;
                // A slot past the last entry overall shows an empty description.
                if (nowItemIndex + index > nowTypeCount - 1)
                {
                    this.ArticleItemDes();
                    return;
                }

                // A slot past this page's filled slots also counts as empty, for example one left
                // blank after Count 0 entries were skipped.
                if (ArticleList.Count <= index)
                {
                    this.ArticleItemDes();
                    return;
                }

                // Because ArticleList is in slot order, index maps straight to the item shown in
                // that slot.
                ArticleItem = ArticleList[index];
                this.ArticleItemDes();
                Debug.Log("点击");
            }
        }

        /// <summary>
        /// 选择奇物
        /// </summary>
        /// <param name="toggle"></param>
        void SelectedTreasureChange(Toggle toggle)
        {
            if (WinState != WindowsState.Busy)
            {
                // TreaItem and ItemNum are static and are cleared on every change, before the isOn
                // check.
                TreaItem = null;
                ItemNum = 0;
                int index = toggle.gameObject.transform.GetSiblingIndex();
                if (toggle.isOn == false)
                {
                    return;
                }

                if (nowItemIndex + index > nowTypeCount - 1)
                {
                    this.SetItemDes();
                    return;
                }

                // ItemNum is the absolute index into TreasuresData, so slot 3 on a page starting
                // at 20 gives 23. The delete and research handlers pass this index on.
                ItemNum = nowItemIndex + index;
                TreaItem = TreasuresData[nowItemIndex + index];
                this.SetItemDes();
                Debug.Log("点击");
            }
        }

        /// <summary>
        /// 奇物子项点击
        /// </summary>
        void SelectTreasurePoint(Toggle toggle)
        {
            // Page changes are ignored while the window is busy, and an off event does nothing.
            if (WinState == WindowsState.Busy)
                return;
            if (toggle.isOn == false)
            {
            }
            else
            {
                // isFirst is shared with SelectArticlePoint, so the first page selection handled
                // by either method skips the click sound, and later ones play it.
                if (!isFirst)
                {
                    AudioManager.PlayClickEffect();
                }
                else
                {
                    isFirst = false;
                }

                // The dot's sibling index is taken as the page number.
                nowPageIndex = toggle.gameObject.transform.GetSiblingIndex();
                this.SetItemGrid();
            }
        }

        /// <summary>
        /// 物品子项点击
        /// </summary>
        void SelectArticlePoint(Toggle toggle)
        {
            // Same as SelectTreasurePoint, here for the article dots.
            if (WinState == WindowsState.Busy)
                return;
            if (toggle.isOn == false)
            {
            }
            else
            {
                if (!isFirst)
                {
                    AudioManager.PlayClickEffect();
                }
                else
                {
                    isFirst = false;
                }

                nowPageIndex = toggle.gameObject.transform.GetSiblingIndex();
                this.SetItemGrid();
            }
        }

        /// <summary>
        /// 右翻
        /// </summary>
        void onRightClick()
        {
            if (WinState == WindowsState.Busy)
                return;

            // On the last page only the click sound plays. With 3 pages and nowPageIndex 2, the
            // check 3 <= 3 stops here.
            if (pageCount <= nowPageIndex + 1)
            {
                AudioManager.PlayClickEffect();
                return;
            }

            // The index moves first. Switching the next dot on then runs its listener, which sets
            // the same index and refills the slots.
            nowPageIndex++;
            this.nowpoints[nowPageIndex].isOn = true;
            // SetClick refreshes the description of the active tab.
            SetClick();
        }

        /// <summary>
        /// 左翻
        /// </summary>
        void onLeftClick()
        {
            if (WinState == WindowsState.Busy)
                return;
            // On page 0 only the click sound plays.
            if (this.nowPageIndex <= 0)
            {
                AudioManager.PlayClickEffect();
                return;
            }

            this.nowPageIndex--;
            this.nowpoints[nowPageIndex].isOn = true;

            SetClick();
        }

        /// <summary>
        /// 退出 显示主界面道具
        /// </summary>
        void onExitClick()
        {
            // Unlike the other handlers, this one does not check WinState.
            AudioManager.PlayClickEffect();
            // Hides this window and closes the treasure window together.
            WindowsController.HideWin("wItems");
            WindowsController.CloseWin("wTreasure");
            // Moves the bag back to the origin after onTreasureResearchClick moved it to y -2500.
            transBag.transform.localPosition = new Vector3(0f, 0f, 0f);
            if (wTreasureView.WTrea == null) return;
            // Parks the treasure view at y -2000 when it exists.
            wTreasureView.WTrea.transform.localPosition = new Vector3(0f, -2000f, 0f);
        }

        /// <summary>
        /// 奇物研究
        /// </summary>
        void onTreasureResearchClick()
        {
            if (WinState == WindowsState.Busy) return;
            // A treasure must be picked; otherwise nothing happens, not even the click sound.
            if (TreaItem == null) return;
            AudioManager.PlayClickEffect();
            // Hands the treasure and its absolute index to wTreasure before that window is shown.
            wTreasure.SetTrea(TreaItem, ItemNum);
            WindowsController.ShowWin("wTreasure");
            // Slides the bag to local y -2500 over 0.2 s, and once that finishes, slides the
            // treasure view to y 0 over 0.2 s.
            transBag.transform.DOLocalMoveY(-2500, 0.2f).OnComplete(() =>
            {
                wTreasureView.WTrea.transform.DOLocalMoveY(0, 0.2f);
            });
        }

        /// <summary>
        /// 奇物废弃
        /// </summary>
        void onTreasureDelClick()
        {
            AudioManager.PlayClickEffect();
            if (TreaItem == null) return;
            // Removes the treasure by ItemNum, its index in the list, then refreshes through
            // wItems.Resh and updates the description.
            Treasures.MinusAndSave(ItemNum);
            wItems.Resh();
            SetItemDes();
        }

        /// <summary>
        /// 奇物分享
        /// </summary>
        void onTreasureShareClick()
        {
            AudioManager.PlayClickEffect();
        }

        /// <summary>
        /// 物品分享
        /// </summary>
        void onArticleShareClick()
        {
            AudioManager.PlayClickEffect();
        }

        /// <summary>
        /// 物品废弃
        /// </summary>
        void onArticleDelClick()
        {
            AudioManager.PlayClickEffect();
            if (ArticleItem == null) return;
            // Passes the item's whole Count, then reloads the data and rebuilds the article tab.
            // The rebuild returns to page 0 and clears the selection through the slot off events,
            // so the description then empties.
            Items.MinusAndSave(ArticleItem.ID, ArticleItem.Count);
            GetItemData();
            SetArticleGroup();
            ArticleItemDes();
        }

        /// <summary>
        /// 设置奇物显示
        /// </summary>
        void SetItemDes()
        {
            if (TreaItem != null)
            {
                // Table text stores line breaks as the two characters backslash and n, and Replace
                // turns them into real line breaks.
                this.lblDes.text = GameData.Data.Treasure[TreaItem.ID].Des.Replace("\\n", "\n");
            }
            else
            {
                this.lblDes.text = "";
            }
        }

        /// <summary>
        /// 设置物品显示
        /// </summary>
        void ArticleItemDes()
        {
            if (ArticleItem != null)
            {
                this.ArticleDes.text = GameData.Data.Item[ArticleItem.ID].Des.Replace("\\n", "\n");
            }
            else
            {
                this.ArticleDes.text = "";
            }
        }

        /// <summary>
        /// Refreshes the description of the tab chosen by type, without changing the selection.
        /// </summary>
        void SetClick()
        {
            switch (type)
            {
                case 1:
                    this.ArticleItemDes();
                    break;
                case 2:
                    this.SetItemDes();
                    break;
            }
        }
    }
}
