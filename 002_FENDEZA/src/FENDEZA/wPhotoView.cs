/*
 * Lets the player pick a photo for the house from the cards they own. GetData builds a sorted list
 * of distinct card IDs from the profile, and InitPhoto registers each toggle in the grid. SetInit
 * and LeftGrid fill the grid slots with the page that starts at nowItemIndex. The left and right
 * buttons move nowItemIndex by one page, which is the number of grid slots, and update the page
 * number. Turning a toggle on stores the matching card ID as the profile's ChamberPhoto, saves,
 * hides the window and calls wHouseView.SetPhoto.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;
namespace FENDEZA
{
	/// <summary>
	/// 初始化图片窗口
	/// </summary>

	public class wPhotoView : View
	{
		private Button BtnMask;
		private Button BtnLeft;
		private Button BtnRight;
		private Text Num;
		private GameObject Grid_Photo;

		/// <summary>
		/// Distinct card IDs in ascending order; a slot shows Photos[nowItemIndex + its sibling
		/// index].
		/// </summary>
		private List<int> Photos = new List<int>();
		private List<GameObject> Photo_Items = new List<GameObject>();
		private List<GameObject> nowItemsList = new List<GameObject>();


		/// <summary>
		/// Index in Photos of the first card on the current page; paging moves it by
		/// Photo_Items.Count, so it stays a multiple of the slot count.
		/// </summary>
		private int nowItemIndex;
		private const int GridCount = 4;
		/// <summary>
		/// Page number shown in Num, starting at 1; OnRightClick raises it and OnLeftClick lowers
		/// it but not below 1.
		/// </summary>
		private int Number=1;
		public wPhotoView()
		{

		}

		public override void Init(GameObject view)
		{
			base.Init(view);
			BtnMask = _view.transform.Find("Btn_Mask").GetComponent<Button>();
			BtnLeft = _view.transform.Find("Button_Left").GetComponent<Button>();
			BtnRight = _view.transform.Find("Button_Right").GetComponent<Button>();
			Num = _view.transform.Find("Text").GetComponent<Text>();
			Grid_Photo = _view.transform.Find("Photo/Grid_Photo").gameObject;
			// The list is built before the grid is filled, and OnRefresh rebuilds it later so that
			// newly owned cards appear.
			GetData();
			InitPhoto();
			SetBtnEvent();
			Numbers();
		}



		public void GetData()
		{
			// Cleared first so repeated refreshes do not pile up entries; duplicates are skipped,
			// e.g. cards 7, 3, 7 give Photos = 3, 7.
			Photos.Clear();
			for (int i = 0; i < GameProfile.Profile.Cards.Count; i++)
			{
				if (!Photos.Contains(GameProfile.Profile.Cards[i]))
				{
					Photos.Add(GameProfile.Profile.Cards[i]);
				}

			}

			Photos.Sort();
		}

		//绑定事件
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
				// Each listener captures its own child, so it reports its own toggle; SelectItem
				// ignores the event when the toggle turns off.
				child.GetComponent<Toggle>().onValueChanged.AddListener((isOn) => { SelectItem(child.GetComponent<Toggle>()); });
				Photo_Items.Add(child.gameObject);
			}
		}


		/// <summary>
		/// 生成窗口，设置图片
		/// </summary>
		public void SetInit()
		{

			for (int i = 0; i < Photos.Count; i++)
			{
				// Stops once the page runs out of photos, and skips any index beyond the available
				// slots.
				if (nowItemIndex + i > Photos.Count - 1) return;
				if (i > Photo_Items.Count - 1) continue;
				SetItem(Photo_Items[i], Photos[nowItemIndex + i]);
			}
		}

		private void SetItem(GameObject Item, int ID)
		{
			Item.transform.Find("ItemStar").GetComponent<Image>().color = new Color(1, 1, 1, 0);
			Image Card = Item.transform.Find("Item").GetComponent<Image>();
			Image ImgLv = Item.transform.Find("ItemStar").GetComponent<Image>();
			XCard data = GameData.Data.Card[ID];
			// Rank chooses the star sprite and the card's sprite group: ranks 1 and 2 load from
			// "Thumbnail" and rank 3 from "ImgFrame"; any other rank leaves both images as they
			// were.
			switch (data.Rank)
			{
				case 1:
					TImage.SetSprite(ImgLv, "OneStar", "StarLv", 1, true);
					TImage.SetSprite(Card, data.ImgFrame.ToString(), "Thumbnail", 1, false);
					break;
				case 2:
					TImage.SetSprite(ImgLv, "TwoStar", "StarLv", 1, true);
					TImage.SetSprite(Card, data.ImgFrame.ToString(), "Thumbnail", 1, false);
					break;
				case 3:
					TImage.SetSprite(ImgLv, "ThreeStar", "StarLv", 1, true);
					TImage.SetSprite(Card, data.ImgFrame.ToString(), "ImgFrame", 1, false);
					break;
			}
		}

		private void ResetItem(GameObject Item)
		{
			// Hides both images by setting their alpha to zero rather than removing their sprites.
			Item.transform.Find("Item").GetComponent<Image>().color = new Color(1, 1, 1, 0);
			Item.transform.Find("ItemStar").GetComponent<Image>().color = new Color(0, 0, 0, 0);
		}



		#region 按钮事件
		private void SelectItem(Toggle toggle)
		{
			if (WinState == WindowsState.Busy) return;
			if (!toggle.isOn) return;
			// The sibling index is the slot position, so with 4 slots on the second page
			// (nowItemIndex 4) the third slot selects Photos[6].
			int index = toggle.gameObject.transform.GetSiblingIndex();
			if (nowItemIndex + index > Photos.Count - 1) return;
			SetSelecting(Photos[nowItemIndex + index]);
		}

		private void SetSelecting(int ID)
		{
			AudioManager.PlayClickEffect();
			GameProfile.Profile.ChamberPhoto = ID;
			GameProfile.SaveProfile();
			WindowsController.HideWin("wPhoto");
			// The profile is saved before the window hides and before wHouseView.SetPhoto is
			// called.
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
			// No paging when already on the first page; the toggles are cleared before paging so
			// the previous selection does not carry over.
			if (nowItemIndex < Photo_Items.Count) return;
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
			// Pages right only if photos remain past the current page, e.g. 9 photos with 4 slots
			// allow nowItemIndex 0, 4 and 8.
			if (Photos.Count <= nowItemIndex + Photo_Items.Count) return;
			Grid_Photo.GetComponent<ToggleGroup>().SetAllTogglesOff();

			nowItemIndex += Photo_Items.Count;
			LeftGrid();
			Number++;
			Numbers();
		}
		#endregion

		/// <summary>
		/// 翻页
		/// </summary>
		private void LeftGrid()
		{
			for (int i = 0; i < Photo_Items.Count; i++)
			{
				ResetItem(Photo_Items[i]);
			}
			for (int i = 0; i < Photo_Items.Count; i++)
			{
				// Slots past the last photo keep the hidden look set by the reset loop above.
				if (Photos.Count < nowItemIndex + i + 1) continue;
				SetItem(Photo_Items[i], Photos[nowItemIndex + i]);
			}
		}
		private void Numbers()
		{
			Num.text = Number.ToString();
		}

	}
}
