/*
 * Photo picker that pages through the distinct card IDs the player owns, sorted ascending, and
 * saves the chosen one as the chamber photo. The page size is the number of toggle children in the
 * grid, nowItemIndex is the list index of the page's first slot, and Number is the page number
 * shown. Selecting a filled slot saves the profile, hides the window and calls
 * wHouseView.SetPhoto.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;
namespace FENDEZA
{
    public class wPhotoView : View
    {
        Button BtnMask;
        Button BtnLeft;
        Button BtnRight;
        private Text Num;
        /// <summary>
        /// Shown page number, starting at 1; it changes together with nowItemIndex.
        /// </summary>
        private int Number = 1;
        GameObject Grid_Photo;

        List<int> Photos = new List<int>();
        List<GameObject> Photo_Items = new List<GameObject>();
        /// <summary>
        /// Index in Photos of the card shown in the first slot; it moves by a whole page at a time.
        /// </summary>
        int nowItemIndex = 0;
        List<GameObject> nowItemsList = new List<GameObject>();

        private const int GridCount = 4;

        public override void Init(GameObject view)
        {
            base.Init(view);
            BtnMask = _view.transform.Find("Btn_Mask").GetComponent<Button>();
            BtnLeft = _view.transform.Find("Button_Left").GetComponent<Button>();
            BtnRight = _view.transform.Find("Button_Right").GetComponent<Button>();
            Num = _view.transform.Find("Text").GetComponent<Text>();

            Grid_Photo = _view.transform.Find("Photo/Grid_Photo").gameObject;
            // GetData runs before the slots are set up, and Numbers shows the starting page number
            // 1.
            GetData();
            InitPhoto();
            SetBtnEvent();
            Numbers();
        }

        public void GetData()
        {
            Photos.Clear();
            for (int i = 0; i < GameProfile.Profile.Cards.Count; i++)
            {
                // Duplicate card IDs are kept once; for example, cards 5, 2, 5, 9 give the list 2,
                // 5, 9 after sorting.
                if (!Photos.Contains(GameProfile.Profile.Cards[i]))
                {
                    Photos.Add(GameProfile.Profile.Cards[i]);
                }
            }
            //按卡牌ID排序
            Photos.Sort();
        }

        private void SetBtnEvent()
        {
            BtnMask.onClick.AddListener(OnMaskClick);
            BtnLeft.onClick.AddListener(OnLeftClick);
            BtnRight.onClick.AddListener(OnRightClick);
        }

        private void InitPhoto()
        {
            Photo_Items.Clear();
            foreach (Transform child in Grid_Photo.transform)
            {
                // Each toggle's handler captures its own child, so SelectItem learns which slot
                // changed.
                child.GetComponent<Toggle>().onValueChanged.AddListener(
                    (bool m) =>
                    {
                        SelectItem(child.GetComponent<Toggle>());
                    });

                Photo_Items.Add(child.gameObject);
            }
        }

        /// <summary>
        /// Fills slot i with Photos[nowItemIndex+i], the current page.
        /// </summary>
        public void SetInit()
        {
            // Stops at whichever ends first, the photo list or the slots; slots past the end of
            // the list are left as they were.
            for (int i = 0; i < Photos.Count; i++)
            {
                if (nowItemIndex + i > Photos.Count - 1) { break; }
                if (i > Photo_Items.Count - 1)
                {
                    break;
                }
                else
                {
                    SetItem(Photo_Items[i], Photos[nowItemIndex + i]);
                }
            }
        }

        private void SetItem(GameObject Item, int ID)
        {
            // The star image is made transparent before the rank switch, so a rank other than 1 to
            // 3 shows no star.
            Item.transform.Find("ItemStar").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);

            Image item = Item.transform.Find("Item").GetComponent<Image>();
            Image itemStar = Item.transform.Find("ItemStar").GetComponent<Image>();
            XCard data = GameData.Data.Card[ID];
            switch (data.Rank)
            {
                case 1:
                    TImage.SetSprite(itemStar, "OneStar", "StarLv", 1f, true);
                    TImage.SetSprite(item, data.ImgFrame.ToString(), "Thumbnail");
                    break;
                case 2:
                    TImage.SetSprite(itemStar, "TwoStar", "StarLv", 1f, true);
                    TImage.SetSprite(item, data.ImgFrame.ToString(), "Thumbnail");
                    break;
                case 3:
                    TImage.SetSprite(itemStar, "ThreeStar", "StarLv", 1f, true);
                    // Rank 3 cards load the frame image from the "ImgFrame" group; ranks 1 and 2
                    // use "Thumbnail".
                    TImage.SetSprite(item, data.ImgFrame.ToString(), "ImgFrame");
                    break;
            }
        }

        private void ResetItem(GameObject Item)
        {
            Item.transform.Find("Item").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
            // Hides both images by setting alpha to 0 rather than clearing their sprites.
            Item.transform.Find("ItemStar").GetComponent<Image>().color = new Color(0f, 0f, 0f, 0);
        }

        private void SelectItem(Toggle toggle)
        {
            // Toggles also fire when turned off, for example by SetAllTogglesOff during paging, so
            // off events and Busy states are ignored.
            if (WinState == WindowsState.Busy) return;

            if (!toggle.isOn) return;

            // The toggle's sibling index is its slot number; added to nowItemIndex it gives the
            // photo index, and an empty slot past the end is ignored.
            int i = toggle.gameObject.transform.GetSiblingIndex();
            if (nowItemIndex + i > Photos.Count - 1) { return; }
            SetSelecting(Photos[nowItemIndex + i]);
        }

        private void SetSelecting(int ID)
        {
            AudioManager.PlayClickEffect();
            // The selection is saved to the profile before the window hides and the house view
            // updates its photo.
            GameProfile.Profile.ChamberPhoto = ID;
            GameProfile.SaveProfile();
            WindowsController.HideWin("wPhoto");
            wHouseView.SetPhoto();
        }

        private void OnMaskClick()
        {
            AudioManager.PlayClickEffect();
            WindowsController.HideWin("wPhoto");
        }

        private void OnLeftClick()
        {
            AudioManager.PlayClickEffect();
            // At the first page nowItemIndex is below the page size, so going left does nothing.
            if (nowItemIndex < Photo_Items.Count)
            { return; }

            Grid_Photo.GetComponent<ToggleGroup>().SetAllTogglesOff();
            nowItemIndex -= Photo_Items.Count;
            LeftGrid();
            if (Number > 1)
            {
                Number--;
                Numbers();
            }
        }

        private void OnRightClick()
        {
            AudioManager.PlayClickEffect();
            // Example with 4 slots and 9 photos: pages start at 0, 4 and 8; at 8, 9 <= 12, so
            // going right stops.
            if (Photos.Count <= (nowItemIndex + Photo_Items.Count))
            { return; }

            // Toggles are switched off before the page changes, so no slot stays selected across
            // pages.
            Grid_Photo.GetComponent<ToggleGroup>().SetAllTogglesOff();
            nowItemIndex += Photo_Items.Count;
            LeftGrid();
            Number++;
            Numbers();
        }

        private void LeftGrid()
        {
            for (int i = 0; i < Photo_Items.Count; i++)
            {
                ResetItem(Photo_Items[i]);
            }
            for (int i = 0; i < Photo_Items.Count; i++)
            {
                // Slots are reset and then filled only while a photo exists, so the last page
                // shows its spare slots empty.
                if (Photos.Count < nowItemIndex + i + 1)
                {
                    break;
                }
                else
                {
                    SetItem(Photo_Items[i], Photos[nowItemIndex + i]);
                }
            }
        }

        private void Numbers()
        {
            Num.text = Number.ToString();
        }
    }
}
