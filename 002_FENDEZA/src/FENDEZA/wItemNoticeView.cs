/*
 * Shows a popup for one item. The static ShowItem stores the item ID and count and then opens the
 * wItemNotice window. SetItem loads the icon named by the ID from the Item set and writes the
 * count as X followed by the number, for example X3, and ResetItem clears both. Clicking the mask
 * closes the window.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FENDEZA
{
	public class wItemNoticeView : View
	{
		public override void Init(GameObject view)
		{
			base.Init(view);
			Btn_Mask = _view.transform.Find("Btn_Mask").GetComponent<Button>();
			Item_Icon = _view.transform.Find("Item_Icon").GetComponent<Image>();
			Txt_Count = Item_Icon.transform.Find("lblNum").GetComponent<Text>();
			SetBtnEvent();
		}

		private void SetBtnEvent()
		{
			Btn_Mask.onClick.AddListener(onMaskClick);
		}

		public void SetItem()
		{
			TImage.SetSprite(Item_Icon, ItemID.ToString(), "Item", 1f, false);
			Txt_Count.text = "X" + ItemCount.ToString();
		}

		public void ResetItem()
		{
			TImage.ResetSprite(Item_Icon);
			Txt_Count.text = string.Empty;
		}

		public static void ShowItem(int itemId, int count)
		{
			ItemID = itemId;
			ItemCount = count;
			WindowsController.ShowWin("wItemNotice");
		}

		private void onMaskClick()
		{
			WindowsController.CloseWin("wItemNotice");
		}

		private Image Item_Icon;

		private Button Btn_Mask;

		private Text Txt_Count;

		/// <summary>
		/// Static so that ShowItem can set the ID and count before the window and its view are
		/// refreshed.
		/// </summary>
		private static int ItemID;

		private static int ItemCount;
	}
}
