/*
 * Presenter for the wMsg window: OnRefresh copies the stored title and content into the view's
 * texts, and the static ShowMsg forwards to wMsgView.ShowMsg, which stores them and opens the
 * window.
 */
namespace FENDEZA
{
	public class wMsg : Presenter<wMsgView>
	{
		public wMsg()
		{

		}

		#region Override
		public override void Init()
		{
		}
		public override void OnRefresh()
		{
			_view.SetMsg();
		}
		public override void OnShow()
		{
		}
		public override void OnExit()
		{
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

		public static void ShowMsg(string title, string content)
		{
			wMsgView.ShowMsg(title, content);
		}
	}
}
