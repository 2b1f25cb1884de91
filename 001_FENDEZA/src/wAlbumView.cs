/*
 * Drives the album window: owned cards from the player profile are split into one-, two- and
 * three-star lists, and each list is shown a page at a time in a fixed grid of thumbnail slots,
 * with page dots below. Turning on a star toggle sets the static rank and calls SetPoint. SetPoint
 * picks that rank's slots and cards, counts the pages and turns on the first dot. That dot's
 * listener, SelectPoint, sets the page and redraws the grid through SetAlbum and SetAlbumGrid.
 * Selecting a slot records the current photo, which Save, Share and Delete act on; a later
 * selection of the same slot opens the full picture or, for three stars, loads the card's scene.
 * While WinState is Busy during picture animations, every handler returns at once.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace FENDEZA
{
    public class wAlbumView : View
    {
        private Button Btn_Exit;
        private Button Btn_Save;
        private Button Btn_Share;
        private Button Btn_Del;
        private Button Button_Left;
        private Button Button_Right;
        public Toggle Toggle_OneStar;
        public Toggle Toggle_TwoStar;
        public Toggle Toggle_ThreeStar;
        private ToggleGroup Toggle_Group;
        private GameObject OneStarAlbum;
        private GameObject TwoStarAlbum;
        private GameObject ThreeStarAlbum;

        private GameObject Grid_OneStar;
        private GameObject Grid_TwoStar;
        private GameObject Grid_ThreeStar;
        private GameObject Grid_Point;
        private GameObject BigPicture;


        /// <summary>
        /// Slot objects of each grid, in child order, so a slot's position in its list equals its
        /// sibling index, which the selection handlers use to find its card.
        /// </summary>
        private List<GameObject> OneStar_Items = new List<GameObject>();
        private List<GameObject> TwoStar_Items = new List<GameObject>();
        private List<GameObject> ThreeStar_Items = new List<GameObject>();

        /// <summary>
        /// Owned cards of each rank, filled by GetCardData in profile order.
        /// </summary>
        private List<XCard> OneStarList = new List<XCard>();
        private List<XCard> TwoStarList = new List<XCard>();
        private List<XCard> ThreeStarList = new List<XCard>();

        /// <summary>
        /// The card in the selected slot and that slot's toggle. Both are cleared whenever a page
        /// is shown, so Save, Share and Delete do nothing until a slot is picked again.
        /// </summary>
        private XCard nowPhoto = null;
        private Toggle nowPhotoItem = null;

        /// <summary>
        /// Index in nowCards of the card shown in the first slot of the current page.
        /// </summary>
        private int nowCardIndex = 0;
        private int nowPageIndex = 0;
        private int pageCount;
        /// <summary>
        /// Upper bound on pages: cards beyond maxPageCount pages of slots cannot be reached by the
        /// arrows or the dots.
        /// </summary>
        private int maxPageCount = 8;
        /// <summary>
        /// Static, so the last chosen star rank stays set across instances of this view; it decides
        /// which grid and list every paging step uses.
        /// </summary>
        public static int rank = 1;

        /// <summary>
        /// Lets the first page selection pass without a click sound; SelectPoint clears it.
        /// </summary>
        public bool isFirst = true;

        /// <summary>
        /// Page dot toggles in Grid_Point child order, so dot i stands for page i.
        /// </summary>
        private List<Toggle> points = new List<Toggle>();
        /// <summary>
        /// Slots and cards of the current rank. SetPoint and SetAlbumGrid assign these from the
        /// per-rank lists, and they refer to those same lists rather than copies.
        /// </summary>
        private List<GameObject> now_go_cards = new List<GameObject>();
        private List<XCard> nowCards = new List<XCard>();

        /// <summary>
        /// Looks up every widget by path under the view root, then wires listeners and collects
        /// slots. A path that does not match the hierarchy makes Find return null, and the
        /// following GetComponent call throws.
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


            InitAlbum();
        }

        /// <summary>
        /// Wires button and toggle events and gathers the slots and page dots. Nothing is drawn
        /// here: the grid fills only when a star toggle turns on and SetPoint runs.
        /// </summary>
        private void InitAlbum()
        {
            SetBtnEvent();
            InitOneStar();
            InitTwoStar();
            InitThreeStar();
            InitPoint();
        }

        private void SetBtnEvent()
        {
            Btn_Exit.onClick.AddListener(onExitClick);
            Btn_Save.onClick.AddListener(onSaveClick);
            Btn_Share.onClick.AddListener(onShareClick);
            Btn_Del.onClick.AddListener(onDelClick);

            Button_Left.onClick.AddListener(onLeftClick);
            Button_Right.onClick.AddListener(onRightClick);

            // The bool argument is ignored; each handler re-reads isOn from the toggle itself.
            Toggle_OneStar.onValueChanged.AddListener((e)=> { ToggleOneStarChange(Toggle_OneStar); });
            Toggle_TwoStar.onValueChanged.AddListener((e) => { ToggleTwoStarChange(Toggle_TwoStar); });
            Toggle_ThreeStar.onValueChanged.AddListener((e) => { ToggleThreeStarChange(Toggle_ThreeStar); });

            BigPicture.GetComponent<Button>().onClick.AddListener(onShowImageClick);
        }

        /// <summary>
        /// Rebuilds the three rank lists by looking up each profile id in GameData.Data.Card. Ranks
        /// other than 1 to 3 are dropped, and a repeated id appears as a repeated card.
        /// </summary>
        public void GetCardData()
        {
            OneStarList.Clear();
            TwoStarList.Clear();
            ThreeStarList.Clear();
           
            List<int> cards = GameProfile.Profile.Cards;
            foreach(int i in cards)
            {
                XCard card = GameData.Data.Card[i];
                switch (card.Rank)
                {
                    case 1:
                        OneStarList.Add(card);
                        break;
                    case 2:
                        TwoStarList.Add(card);
                        break;
                    case 3:
                        ThreeStarList.Add(card);
                        break;
                }
            }
        }

        /// <summary>
        /// Clears the highlight in the current rank's grid before redrawing. The off events this
        /// raises are ignored, because the Selected handlers return when isOn is false.
        /// </summary>
        private void SetAlbum()
        {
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

        private void SetAlbumGrid()
        {
            // First card of the page is the page index times the slots per page, e.g. page 2 with
            // 6 slots starts at card 12. The slot count is read from now_go_cards before the
            // switch below reassigns it.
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

            // Every slot is blanked first, so slots past the last card on a partial page stay
            // empty.
            for (int i = 0; i < now_go_cards.Count; i++)
            {
                ResetCard(now_go_cards[i]);
            }

            for (int i = 0; i < now_go_cards.Count; i++)
            {
                // Stops at the first slot without a card, e.g. 13 cards, 6 slots, page 2 fills
                // only slot 0.
                if ((nowCardIndex + i) > nowCards.Count - 1)
                    return;
                XCard cardData = nowCards[nowCardIndex + i];
                SetCard(cardData, now_go_cards[i]);
            }
        }

        private void SetCard(XCard card, GameObject go_card)
        {
            Image image = go_card.transform.Find("Image").GetComponent<Image>();
            // Loads the thumbnail sprite named by the card's ThumbnailID into the slot's child
            // Image.
            TImage.SetSprite(image, card.ThumbnailID.ToString(), "Thumbnail", 1f, true);
        }

        private void ResetCard(GameObject card)
        {
            Image image = card.transform.Find("Image").GetComponent<Image>();
            TImage.ResetSprite(image);
        }

        /// <summary>
        /// Sets Busy so input is ignored, then waits for the full image named by card.Name to load
        /// into BigPicture. After that it grows the picture from zero scale and fades it to full
        /// opacity over 0.2 seconds. WinState returns to Show as soon as the tweens start, not when
        /// they finish.
        /// </summary>
        IEnumerator ShowBigPictureAsync(XCard card)
        {
            WinState = WindowsState.Busy;
            float time = 0.2f;
            yield return QMonoSingleton<GameController>.I.StartCoroutine(TImage.LoadStreamingTexture(BigPicture.GetComponent<RawImage>(), card.Name.ToString(), 1, 1, 0f));

            BigPicture.transform.localScale = Vector3.zero;
            BigPicture.SetActive(true);
            BigPicture.transform.DOScale(Vector3.one, time);
            BigPicture.GetComponent<RawImage>().DOColor(new Color(1, 1, 1, 1), time);

            WinState = WindowsState.Show;
        }


        /// <summary>
        /// Reverse of the show animation: shrinks and fades out over 0.2 seconds and waits that
        /// long so the tween completes. It then releases the texture and hides the object, staying
        /// Busy throughout.
        /// </summary>
        public IEnumerator HideBigPictureAni()
        {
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
        /// Same end state as HideBigPictureAni but immediate, with no tween and no change to
        /// WinState.
        /// </summary>
        public void HideBigPicture()
        {
            TImage.ResetRawImage(BigPicture.GetComponent<RawImage>());
            BigPicture.SetActive(false);
        }

        /// <summary>
        /// Each child of Grid_Point becomes a page dot. The lambda captures that iteration's child,
        /// so each dot passes itself to SelectPoint.
        /// </summary>
        private void InitPoint()
        {
            points.Clear();
            foreach (Transform child in Grid_Point.transform)
            {
                child.GetComponent<Toggle>().onValueChanged.AddListener((e)=> { SelectPoint(child.GetComponent<Toggle>()); ; });
                points.Add(child.GetComponent<Toggle>());
            }
        }

        /// <summary>
        /// Rebuilds the page dots for the current rank and shows page 0. It reads the rank lists,
        /// so GetCardData must have filled them first.
        /// </summary>
        private void SetPoint()
        {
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

            Grid_Point.GetComponent<ToggleGroup>().SetAllTogglesOff();
            int cardCountInOnePage = now_go_cards.Count;
            int cardCount = nowCards.Count;
            // Ceiling division: 13 cards with 6 slots gives 2 + 1 = 3 pages, and 12 cards gives 2.
            pageCount = cardCount / cardCountInOnePage + (cardCount % cardCountInOnePage > 0 ? 1 : 0);
     
            // At least one page even with no cards, and at most maxPageCount.
            if (pageCount <= 0)
                pageCount = 1;
            else if (pageCount > maxPageCount)
                pageCount = maxPageCount;

            // Only the first pageCount dots stay active.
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
            // Moves the dot row left by half a cell for each page after the first, e.g. 3 pages
            // with cells 40 wide puts it at x = -40.
            Grid_Point.gameObject.transform.localPosition = new Vector3(-1 * (pageCount - 1) * Grid_Point.GetComponent<GridLayoutGroup>().cellSize.x / 2, Grid_Point.gameObject.transform.localPosition.y, Grid_Point.gameObject.transform.localPosition.z);
            nowPageIndex = 0;
            // All dots were switched off above, so this always raises a change event. Unless
            // WinState is Busy, SelectPoint then sets nowPageIndex from the dot, clears the
            // selection and draws the page.
            points[nowPageIndex].isOn = true;
        }

        /// <summary>
        /// Collects the one-star slots in child order and routes each slot's toggle to
        /// SelectedOneStarPhoto; the two- and three-star versions below do the same for their
        /// grids.
        /// </summary>
        private void InitOneStar()
        {
            foreach (Transform child in Grid_OneStar.transform)
            {
                child.GetComponent<Toggle>().onValueChanged.AddListener((e) => { SelectedOneStarPhoto(child.GetComponent<Toggle>()); });
                OneStar_Items.Add(child.gameObject);
            }
            Grid_OneStar.GetComponent<ToggleGroup>().SetAllTogglesOff();

        }
        private void InitTwoStar()
        {
            foreach (Transform child in Grid_TwoStar.transform)
            {
                child.GetComponent<Toggle>().onValueChanged.AddListener((e) => { SelectedTwoStarPhoto(child.GetComponent<Toggle>()); });
                TwoStar_Items.Add(child.gameObject);
            }
            Grid_TwoStar.GetComponent<ToggleGroup>().SetAllTogglesOff();
        }
        private void InitThreeStar()
        {
            foreach (Transform child in Grid_ThreeStar.transform)
            {
                child.GetComponent<Toggle>().onValueChanged.AddListener((e) => { SelectedThreeStarPhoto(child.GetComponent<Toggle>()); });
                ThreeStar_Items.Add(child.gameObject);
            }
            Grid_ThreeStar.GetComponent<ToggleGroup>().SetAllTogglesOff();
        }

        /// <summary>
        /// Turns off every toggle in Toggle_Group and drops the big picture without animation.
        /// </summary>
        public void ResetAlbum()
        {
            Toggle_Group.SetAllTogglesOff();
            HideBigPicture();
        }
        #region Click事件
        /// <summary>
        /// 退出按钮绑定事件
        /// </summary>
        private void onExitClick()
        {
            if (WinState == WindowsState.Busy)
                return;
            AudioManager.PlayClickEffect();
            WindowsController.HideWin("wAlbum");
        }

        /// <summary>
        /// Saving runs as a coroutine on the GameController singleton, keyed by the card's name. It
        /// is skipped when no slot is selected, though the click sound still plays.
        /// </summary>
        private void onSaveClick()
        {
            if (WinState == WindowsState.Busy)
                return;

            AudioManager.PlayClickEffect();

            if (nowPhoto == null)
                return;
            QMonoSingleton<GameController>.I.StartCoroutine(Photo.SavePhoto(nowPhoto.Name.ToString()));
        }

        private  void onShareClick()
        {
            if (WinState == WindowsState.Busy)
                return;
            AudioManager.PlayClickEffect();
            if (nowPhoto == null)
                return;

            Share.SetMiniProgram(nowPhoto.Name.ToString());
        }

        /// <summary>
        /// Removes the profile entry at the position of the selected card's id. It then reloads the
        /// rank lists and rebuilds paging, which returns to page 0 and clears the selection.
        /// </summary>
        private void onDelClick()
        {
            if (WinState == WindowsState.Busy)
                return;

            AudioManager.PlayClickEffect();
            if (nowPhoto == null)
                return;
            Card.MinusAndSave(GameProfile.Profile.Cards.IndexOf(nowPhoto.ID));
            GetCardData();
            SetPoint();
        }

        private void onRightClick()
        {
            if (WinState == WindowsState.Busy)
                return;
            // At the last page only the click sound plays. Otherwise, turning the next dot on
            // routes through SelectPoint, which plays the sound and redraws.
            if (pageCount <= nowPageIndex + 1)
            {
                AudioManager.PlayClickEffect();
                return;
            }

            nowPageIndex++;
            points[nowPageIndex].isOn = true;
        }

        private void onLeftClick()
        {
            if (WinState == WindowsState.Busy)
                return;
            // Mirror of onRightClick, stopping at page 0.
            if (nowPageIndex <= 0)
            {
                AudioManager.PlayClickEffect();
                return;
            }
            nowPageIndex--;
            points[nowPageIndex].isOn = true;
        }

        private void SelectPoint(Toggle toggle)
        {

            if (WinState == WindowsState.Busy)
                return;
            // Off events are ignored, so only a dot being switched on changes the page.
            if (!toggle.isOn)
                return;

            if (!isFirst)
                AudioManager.PlayClickEffect();
            else
                isFirst = false;


            // The dot's sibling index is the page number.
            nowPageIndex = toggle.gameObject.transform.GetSiblingIndex();
            nowPhoto = null;
            nowPhotoItem = null;
            SetAlbum();
        }

        /// <summary>
        /// 开关点击事件
        /// </summary>
        /// <param name="toggle"></param>
        private void ToggleOneStarChange(Toggle toggle)
        {
            if (WinState == WindowsState.Busy)
                return;

            // Off events are ignored; only a toggle turning on switches the album.
            if (!toggle.isOn)
                return;

            // Shows only the one-star album and rebuilds paging for it; the two- and three-star
            // handlers below do the same for their ranks.
            rank = 1;
            OneStarAlbum.SetActive(toggle.isOn);
            TwoStarAlbum.SetActive(!toggle.isOn);
            ThreeStarAlbum.SetActive(!toggle.isOn);
            SetPoint();
        }

        private void ToggleTwoStarChange(Toggle toggle)
        {
            if (WinState == WindowsState.Busy)
                return;

            if (!toggle.isOn)
                return;

            rank = 2;
            OneStarAlbum.SetActive(!toggle.isOn);
            TwoStarAlbum.SetActive(toggle.isOn);
            ThreeStarAlbum.SetActive(!toggle.isOn);
            SetPoint();
        }

        private void ToggleThreeStarChange(Toggle toggle)
        {
            if (WinState == WindowsState.Busy)
                return;

            if (!toggle.isOn)
                return;

            rank = 3;
            OneStarAlbum.SetActive(!toggle.isOn);
            TwoStarAlbum.SetActive(!toggle.isOn);
            ThreeStarAlbum.SetActive(toggle.isOn);
            SetPoint();
        }

        private void SelectedOneStarPhoto(Toggle toggle)
        {

            if (WinState == WindowsState.Busy)
                return;
            // Slot position in the grid, added to nowCardIndex to find the card.
            int id= toggle.gameObject.transform.GetSiblingIndex();

            if (!toggle.isOn)
                return;

            // Slots beyond the last card on the page cannot be selected.
            if ((nowCardIndex + id) > nowCards.Count - 1)
                return;

            // If the slot turning on is already the selected one, the full picture opens;
            // otherwise the slot only becomes the selection.
            if (nowPhotoItem == toggle)
            {
                QMonoSingleton<GameController>.I.StartCoroutine(ShowBigPictureAsync(nowPhoto));
            }
            else
            {
                nowPhotoItem = toggle;
                nowPhoto = nowCards[nowCardIndex + id];
            }

        }

        private void SelectedTwoStarPhoto(Toggle toggle)
        {
            if (WinState == WindowsState.Busy)
                return;
            int id = toggle.gameObject.transform.GetSiblingIndex();

            if (!toggle.isOn)
                return;

            if ((nowCardIndex + id) > nowCards.Count - 1)
                return;

            if (nowPhotoItem == toggle)
            {
                QMonoSingleton<GameController>.I.StartCoroutine(ShowBigPictureAsync(nowPhoto));
            }
            else
            {
                nowPhotoItem = toggle;
                nowPhoto = nowCards[nowCardIndex + id];
            }
        }

        private void SelectedThreeStarPhoto(Toggle toggle)
        {
            if (WinState == WindowsState.Busy)
                return;
            int id = toggle.gameObject.transform.GetSiblingIndex();

            if (!toggle.isOn)
                return;

            if ((nowCardIndex + id) > nowCards.Count - 1)
                return;

            if (nowPhotoItem == toggle)
            {
                // For three-star cards, a repeat selection loads the scene named by the card
                // instead of showing the picture.
                ScenesManager.LoadingScene(nowPhoto.Scenename);
            }
            else
            {
                nowPhotoItem = toggle;
                nowPhoto = nowCards[nowCardIndex + id];
            }
        }

        private void onShowImageClick()
        {
            if (WinState == WindowsState.Busy)
                return;
            // Clicking the enlarged picture closes it with the animation.
            QMonoSingleton<GameController>.I.StartCoroutine(HideBigPictureAni());
        }
        #endregion
    }
}
