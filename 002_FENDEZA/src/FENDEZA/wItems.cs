using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace FENDEZA
{
	// Token: 0x020000B0 RID: 176
	public class wItems : Presenter<wItemsView>
	{
		// Token: 0x06000796 RID: 1942 RVA: 0x00002130 File Offset: 0x00000330
		public override void Init()
		{
		}

		// Token: 0x06000797 RID: 1943 RVA: 0x00002130 File Offset: 0x00000330
		public override void OnClose()
		{
		}

		// Token: 0x06000798 RID: 1944 RVA: 0x0002A7DB File Offset: 0x000289DB
		public override void OnDestory()
		{
			base.OnDestory();
		}

		// Token: 0x06000799 RID: 1945 RVA: 0x0002A7E3 File Offset: 0x000289E3
		public override void OnExit()
		{
			// The treasure selection is cleared on exit so a reopened window starts with nothing
			// selected.
			wItemsView.TreaItem = null;
		}

		// Token: 0x0600079A RID: 1946 RVA: 0x00002130 File Offset: 0x00000330
		public override void OnHide()
		{
		}

		// Token: 0x0600079B RID: 1947 RVA: 0x0002A7F3 File Offset: 0x000289F3
		public override void OnRefresh()
		{
			Presenter<wItemsView>._view.GetItemData();
			Presenter<wItemsView>._view.ResetItems();
		}

		// Token: 0x0600079C RID: 1948 RVA: 0x0002A80F File Offset: 0x00028A0F
		public override void OnShow()
		{
			// isFirst is set before the toggle change so the tab handler can tell the initial
			// selection apart.
			Presenter<wItemsView>._view.isFirst = true;
			// Type 1 opens the treasure tab and 2 the article tab; any other value keeps the
			// current tab.
			switch (wItemsView.type)
			{
			case 1:
				Presenter<wItemsView>._view.Toggle_Treasure.isOn = true;
				return;
			case 2:
				Presenter<wItemsView>._view.Toggle_Article.isOn = true;
				return;
			default:
				return;
			}
		}

		// Token: 0x0600079D RID: 1949 RVA: 0x00002130 File Offset: 0x00000330
		public override void OnUpdate()
		{
		}

		// Token: 0x0600079E RID: 1950 RVA: 0x0002A852 File Offset: 0x00028A52
		public static void Resh()
		{
			// Reloads data and rebuilds the list, then redraws the treasure group; this needs the
			// view to be initialised.
			Presenter<wItemsView>._view.GetItemData();
			Presenter<wItemsView>._view.ResetItems();
			Presenter<wItemsView>._view.SetTreasureGroup();
		}
	}
}
