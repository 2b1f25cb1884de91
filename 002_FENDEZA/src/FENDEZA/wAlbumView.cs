/*
 * Shows the player's owned cards as a paged photo album with separate one-, two- and three-star
 * tabs. Init looks up the buttons, the tab toggles, three grids of photo frames and the row of
 * page dots, and then wires every control to a handler. GetCardData fills the per-rank card lists
 * from the profile; the lists stay empty until it runs. Picking a tab sets the static rank and
 * sizes the page dots with SetPoint, which switches the first dot on; that dot's handler,
 * SelectPoint, redraws the page through SetAlbum and SetAlbumGrid. Tapping a frame selects its
 * card for save, share or delete, and a repeat report from the selected frame either enlarges it
 * or, on the three-star tab, loads its scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace FENDEZA
{
    /// <summary>
    /// Every input handler below returns at once while WinState is Busy. The show coroutine sets
    /// Busy while the full image loads, and the hide coroutine sets it while the fade plays, so
    /// taps cannot change the page or the selection during that time.
    /// </summary>
    public class wAlbumView : View
    {
        
        private Button Btn_Exit
            , Btn_Save
            , Btn_Share
            , Btn_Del
            , Button_Left
            , Button_Right;
        /// <summary>
        /// Public tab toggles; Init overwrites whatever was assigned with the toggles it finds
        /// under Inner_Bg.
        /// </summary>
        public Toggle Toggle_OneStar, Toggle_TwoStar, Toggle_ThreeStar;
        private ToggleGroup Toggle_Group;
        /// <summary>
        /// Each tab handler activates its own album root and deactivates the other two.
        /// </summary>
        private GameObject OneStarAlbum, TwoStarAlbum, ThreeStarAlbum;
        private GameObject Grid_OneStar, Grid_TwoStar, Grid_ThreeStar;
        private GameObject Grid_Point;
        /// <summary>
        /// Full-size view: a RawImage with a Button, shown and hidden by the big-picture
        /// coroutines.
        /// </summary>
        private GameObject BigPicture;

        /// <summary>
        /// Photo frames of each grid in sibling order, collected once in Init. A frame's position
        /// in its list equals the sibling index the selection handlers read, and the list length is
        /// the number of cards per page.
        /// </summary>
        private List<GameObject> OneStar_Items = new List<GameObject>();
        private List<GameObject> TwoStar_Items = new List<GameObject>();
        private List<GameObject> ThreeStar_Items = new List<GameObject>();

        /// <summary>
        /// Owned cards grouped by rank and rebuilt by GetCardData; a card ID held twice in the
        /// profile appears twice here.
        /// </summary>
        private List<XCard> OneStarList = new List<XCard>();
        private List<XCard> TwoStarList = new List<XCard>();
        private List<XCard> ThreeStarList = new List<XCard>();

        //显示游戏最大页数
        private int maxPageCount = 8;
        //当前点击的图片
        private XCard nowPhoto;
        //当前点击的图片Toggle
        private Toggle nowPhotoItem;
        //相册为选中状态
        public bool isFirst = true;
        //页标点
        private List<Toggle> points = new List<Toggle>();
        //当前卡牌索引
        private int nowCardIndex;
        //当前页码索引
        private int nowPageIndex;
        //同种收集类型的卡牌个数
        private int pageCount;
        //当前正在显示的相片list
        private List<GameObject> now_go_cards = new List<GameObject>();
        //当前显示的星级的卡牌list
        private List<XCard> nowCards = new List<XCard>();

        /// <summary>
        /// Child paths are fixed: a missing child makes Find return null, and the GetComponent call
        /// on it then throws.
        /// </summary>
        public override void Init(GameObject view)
        {
            base.Init(view);
            
            Btn_Exit = _view.transform.Find("Bg/Btn_Exit").GetComponent<Button>();
            Btn_Save = _view.transform.Find("Btn_Save").GetComponent<Button>();
            Btn_Share = _view.transform.Find("Btn_Share").GetComponent<Button>();
            Btn_Del = _view.transform.Find("Btn_Del").GetComponent<Button>();
            Button_Left = _view.transform.Find("Inner_Bg/Button_Left").GetComponent<Button>();
            Button_Right = _view.transform.Find("Inner_Bg/Button_Right").GetComponent<Button>();

            Toggle_Group = _view.transform.Find("Toggle_Group").GetComponent<ToggleGroup>();
            Toggle_OneStar = _view.transform.Find("Inner_Bg/Toggle_OneStar").GetComponent<Toggle>();
            Toggle_TwoStar = _view.transform.Find("Inner_Bg/Toggle_TwoStar").GetComponent<Toggle>();
            Toggle_ThreeStar = _view.transform.Find("Inner_Bg/Toggle_ThreeStar").GetComponent<Toggle>();

            OneStarAlbum = _view.transform.Find("OneStarAlbum").gameObject;
            TwoStarAlbum = _view.transform.Find("TwoStarAlbum").gameObject;
            ThreeStarAlbum = _view.transform.Find("ThreeStarAlbum").gameObject;

            Grid_OneStar = _view.transform.Find("OneStarAlbum/Grid_OneStar").gameObject;
            Grid_TwoStar = _view.transform.Find("TwoStarAlbum/Grid_TwoStar").gameObject;
            Grid_ThreeStar = _view.transform.Find("ThreeStarAlbum/Grid_ThreeStar").gameObject;

            Grid_Point = _view.transform.Find("Inner_Bg/Grid_Point").gameObject;
            BigPicture = _view.transform.Find("BigPicture").gameObject;
            // Each call adds listeners again, so a second Init on the same view would double every
            // handler.
            InitAlbum();
        }
        /// <summary>
        /// Static, so the value is shared by every album view and outlives a single opening. Values
        /// 1 to 3 pick a grid; any other value matches no case in the switches below, which then
        /// keep the lists assigned before.
        /// </summary>
        public static int rank = 1;
       //相册初始化
        private void InitAlbum()
        {
            SetBtnEvent();
            InitOneStar();
            InitTwoStar();
            InitThreeStar();
            InitPoint();
        }
        /// <summary>
        /// 控件事件添加
        /// </summary>
        private void SetBtnEvent()
        {
            Btn_Exit.onClick.AddListener(onExitClick);
            Btn_Save.onClick.AddListener(onSaveClick);
            Btn_Share.onClick.AddListener(onShareClick);
            Btn_Del.onClick.AddListener(onDelClick);
            Button_Left.onClick.AddListener(onLeftClick);
            Button_Right.onClick.AddListener(onRightClick);
            // The lambdas drop the bool and pass the toggle, so each handler rereads isOn itself.
            // A toggle fires on both switch-on and switch-off, and the handlers ignore the off
            // calls.
            Toggle_OneStar.onValueChanged.AddListener((a) => { ToggleOneStarChange(Toggle_OneStar); });
            Toggle_TwoStar.onValueChanged.AddListener((a) => { ToggleTwoStarChange(Toggle_TwoStar); });
            Toggle_ThreeStar.onValueChanged.AddListener((a) => { ToggleThreeStarChange(Toggle_ThreeStar); });
            // BigPicture must carry a Button, so a tap anywhere on the enlarged image hides it.
            BigPicture.GetComponent<Button>().onClick.AddListener(onShowImageClick);
        }

        /// <summary>
        /// 读取已拥有卡牌并按星级分类
        /// </summary>
        public void GetCardData()
        {
            // The lists are cleared first so that repeated calls, such as the one after a delete,
            // rebuild the lists instead of appending to them.
            OneStarList.Clear();
            TwoStarList.Clear();
            ThreeStarList.Clear();
            List<int> Cards = GameProfile.Profile.Cards;
            foreach (int card in Cards)
            {
                // Each profile entry is a card ID looked up in GameData.Data.Card. Ranks other
                // than 1, 2 or 3 are dropped, and profile order is kept within each rank.
                XCard xCard = GameData.Data.Card[card];
                switch (xCard.Rank)
                {
                    case 1:
                        OneStarList.Add(xCard);
                        break;
                    case 2:
                        TwoStarList.Add(xCard);
                        break;
                    case 3:
                        ThreeStarList.Add(xCard);
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// 设置相册卡牌，页码初始化
        /// </summary>
        private void SetAlbum()
        {
            // Clears the selected frame in the current rank's grid so that no frame stays
            // highlighted after a page change.
            switch (rank)
            {
                case 1:
                    Grid_OneStar.GetComponent<ToggleGroup>().SetAllTogglesOff();
                    break;
                case 2:
                    Grid_TwoStar.GetComponent<ToggleGroup>().SetAllTogglesOff();
                    break;
                case 3:
                    Grid_ThreeStar.GetComponent<ToggleGroup>().SetAllTogglesOff();
                    break;
            }
            SetAlbumGrid();
        }
        /// <summary>
        /// 设置相册展示卡牌
        /// </summary>
        private void SetAlbumGrid()
        {
            // The first card shown is the page index times the frames per page; for example, page
            // 2 with 6 frames starts at card 12. The count comes from now_go_cards before the
            // switch below reassigns it, and on the SetPoint to SelectPoint path that list already
            // holds this rank's frames.
            nowCardIndex = nowPageIndex * now_go_cards.Count;
            switch (rank)
            {
                case 1:
                    now_go_cards = OneStar_Items;
                    nowCards = OneStarList;
                    break;
                case 2:
                    now_go_cards = TwoStar_Items;
                    nowCards = TwoStarList;
                    break;
                case 3:
                    now_go_cards = ThreeStar_Items;
                    nowCards = ThreeStarList;
                    break;
            }

            //重置卡牌
            for (int i = 0; i < now_go_cards.Count; i++)
            {
                // Every frame is blanked first so that frames past the last card stay empty.
                ResetCard(now_go_cards[i]);
            }

            //设置卡牌
            for (int i = 0; i < now_go_cards.Count; i++)
            {
                // Stops at the first frame with no card. With 14 cards, 6 frames and page 2, cards
                // 12 and 13 fill frames 0 and 1; then 14 > 13 returns, leaving frames 2 to 5
                // blank.
                if (nowCardIndex + i > nowCards.Count - 1)
                {
                    return;
                }

                XCard xCard = nowCards[nowCardIndex + i];
                SetCard(xCard, now_go_cards[i]);
            }
        }
        /// <summary>
        /// 设置卡牌
        /// </summary>
        /// <param name="card">卡牌</param>
        /// <param name="go_card">相框</param>
        private void SetCard(XCard card, GameObject go_card)
        {
            Image card_image = go_card.transform.Find("Image").GetComponent<Image>();
            // ThumbnailID is turned into text by concatenation and loaded from the Thumbnail
            // source through TImage.
            TImage.SetSprite(card_image, card.ThumbnailID + "", "Thumbnail", 1, true);
        }
        /// <summary>
        /// 重置卡牌，包括图片置黑
        /// </summary>
        /// <param name="card">相框</param>
        private void ResetCard(GameObject card)
        {
            Image card_image = card.transform.Find("Image").GetComponent<Image>();
            TImage.ResetSprite(card_image);
        }
        /// <summary>
        /// 大图显示
        /// </summary>
        /// <param name="card"></param>
        /// <returns></returns>
        IEnumerator ShowBigPictureAsync(XCard card)
        {
            // The yield waits for the load coroutine, run on the GameController singleton, to
            // finish before the view appears.
            WinState = WindowsState.Busy;
            float time = 0.2f;
            yield return QMonoSingleton<GameController>.I.StartCoroutine(TImage.LoadStreamingTexture(BigPicture.GetComponent<RawImage>(), card.Name + "", 1, 1, 0f));
            // Starts from zero scale so the DOTween tweens grow it to full size and full alpha
            // over 0.2 s.
            BigPicture.transform.localScale = Vector3.zero;
            BigPicture.SetActive(true);
            BigPicture.transform.DOScale(Vector3.one, time);
            BigPicture.GetComponent<RawImage>().DOColor(new Color(1, 1, 1, 1), time);
            // Show is restored as soon as the tweens start, not when they end, so input is
            // accepted during the 0.2 s grow.
            WinState = WindowsState.Show;
        }
        /// <summary>
        /// 大图隐藏
        /// </summary>
        /// <returns></returns>
        public IEnumerator HideBigPictureAni()
        {
            // Busy lasts the whole fade. The tweens shrink and fade the image over 0.2 s and the
            // wait holds until they finish; only then are the texture released and the object
            // hidden, so the image stays visible while it shrinks.
            WinState = WindowsState.Busy;
            float time = 0.2f;
            BigPicture.transform.DOScale(Vector3.zero, time);
            BigPicture.GetComponent<RawImage>().DOColor(new Color(1, 1, 1, 0), time);
            yield return new WaitForSeconds(time);
            TImage.ResetRawImage(BigPicture.GetComponent<RawImage>());
            BigPicture.SetActive(false);
            WinState = WindowsState.Show;
        }
        /// <summary>
        /// 隐藏大图
        /// </summary>
        public void HideBigPicture()
        {
            // Instant variant with no tweens and no WinState change; ResetAlbum uses it.
            TImage.ResetRawImage(BigPicture.GetComponent<RawImage>());
            BigPicture.SetActive(false);
        }
 
        /// <summary>
        /// 初始化相册小点
        /// </summary>
        private void InitPoint ()
        {
            // Dots are collected in sibling order, so points[i] is the dot whose sibling index is
            // i. SelectPoint and both page buttons rely on this.
            points.Clear();
            foreach (Transform child in Grid_Point.transform)
            {
                child.GetComponent<Toggle>().onValueChanged.AddListener((a) => { SelectPoint(child.GetComponent<Toggle>()); });
                points.Add(child.GetComponent<Toggle>());
            }
        }
        /// <summary>
        /// 设置相册小点个数
        /// </summary>
        private void SetPoint()
        {
            // Points now_go_cards and nowCards at the current rank's lists. SetAlbumGrid reads
            // now_go_cards.Count before its own switch, so this assignment has to happen first.
            switch (rank)
            {
                case 1:
                    now_go_cards = OneStar_Items;
                    nowCards = OneStarList;
                    break;
                case 2:
                    now_go_cards = TwoStar_Items;
                    nowCards = TwoStarList;
                    break;
                case 3:
                    now_go_cards = ThreeStar_Items;
                    nowCards = ThreeStarList;
                    break;
            }
            // Turning every dot off makes the later isOn = true a real change, so its listener
            // fires and SelectPoint redraws page 0 even when page 0 was already selected.
            Grid_Point.GetComponent<ToggleGroup>().SetAllTogglesOff();

            int cardCountInOnePage = now_go_cards.Count;
            int collectionCount = nowCards.Count;

            // Pages round up: 14 cards with 6 frames gives 14 / 6 = 2, plus 1 for the remainder,
            // so 3 pages. A grid with no frames makes this divide by zero and throw.
            pageCount = collectionCount / cardCountInOnePage + (collectionCount % cardCountInOnePage > 0 ? 1 : 0);

            // No cards still gets one empty page. More than maxPageCount pages are cut to 8, so
            // cards after the eighth page cannot be reached.
            if (pageCount <= 0)
            {
                pageCount = 1;
            }
            else if (pageCount > maxPageCount)
            {
                pageCount = maxPageCount;
            }

            // Shows the first pageCount dots and hides the rest; the dots are the fixed children
            // found in InitPoint.
            for (int i = 0; i < points.Count; i++)
            {
                if (i + 1 <= pageCount)
                {
                    points[i].gameObject.SetActive(true);
                }
                else
                {
                    points[i].gameObject.SetActive(false);
                }
            }

            // Offsets the dot row by half the span between the first and last visible dot centres.
            // For example, 3 pages with 40-wide cells put x at -40.
            Grid_Point.gameObject.transform.localPosition = new Vector3(-1 * (pageCount - 1) * Grid_Point.GetComponent<GridLayoutGroup>().cellSize.x / 2, Grid_Point.gameObject.transform.localPosition.y, Grid_Point.gameObject.transform.localPosition.z);
            //0页
            nowPageIndex = 0;
            //设置当前页小点被选中
            points[nowPageIndex].isOn = true;

        }
        /// <summary>
        /// 初始化一星图片
        /// </summary>
        private void InitOneStar()
        {
            // Each frame's listener captures its own child, so the handler learns which frame was
            // tapped from that toggle's sibling index.
            foreach (Transform child in Grid_OneStar.transform)
            {
                child.GetComponent<Toggle>().onValueChanged.AddListener((a) => { SelectedOneStarPhoto(child.GetComponent<Toggle>()); });
                OneStar_Items.Add(child.gameObject);
            }
            // Starts with no frame selected; the off events this raises are ignored by the
            // handler.
            Grid_OneStar.GetComponent<ToggleGroup>().SetAllTogglesOff();
        }

        /// <summary>
        /// 初始化二星图片
        /// </summary>
        private void InitTwoStar()
        {
            // Same wiring as the one-star grid, routed to SelectedTwoStarPhoto.
            foreach (Transform child in Grid_TwoStar.transform)
            {
                child.GetComponent<Toggle>().onValueChanged.AddListener((a) => { SelectedTwoStarPhoto(child.GetComponent<Toggle>()); });
                TwoStar_Items.Add(child.gameObject);
            }
            Grid_TwoStar.GetComponent<ToggleGroup>().SetAllTogglesOff();
        }
        /// <summary>
        /// 初始化三星图片
        /// </summary>
        private void InitThreeStar()
        {
            // Same wiring again, routed to SelectedThreeStarPhoto, whose repeat tap loads a scene.
            foreach (Transform child in Grid_ThreeStar.transform)
            {
                child.GetComponent<Toggle>().onValueChanged.AddListener((a) => { SelectedThreeStarPhoto(child.GetComponent<Toggle>()); });
                ThreeStar_Items.Add(child.gameObject);
            }
            Grid_ThreeStar.GetComponent<ToggleGroup>().SetAllTogglesOff();
        }
        /// <summary>
        /// 重置相册
        /// </summary>
        public void ResetAlbum ()
        {
            // Turns off the toggles in Toggle_Group and hides the big picture at once, without a
            // fade or a WinState change.
            Toggle_Group.SetAllTogglesOff();
            HideBigPicture();
        }

        #region 调用方法
        /// <summary>
        /// 点击退出相册按钮
        /// </summary>
        private void onExitClick()
        {
            if (WinState == WindowsState.Busy)
            {
                return;
            }
            AudioManager.PlayClickEffect();
            WindowsController.HideWin("wAlbum");
        }
        /// <summary>
        /// 点击保存图片
        /// </summary>
        private void onSaveClick ()
        {
            if (WinState == WindowsState.Busy)
            {
                return;
            }
            AudioManager.PlayClickEffect();
            // The click sound plays even when nothing is selected, because this null check comes
            // after it.
            if (nowPhoto == null)
            {
                return;
            }
            // Saving runs as a coroutine on the GameController singleton and is keyed by the
            // card's Name as text.
            QMonoSingleton<GameController>.I.StartCoroutine(Photo.SavePhoto(nowPhoto.Name + ""));
        }
        /// <summary>
        /// 调用分享
        /// </summary>
        private void onShareClick ()
        {
            if (WinState == WindowsState.Busy)
            {
                return;
            }
            AudioManager.PlayClickEffect();
            if (nowPhoto == null)
            {
                return;
            }
            Share.SetMiniProgram(nowPhoto.Name + "");
        }
        /// <summary>
        /// 删除卡牌
        /// </summary>
        private void onDelClick ()
        {
            if (WinState == WindowsState.Busy)
            {
                return;
            }
            AudioManager.PlayClickEffect();
            if (nowPhoto == null)
            {
                return;
            }
            // Removes the profile entry at the first position holding this card's ID. IndexOf
            // gives -1 if the ID is no longer in the list, and that value is passed on unchanged.
            Card.MinusAndSave(GameProfile.Profile.Cards.IndexOf(nowPhoto.ID));
            // The lists are rebuilt and the pages recounted. SetPoint's dot reset then jumps back
            // to page 0, and through SelectPoint it also clears nowPhoto.
            GetCardData();
            SetPoint();
        }
        /// <summary>
        /// 右翻页
        /// </summary>
        private void onRightClick ()
        {
            if (WinState == WindowsState.Busy)
            {
                return;
            }
            // Refuses at the last page: with 3 pages and page index 2, 3 <= 3 holds. The refusal
            // plays the click itself, because a successful turn gets its sound from SelectPoint
            // when the dot turns on.
            if (pageCount <= nowPageIndex + 1)
            {
                AudioManager.PlayClickEffect();
                return;
            }
            nowPageIndex++;
            // Turning the dot on fires SelectPoint, which recomputes nowPageIndex from the dot's
            // sibling index and redraws the page.
            points[nowPageIndex].isOn = true;
        }
        /// <summary>
        /// 左翻页
        /// </summary>
        private void onLeftClick ()
        {
            if (WinState == WindowsState.Busy)
            {
                return;
            }
            // Mirror of onRightClick, refusing at page 0.
            if (nowPageIndex <= 0)
            {
                AudioManager.PlayClickEffect();
                return;
            }
            nowPageIndex--;
            points[nowPageIndex].isOn = true;
        }
        /// <summary>
        /// 选择页面小圆点
        /// </summary>
        /// <param name="toggle">Toggle</param>
        private void SelectPoint(Toggle toggle)
        {
            if (WinState == WindowsState.Busy)
            {
                return;
            }
            
            // Dots fire for both on and off; only the dot being switched on acts.
            if (!toggle.isOn)
            {
                return;
            }

            // isFirst silences the first page selection, such as the automatic one from SetPoint.
            // Nothing in this class sets it back to true.
            if (!isFirst)
            {
                AudioManager.PlayClickEffect();
            }
            else
            {
                isFirst = false;
            }

            
            // The page index is the dot's position among its siblings, which matches points[].
            nowPageIndex = toggle.gameObject.transform.GetSiblingIndex();
            // Clearing the selection means Save, Share and Delete do nothing until a frame on the
            // new page is tapped.
            nowPhoto = null;
            nowPhotoItem = null;
            SetAlbum();
        }
        /// <summary>
        /// 选择一星Toggle
        /// </summary>
        /// <param name="toggle"></param>
        private void ToggleOneStarChange(Toggle toggle)
        {
            if (WinState == WindowsState.Busy)
            {
                return;
            }
            if (!toggle.isOn)
            {
                return;
            }
            // rank is set before SetPoint because SetPoint reads it to choose the frame and card
            // lists. Passing isOn to SetActive activates only this tab's album.
            rank = 1;
            OneStarAlbum.SetActive(toggle.isOn);
            TwoStarAlbum.SetActive(!toggle.isOn);
            ThreeStarAlbum.SetActive(!toggle.isOn);
            SetPoint();
        }
        /// <summary>
        /// 选择2星Toggle
        /// </summary>
        /// <param name="toggle"></param>
        private void ToggleTwoStarChange(Toggle toggle)
        {
            if (WinState == WindowsState.Busy)
            {
                return;
            }
            if (!toggle.isOn)
            {
                return;
            }
            // Same steps as the one-star tab, with rank 2.
            rank = 2;
            OneStarAlbum.SetActive(!toggle.isOn);
            TwoStarAlbum.SetActive(toggle.isOn);
            ThreeStarAlbum.SetActive(!toggle.isOn);
            SetPoint();
        }
        /// <summary>
        /// 选择三星Toggle
        /// </summary>
        /// <param name="toggle"></param>
        private void ToggleThreeStarChange(Toggle toggle)
        {
            if (WinState == WindowsState.Busy)
            {
                return;
            }
            if (!toggle.isOn)
            {
                return;
            }
            // Same steps again, with rank 3.
            rank = 3;
            OneStarAlbum.SetActive(!toggle.isOn);
            TwoStarAlbum.SetActive(!toggle.isOn);
            ThreeStarAlbum.SetActive(toggle.isOn);
            SetPoint();
        }
        /// <summary>
        /// 一星图片选择
        /// </summary>
        /// <param name="toggle">点击的toggle</param>
        private void SelectedOneStarPhoto(Toggle toggle)
        {
            if (WinState == WindowsState.Busy)
            {
                return;
            }
            // The sibling index is the frame's slot on the page, and adding nowCardIndex gives the
            // card. For example, slot 3 on page 1 with 6 frames is card 9.
            int index = toggle.gameObject.transform.GetSiblingIndex();
            if (!toggle.isOn)
            {
                return;
            }
            
            // Tapping a blank frame past the last card does nothing and keeps any earlier
            // selection.
            if (nowCardIndex + index > nowCards.Count - 1)
            {
                return;
            }
            // A repeat report from the stored frame opens the stored card full size; any other
            // frame becomes the new selection without opening anything.
            if (nowPhotoItem == toggle)
            {
                QMonoSingleton<GameController>.I.StartCoroutine(ShowBigPictureAsync(nowPhoto));
            }
            else
            {
                nowPhotoItem = toggle;
                nowPhoto = nowCards[nowCardIndex + index];
            }
        }

        /// <summary>
        /// 二星图片选择
        /// </summary>
        /// <param name="toggle">点击的toggle</param>
        private void SelectedTwoStarPhoto(Toggle toggle)
        {
            if (WinState == WindowsState.Busy)
            {
                return;
            }
            int index = toggle.gameObject.transform.GetSiblingIndex();
            if (!toggle.isOn)
            {
                return;
            }
            if (nowCardIndex + index > nowCards.Count - 1)
            {
                return;
            }
            // Same selection rule as the one-star grid, over the two-star lists.
            if (nowPhotoItem == toggle)
            {
                QMonoSingleton<GameController>.I.StartCoroutine(ShowBigPictureAsync(nowPhoto));
            }
            else
            {
                nowPhotoItem = toggle;
                nowPhoto = nowCards[nowCardIndex + index];
            }
        }
        /// <summary>
        /// 三星图片选择
        /// </summary>
        /// <param name="toggle">点击的toggle</param>
        private void SelectedThreeStarPhoto(Toggle toggle)
        {
            if (WinState == WindowsState.Busy)
            {
                return;
            }
            int index = toggle.gameObject.transform.GetSiblingIndex();
            if (!toggle.isOn)
            {
                return;
            }
            if (nowCardIndex + index > nowCards.Count - 1)
            {
                return;
            }
            if (nowPhotoItem == toggle)
            {
                // On the three-star tab, a repeat report loads the scene named by the card's
                // Scenename instead of enlarging it.
                ScenesManager.LoadingScene(nowPhoto.Scenename, true);
            }
            else
            {
                nowPhotoItem = toggle;
                nowPhoto = nowCards[nowCardIndex + index];
            }
        }
        /// <summary>
        /// 点击大图事件
        /// </summary>
        private void onShowImageClick ()
        {
            if (WinState == WindowsState.Busy)
            {
                return;
            }
            // The Busy check keeps a second tap from starting a second hide while the first fade
            // runs.
            QMonoSingleton<GameController>.I.StartCoroutine(HideBigPictureAni());
        }
        #endregion
    }
}
