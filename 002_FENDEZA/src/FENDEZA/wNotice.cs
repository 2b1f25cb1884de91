/*
 * Holds a batch of notices until it can be shown. AddNotice copies the list into wNoticeView and
 * sets HasNotice, and ShowNotice opens the window only when a batch is pending and then clears the
 * flag. Refreshing the window clears GameController's refresh flag, and OnExit sets it back.
 */
using System.Collections.Generic;
namespace FENDEZA
{
	public class wNotice : Presenter<wNoticeView>
	{
		public static bool HasNotice = false;
		public wNotice()
		{

		}

		#region Override
		public override void Init()
		{
		}
		public override void OnRefresh()
		{
			GameController.I.isCanRefresh = false;
			_view.ShowNotice();
		}
		public override void OnShow()
		{
		}
		public override void OnExit()
		{
			GameController.I.isCanRefresh = true;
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
		#endregion
		public static void AddNotice(List<Notice> Notice)
		{
			// A new list, so later changes to the caller's list do not alter the batch being
			// shown.
			wNoticeView.BehaviorNotice = new List<Notice>(Notice);
			HasNotice = true;
		}

		public static void ShowNotice()
		{
			if (HasNotice)
			{
				WindowsController.ShowWin("wNotice");
				HasNotice = false;
			}
		}
	}
}
