using UnityEngine;
using UnityEngine.UI;

namespace FENDEZA
{
	// Token: 0x020000AF RID: 175
	public class wItemNoticeView : View
	{
		// Token: 0x0600078D RID: 1933 RVA: 0x0002A709 File Offset: 0x00028909
		public override void Init(GameObject view)
		{
			base.Init(view);
			Btn_Mask = _view.transform.Find("Btn_Mask").GetComponent<Button>();
			Item_Icon = _view.transform.Find("Item_Icon").GetComponent<Image>();
			Txt_Count = Item_Icon.transform.Find("lblNum").GetComponent<Text>();
			SetBtnEvent();
		}

		// Token: 0x0600078F RID: 1935 RVA: 0x0002A747 File Offset: 0x00028947
		private void SetBtnEvent()
		{
			Btn_Mask.onClick.AddListener(onMaskClick);
		}

		// Token: 0x06000790 RID: 1936 RVA: 0x0002A760 File Offset: 0x00028960
		public void SetItem()
		{
			TImage.SetSprite(Item_Icon, ItemID.ToString(), "Item", 1f, false);
			// Count is shown as "X" and the number, e.g. 3 gives "X3".
			Txt_Count.text = "X" + ItemCount.ToString();
		}

		// Token: 0x06000791 RID: 1937 RVA: 0x0002A7A1 File Offset: 0x000289A1
		public void ResetItem()
		{
			TImage.ResetSprite(Item_Icon);
			Txt_Count.text = string.Empty;
		}

		// Token: 0x06000792 RID: 1938 RVA: 0x0002A7B8 File Offset: 0x000289B8
		public static void ShotItem(int itemId, int count)
		{
			// Values are stored statically because the window view reads them only later, in
			// SetItem on refresh.
			ItemID = itemId;
			ItemCount = count;
			WindowsController.ShowWin("wItemNotice");
		}

		// Token: 0x06000793 RID: 1939 RVA: 0x0002A7CF File Offset: 0x000289CF
		private void onMaskClick()
		{
			// Any click on the full-screen mask dismisses the notice.
			WindowsController.CloseWin("wItemNotice");
		}

		// Token: 0x040005C4 RID: 1476
		private Image Item_Icon;

		// Token: 0x040005C5 RID: 1477
		private Button Btn_Mask;

		// Token: 0x040005C6 RID: 1478
		private Text Txt_Count;

		// Token: 0x040005C7 RID: 1479
		private static int ItemID;

		// Token: 0x040005C8 RID: 1480
		private static int ItemCount;
	}
}
