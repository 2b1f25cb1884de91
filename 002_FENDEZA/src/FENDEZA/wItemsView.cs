/*
 * Runs a bag window with two tabs: one pages through the profile's article items, the other
 * through its treasures. Each tab shows its entries in a fixed set of slot toggles, with a row of
 * page-dot toggles below. Init looks up every widget by path and wires the listeners, and
 * GetItemData fills the data lists. Picking a tab (SetArticleGroup or SetTreasureGroup) points the
 * shared "now" fields at that tab's slots, dots and count, so one set of paging code serves both
 * tabs. Turning a dot on fills the slots for that page, selecting a slot records the entry and its
 * description, and the action buttons act on that selection.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FENDEZA
{
    public class wItemsView : View
    {
        //关闭
        private Button Btn_Exit;
        //文章分享
        private Button Btn_ArticleShare;
        //文章删除
        private Button Btn_ArticleDel;
        //残印研究
        private Button Btn_TreasureResearch;
        //残印删除
        private Button Btn_TreasureDel;
        //残印分享
        private Button Btn_TreasureShare;
        //文章左按钮
        private Button Button_ArticleLeft;
        //文章右按钮
        private Button Button_ArticleRight;
        //残印左按钮
        private Button Button_TreasureLeft;
        //残印右按钮
        private Button Button_TreasureRight;
        //文章描述
        private Text ArticleDes;
        //残印描述
        private Text lblDes;
        //toggle 组
        private ToggleGroup Toggle_Group;
        //残印组
        public Toggle Toggle_Treasure;
        //文章组
        public Toggle Toggle_Article;
        //残印
        private GameObject Treasure;
        //文章
        private GameObject Article;
        //文章预设体组
        private GameObject Grid_Article;
        //残印预设体组
        private GameObject Grid_Treasure;
        //页数点预设
        private GameObject Grid_ArticlePoint;
        //页数点预设
        private GameObject Grid_TreasurePoint;
        //背包的父物体
        public static Transform transBag;

        /// <summary>
        /// Absolute data index of the first slot on the shown page. SetItemGrid sets it to
        /// nowPageIndex times the slot count, and the slot handlers add a slot's sibling index to
        /// it.
        /// </summary>
        private int nowItemIndex = 0; //残印列表第一个的总索引

        /// <summary>
        /// Slot objects of each grid, kept in child order, so a slot's position in these lists
        /// equals its sibling index.
        /// </summary>
        private List<GameObject> Article_Items = new List<GameObject>();
        private List<GameObject> Treasure_Items = new List<GameObject>();
        /// <summary>
        /// Zero-based page now shown; pageCount is the number of pages for the current tab as
        /// computed by SetPoint.
        /// </summary>
        private int nowPageIndex = 0;
        private int pageCount = 0;
        /// <summary>
        /// SetPoint clamps pageCount to this, so entries beyond eight pages' worth of slots cannot
        /// be paged to.
        /// </summary>
        private int maxPageCount = 8;
        /// <summary>
        /// Number of data entries in the current tab, counting entries whose Count is 0; it sets
        /// the page count and marks slots that lie past the end of the data.
        /// </summary>
        private int nowTypeCount = 0;//当前的类型总数
        /// <summary>
        /// Set by SelectedTreasureChange and read by the research and delete buttons; it is static,
        /// so it is shared by every instance.
        /// </summary>
        public static Treasure TreaItem;//当前选中的残印
        /// <summary>
        /// Index in TreasuresData of TreaItem; it is passed to wTreasure.SetTrea and
        /// Treasures.MinusAndSave.
        /// </summary>
        public static int ItemNum;
        /// <summary>
        /// Articles actually placed on the current page, in slot order. Entries with Count 0 are
        /// skipped, so this list can be shorter than the slot list.
        /// </summary>
        private List<Item> ArticleList = new List<Item>();
        private Item ArticleItem;//当前选中的文章
        private List<Item> ArticlesData = new List<Item>();//文章数据
        private List<Treasure> TreasuresData = new List<Treasure>();//残印数据
        private List<Toggle> ArticlePoints = new List<Toggle>();
        private List<Toggle> TreasurePoints = new List<Toggle>();
        /// <summary>
        /// These "now" fields point at the active tab's grid, dots and slots. Only SetArticleGroup
        /// and SetTreasureGroup set them, and SetItemGrid, SetPoint and the page buttons read them,
        /// so one of those two must run before any paging.
        /// </summary>
        private GameObject nowItemGrid = null;
        private GameObject nowPointGrid = null;
        private List<GameObject> nowItemsList = new List<GameObject>();

        private List<Toggle> nowpoints = new List<Toggle>();

        /// <summary>
        /// Chooses the branch in SetItemGrid and SetClick.
        /// </summary>
        public static int type = 1;//种类 1文章 2残印

        /// <summary>
        /// Silences the click sound for the first dot selection, which comes from SetPoint rather
        /// than the player. One flag serves both tabs.
        /// </summary>
        public bool isFirst = true;
        private static DG.Tweening.TweenCallback dc;//传给动画的回调

        public override void Init(GameObject view)
        {
            base.Init(view);
            // Every lookup uses a fixed path under the view. A missing child makes Find return
            // null, and the GetComponent or gameObject access after it then throws.
            transBag = _view.transform.Find("Bag");
            Treasure = _view.transform.Find("Bag/Treasure").gameObject;
            Article = _view.transform.Find("Bag/Article").gameObject;
            Btn_TreasureResearch = _view.transform.Find("Bag/Treasure/Btn_TreasureResearch").GetComponent<Button>();
            Btn_TreasureDel = _view.transform.Find("Bag/Treasure/Btn_TreasureDel").GetComponent<Button>();
            Btn_TreasureShare = _view.transform.Find("Bag/Treasure/Btn_TreasureShare").GetComponent<Button>();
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

            // Must come after the lookups, because InitItems attaches listeners to the widgets
            // found above.
            InitItems();
        }

        //初始化每个格子
        public void InitItems()
        {
            SetBtnEvent();
            InitArticleGroup();
            InitTreasureGroup();
            InitPoint();
        }
        public void GetItemData()
        {
            // Both lists are rebuilt from scratch, so calling this again after a change (as
            // onArticleDelClick does) replaces the data rather than appending to it.
            ArticlesData.Clear();
            TreasuresData.Clear();
            List<Item> itemList = GameProfile.Profile.Items;
            for (int i = 0; i < itemList.Count; i++)
            {
                Item item = itemList[i];
                // A profile item whose ID has no config entry is removed from Profile.Item, keyed
                // by the ID as a string, and is left out of the bag.
                if (!GameData.Data.Item.ContainsKey(item.ID))
                {
                    //存档中拥有 配置表中没有的道具，删除该道具

                    GameProfile.Profile.Item.Remove(item.ID.ToString());
                    continue;
                }
                int BagType = GameData.Data.Item[item.ID].BagType;

                // Only config BagType 1 goes to the article tab; items with other bag types are
                // not listed here.
                if (BagType == 1)
                {
                    ArticlesData.Add(item);
                }
            }

            // The treasure tab takes a new list built from all of the profile's treasures, with no
            // config check.
            TreasuresData = new List<Treasure>(GameProfile.Profile.Treasures);
        }
        //设置按钮事件
        private void SetBtnEvent()
        {
            // AddListener adds rather than replaces, so SetBtnEvent is meant to run once; Init
            // does this through InitItems. Both left buttons share onLeftClick and both right
            // buttons share onRightClick, because those handlers page whichever tab the "now"
            // fields point at.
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

        //初始化文章Toggle
        private void InitArticleGroup()
        {
            for (int i = 0; i < Grid_Article.transform.childCount; i++)
            {
                Transform child = Grid_Article.transform.GetChild(i);
                // child is declared inside the loop, so each lambda passes its own slot's Toggle.
                // The bool argument is ignored, and the handler reads isOn and the sibling index
                // itself.
                child.GetComponent<Toggle>().onValueChanged.AddListener((bool a) =>
                {
                    SelectedArticleChange(child.GetComponent<Toggle>());
                });
                Article_Items.Add(child.gameObject);
            }
        }

        //初始化残印Toggle
        private void InitTreasureGroup()
        {
            for (int i = 0; i < Grid_Treasure.transform.childCount; i++)
            {
                Transform child = Grid_Treasure.transform.GetChild(i);
                // Same wiring as the article slots, but routed to SelectedTreasureChange.
                child.GetComponent<Toggle>().onValueChanged.AddListener((bool a) =>
                {
                    SelectedTreasureChange(child.GetComponent<Toggle>());
                });
                Treasure_Items.Add(child.gameObject);
            }
        }
        //设置文章gruop
        private void SetArticleGroup()
        {
            // type and the "now" fields change together so that SetItemGrid, SetPoint and the page
            // buttons work on article data.
            type = 1;
            nowItemIndex = 0;
            nowItemsList = Article_Items;
            nowTypeCount = ArticlesData.Count;
            nowItemGrid = Grid_Article;
            nowPointGrid = Grid_ArticlePoint;
            nowpoints = ArticlePoints;
            // Turning the slots off raises each selected slot's handler with isOn false, which
            // clears ArticleItem. Turning the dots off makes the later isOn = true in SetPoint a
            // real change, so SelectArticlePoint fires and fills page 0.
            Grid_Article.GetComponent<ToggleGroup>().SetAllTogglesOff();
            Grid_ArticlePoint.GetComponent<ToggleGroup>().SetAllTogglesOff();
            SetPoint();
        }

        //设置残印gruop
        public void SetTreasureGroup()
        {
            // Mirror of SetArticleGroup for treasures. Turning the slots off clears TreaItem and
            // ItemNum through SelectedTreasureChange.
            type = 2;
            nowItemIndex = 0;
            nowItemsList = Treasure_Items;
            nowTypeCount = TreasuresData.Count;
            nowItemGrid = Grid_Treasure;
            nowPointGrid = Grid_TreasurePoint;
            nowpoints = TreasurePoints;
            Grid_Treasure.GetComponent<ToggleGroup>().SetAllTogglesOff();
            Grid_TreasurePoint.GetComponent<ToggleGroup>().SetAllTogglesOff();
            SetPoint();
        }

        //设置物品格子
        void SetItemGrid()
        {
            // Rebuilt for every page shown, including on the treasure tab, where it simply stays
            // empty.
            ArticleList.Clear();
            // Slots are deselected before they are refilled, which clears the current selection
            // through the slot handlers, because the slots are about to show other entries.
            nowItemGrid.GetComponent<ToggleGroup>().SetAllTogglesOff();
            // Example: with 6 slots, page 2 (the third dot) gives nowItemIndex 12, so the slots
            // draw on entries 12 to 17.
            nowItemIndex = nowPageIndex * nowItemsList.Count;
            for (int i = 0; i < nowItemsList.Count; i++)
            {
                // Every slot is blanked first so that slots past the end of the data stay empty
                // after the early return below.
                ResetItem(nowItemsList[i]);
            }
            // m is the next free slot and advances only when an entry is shown, so Count 0 entries
            // leave no gap. If entry 13 has Count 0, slot 0 shows entry 12 and slot 1 shows entry
            // 14.
            int m = 0;
            switch (type)
            {
                case 1:
                    for (int i = 0; i < nowItemsList.Count; i++)
                    {
                        // At the end of the data the method returns, leaving the remaining slots
                        // blank.
                        if (nowItemIndex + i > ArticlesData.Count - 1)
                        {
                            return;
                        }
                        if (ArticlesData[nowItemIndex + i].Count == 0)
                        {
                            continue;
                        }
                        ArticleList.Add(ArticlesData[nowItemIndex + i]);
                        SetItem(nowItemsList[m], ArticlesData[nowItemIndex + i].ID, ArticlesData[nowItemIndex + i].Count);
                        m += 1;
                    }
                    break;
                case 2:
                    for (int i = 0; i < nowItemsList.Count; i++)
                    {
                        if (nowItemIndex + i > TreasuresData.Count - 1)
                        {
                            return;
                        }
                        if (TreasuresData[nowItemIndex + i].Count == 0)
                        {
                            continue;
                        }
                        // Treasures fill the slots the same way but are not recorded in a list;
                        // SelectedTreasureChange maps a slot back by nowItemIndex plus its sibling
                        // index.
                        SetTreasure(nowItemsList[m], TreasuresData[nowItemIndex + i].ID, TreasuresData[nowItemIndex + i].Count);
                        m += 1;
                    }
                    break;
            }
        }

        //设置残印的具体物品
        private void SetTreasure(GameObject item, int TreasureID, int TreasureCount)
        {
            Image itemImage = item.transform.Find("Image").GetComponent<Image>();
            Text itemText = item.transform.Find("Num").GetComponent<Text>();
            // Treasure slots use the config's CloseIcon while article slots use IconID. Both
            // sprites load from the "Item" group, take their native size and are made fully
            // opaque.
            int iconID = GameData.Data.Treasure[TreasureID].CloseIcon;
            TImage.SetSprite(itemImage, iconID.ToString(), "Item");
            itemImage.SetNativeSize();
            itemImage.color = new Color(1, 1, 1, 1);
            // A count of -1 is shown as "N/A"; any other count is shown as a number.
            itemText.text = TreasureCount == -1 ? "N/A" : TreasureCount.ToString();
        }

        //设置物品的具体物品
        private void SetItem(GameObject item, int ItemID, int ItemCount)
        {
            Image itemImage = item.transform.Find("Image").GetComponent<Image>();
            Text itemText = item.transform.Find("Num").GetComponent<Text>();

            int iconID = GameData.Data.Item[ItemID].IconID;
            TImage.SetSprite(itemImage, iconID.ToString(), "Item");
            itemImage.SetNativeSize();
            itemImage.color = new Color(1, 1, 1, 1);

            itemText.text = ItemCount == -1 ? "N/A" : ItemCount.ToString();
        }

        //重置道具组
        public void ResetItems()
        {
            // Turns off only the tab toggles in Toggle_Group, not the slot or page-dot toggles.
            Toggle_Group.SetAllTogglesOff();
        }

        private void ResetItem(GameObject item)
        {
            Image itemImage = item.transform.Find("Image").GetComponent<Image>();
            // Clears the slot's sprite through TImage and empties its count text; SetItemGrid
            // calls this on every slot before refilling.
            TImage.ResetSprite(itemImage);
            Text itemText = item.transform.Find("Num").GetComponent<Text>();

            itemText.text = string.Empty;
        }

        //初始化页数点
        private void InitPoint()
        {
            //残印
            TreasurePoints.Clear();
            // Each dot is wired the same way as the slots. The lists are cleared first so each dot
            // appears in them once.
            foreach (Transform child in Grid_TreasurePoint.transform)
            {
                child.GetComponent<Toggle>().onValueChanged.AddListener((bool a) =>
                {
                    SelectTreasurePoint(child.GetComponent<Toggle>());
                });
                TreasurePoints.Add(child.GetComponent<Toggle>());
            }
            //文章
            ArticlePoints.Clear();
            foreach (Transform child in Grid_ArticlePoint.transform)
            {
                child.GetComponent<Toggle>().onValueChanged.AddListener((bool a) =>
                {
                    SelectArticlePoint(child.GetComponent<Toggle>());
                });
                ArticlePoints.Add(child.GetComponent<Toggle>());
            }
        }
        //设置页数点
        private void SetPoint()
        {
            int NowItemsCount = nowItemsList.Count;
            // This is ceiling division: 13 entries over 6 slots gives 2 + 1 = 3 pages, and 12
            // entries give 2. Zero entries give 0, which is raised to 1 so one dot shows; more
            // than 8 pages are cut to 8.
            pageCount = (nowTypeCount / NowItemsCount) + ((nowTypeCount % NowItemsCount) > 0 ? 1 : 0);
            if (pageCount <= 0)
            {
                pageCount = 1;
            }
            else if (pageCount > maxPageCount)
            {
                pageCount = maxPageCount;
            }
            // The first pageCount dots are shown and the rest hidden, so a dot's position in the
            // list is its page index.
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
            // The dot row is shifted left by half of (pageCount - 1) cell widths to centre it. For
            // 3 pages with a cell width of 40, x becomes -40.
            nowPointGrid.gameObject.transform.localPosition = new Vector3(-1 * (pageCount - 1) * nowPointGrid.GetComponent<GridLayoutGroup>().cellSize.x / 2, nowPointGrid.gameObject.transform.localPosition.y, nowPointGrid.gameObject.transform.localPosition.z);

            // Resets to the first page and switches its dot on. That dot's handler does the actual
            // slot filling, so nowpoints needs at least one dot.
            nowPageIndex = 0;
            nowpoints[nowPageIndex].isOn = true;
        }

        //残印开关改变
        private void ToggleTreasureChange(bool isOn)
        {
            // While the window is Busy the switch is ignored and the panels stay as they were.
            if (WinState == WindowsState.Busy)
            {
                return;
            }
            // The tab being left also raises an off event; only the tab switched on does any work.
            if (isOn == false)
            {
                return;
            }
            Treasure.SetActive(isOn);
            Article.SetActive(!isOn);
            SetTreasureGroup();
            // This runs after SetTreasureGroup, so it shows text for whatever TreaItem remains
            // after the slots were turned off.
            SetItemDes();
        }
        //文章开关改变
        private void ToggleItemChange(bool isOn)
        {
            if (WinState == WindowsState.Busy)
            {
                return;
            }
            if (isOn == false)
            {
                return;
            }
            Article.SetActive(isOn);
            Treasure.SetActive(!isOn);
            SetArticleGroup();
            ArticleItemDes();
        }

        //文章格子改变
        private void SelectedArticleChange(Toggle toggle)
        {
            if (WinState == WindowsState.Busy)
            {
                return;
            }
            // The old selection is dropped before the isOn check, so both deselecting and
            // selecting a slot clear it first.
            ArticleItem = null;
            // The slot's position in the grid: its index in ArticleList, which holds the current
            // page; added to nowItemIndex it gives the data index.
            int SiblingIndex = toggle.gameObject.transform.GetSiblingIndex();
            //取消勾选直接返回
            if (toggle.isOn == false)
            {
                return;
            }
            //当前点击空神器实例，则提示文本显示空
            if (nowItemIndex + SiblingIndex > nowTypeCount - 1)
            {
                ArticleItemDes();
                return;
            }
            // The text is also emptied when a slot has no entry in ArticleList, for example a
            // trailing slot left blank because Count 0 entries were skipped.
            if (ArticleList.Count <= SiblingIndex)
            {
                ArticleItemDes();
                return;
            }
            ArticleItem = ArticleList[SiblingIndex];
            ArticleItemDes();
            Debug.Log("点击");
        }
        //残印格子改变
        private void SelectedTreasureChange(Toggle toggle)
        {
            if (WinState == WindowsState.Busy)
            {
                return;
            }
            // Both statics are cleared first, so the research and delete buttons see no selection
            // after a deselect.
            TreaItem = null;
            ItemNum = 0;
            int SiblingIndex = toggle.gameObject.transform.GetSiblingIndex();
            //取消勾选直接返回
            if (toggle.isOn == false)
            {
                return;
            }
            //当前点击空神器实例，则提示文本显示空
            if (nowItemIndex + SiblingIndex > nowTypeCount - 1)
            {
                SetItemDes();
                return;
            }
            // Absolute index example: page 1 with 6 slots and sibling 2 gives 6 + 2 = 8. The entry
            // is read straight from TreasuresData, where Count 0 entries are counted too.
            ItemNum = nowItemIndex + SiblingIndex;
            TreaItem = TreasuresData[nowItemIndex + SiblingIndex];
            SetItemDes();

            Debug.Log("点击");
        }
        //残印页数点改变
        private void SelectTreasurePoint(Toggle toggle)
        {
            if (WinState == WindowsState.Busy)
            {
                return;
            }
            if (toggle.isOn == false)
            {
                return;
            }
            // The first dot selection plays no sound; every later one plays the click.
            if (isFirst == false)
            {
                AudioManager.PlayClickEffect();
            }
            else
            {
                isFirst = false;
            }
            // A dot's sibling index is its page number, because InitPoint lists the dots in child
            // order.
            nowPageIndex = toggle.gameObject.transform.GetSiblingIndex();
            SetItemGrid();
        }
        //文章页数点改变
        private void SelectArticlePoint(Toggle toggle)
        {
            if (WinState == WindowsState.Busy)
            {
                return;
            }
            if (toggle.isOn == false)
            {
                return;
            }
            if (isFirst == false)
            {
                AudioManager.PlayClickEffect();
            }
            else
            {
                isFirst = false;
            }
            // Same paging as SelectTreasurePoint, applied to the article grid.
            nowPageIndex = toggle.gameObject.transform.GetSiblingIndex();
            SetItemGrid();
        }
        //右侧按钮
        private void onRightClick()
        {
            if (WinState == WindowsState.Busy)
            {
                return;
            }
            // On the last page the right button only plays the click. For example, with pageCount
            // 3 and nowPageIndex 2 the page stays put.
            if (pageCount <= nowPageIndex + 1)
            {
                AudioManager.PlayClickEffect();
                return;
            }
            nowPageIndex += 1;
            // Switching the next dot on fires its page handler, which sets nowPageIndex again from
            // the dot and refills the slots.
            nowpoints[nowPageIndex].isOn = true;
            // Afterwards the current tab's description is rewritten from whatever selection is
            // left after the refill.
            SetClick();
        }
        //左侧按钮
        private void onLeftClick()
        {
            if (WinState == WindowsState.Busy)
            {
                return;
            }
            // Mirror of onRightClick: on page 0 the button only plays the click.
            if (nowPageIndex <= 0)
            {
                AudioManager.PlayClickEffect();
                return;
            }
            nowPageIndex -= 1;
            nowpoints[nowPageIndex].isOn = true;
            SetClick();
        }
        //关闭按钮
        private void onExitClick()
        {
            // Unlike the other handlers, this one does not check for the Busy state. It hides
            // wItems but closes wTreasure.
            AudioManager.PlayClickEffect();
            WindowsController.HideWin("wItems");
            WindowsController.CloseWin("wTreasure");
            // This undoes the bag's slide to y -2500 from onTreasureResearchClick and, if the
            // treasure view exists, parks it at y -2000.
            transBag.transform.localPosition = new Vector3(0, 0, 0);
            if (null == wTreasureView.WTrea) return;
            
            wTreasureView.WTrea.transform.localPosition = new Vector3(0, -2000, 0);
        }
        //残印研究按钮
        private void onTreasureResearchClick()
        {
            if (WinState == WindowsState.Busy)
            {
                return;
            }
            // Without a selected treasure the button does nothing, not even play the click sound.
            if (TreaItem == null)
            {
                return;
            }

            AudioManager.PlayClickEffect();
            // The selected treasure and its TreasuresData index are passed on before the treasure
            // window is shown.
            wTreasure.SetTrea(TreaItem, ItemNum);
            WindowsController.ShowWin("wTreasure");
            // The bag slides down to y -2500 over 0.2 s; only once that tween completes does the
            // treasure view slide up to y 0 over 0.2 s.
            transBag.transform.DOLocalMoveY(-2500, 0.2f).OnComplete(() => { wTreasureView.WTrea.transform.DOLocalMoveY(0, 0.2f); }); //残印界面打开先播放消失动画。
        }

        //残印删除按钮
        private void onTreasureDelClick()
        {
            AudioManager.PlayClickEffect();
            if (TreaItem == null)
            {
                return;
            }
            // Removes the treasure by its index ItemNum, then calls wItems.Resh and rewrites the
            // text from TreaItem.
            Treasures.MinusAndSave(ItemNum);
            wItems.Resh();
            SetItemDes();
        }
        //残印分享按钮
        private void onTreasureShareClick()
        {
            AudioManager.PlayClickEffect();
        }

        //文章分享按钮
        private void onArticleShareClick()
        {
            AudioManager.PlayClickEffect();
        }

        //文章删除按钮
        private void onArticleDelClick()
        {
            AudioManager.PlayClickEffect();
            if (ArticleItem == null)
            {
                return;
            }
            // The entry's whole Count is passed, so the amount shown is removed in one go.
            // Reloading the data and calling SetArticleGroup returns the tab to page 0. Turning
            // the slots off there clears ArticleItem, so the text is emptied.
            Items.MinusAndSave(ArticleItem.ID, ArticleItem.Count);
            GetItemData();
            SetArticleGroup();
            ArticleItemDes();
        }

        //设置残印描叙
        void SetItemDes()
        {
            if (TreaItem != null)
            {
                // Config text stores line breaks as a backslash followed by n (the verbatim
                // @"\n"); Replace turns them into real newlines.
                lblDes.text = GameData.Data.Treasure[TreaItem.ID].Des.Replace(@"\n", "\n");
            }
            else
            {
                lblDes.text = string.Empty;
            }
        }

        //设置文章描叙
        void ArticleItemDes()
        {
            if (ArticleItem != null)
            {
                ArticleDes.text = GameData.Data.Item[ArticleItem.ID].Des.Replace(@"\n", "\n");
            }
            else
            {
                ArticleDes.text = string.Empty;
            }
        }

        //设置描叙
        void SetClick()
        {
            // Refreshes only the description of the tab selected by type; any other value of type
            // does nothing.
            switch (type)
            {
                case 1:
                    ArticleItemDes();
                    break;
                case 2:
                    SetItemDes();
                    break;
            }
        }
    }
}
