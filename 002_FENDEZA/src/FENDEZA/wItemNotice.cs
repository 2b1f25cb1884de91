using UnityEngine;
using UnityEngine.UI;

namespace FENDEZA
{
	public class wItemNotice : Presenter<wItemNoticeView>
	{
		public override void Init()
		{
		}

		public override void OnRefresh()
		{
			// The item is shown from the static ID and count set by ShowItem before the window
			// opened.
			_view.SetItem();
		}

		public override void OnShow()
		{
		}

		public override void OnExit()
		{
			// Icon and count are cleared on exit so the next notice does not briefly show the old
			// item.
			_view.ResetItem();
		}

		public override void OnHide()
		{
		}

		public override void OnClose()
		{
		}

		public override void OnUpdate()
		{
		}

		public override void OnDestory()
		{
			base.OnDestory();
		}

		public static void ShowItem(int itemID, int count)
		{
			// Static entry point so callers can announce an item without a window instance.
			wItemNoticeView.ShowItem(itemID, count);
		}
	}
}
