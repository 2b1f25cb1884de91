using UnityEngine;
using UnityEngine.UI;

namespace FENDEZA
{
	// Token: 0x020000AE RID: 174
	public class wItemNotice : Presenter<wItemNoticeView>
	{
		// Token: 0x06000782 RID: 1922 RVA: 0x00002130 File Offset: 0x00000330
		public override void Init()
		{
		}

		// Token: 0x06000783 RID: 1923 RVA: 0x0002A6BD File Offset: 0x000288BD
		public override void OnRefresh()
		{
			// The item is shown from the static ID and count set by ShotItem before the window
			// opened.
			Presenter<wItemNoticeView>._view.SetItem();
		}

		// Token: 0x06000784 RID: 1924 RVA: 0x00002130 File Offset: 0x00000330
		public override void OnShow()
		{
		}

		// Token: 0x06000785 RID: 1925 RVA: 0x0002A6D4 File Offset: 0x000288D4
		public override void OnExit()
		{
			// Icon and count are cleared on exit so the next notice does not briefly show the old
			// item.
			Presenter<wItemNoticeView>._view.ResetItem();
		}

		// Token: 0x06000786 RID: 1926 RVA: 0x00002130 File Offset: 0x00000330
		public override void OnHide()
		{
		}

		// Token: 0x06000787 RID: 1927 RVA: 0x00002130 File Offset: 0x00000330
		public override void OnClose()
		{
		}

		// Token: 0x06000788 RID: 1928 RVA: 0x00002130 File Offset: 0x00000330
		public override void OnUpdate()
		{
		}

		// Token: 0x06000789 RID: 1929 RVA: 0x0002A6E2 File Offset: 0x000288E2
		public override void OnDestory()
		{
			base.OnDestory();
		}

		// Token: 0x0600078A RID: 1930 RVA: 0x0002A6EA File Offset: 0x000288EA
		public static void ShotItem(int itemID, int count)
		{
			// Static entry point so callers can announce an item without a window instance.
			wItemNoticeView.ShotItem(itemID, count);
		}
	}
}
