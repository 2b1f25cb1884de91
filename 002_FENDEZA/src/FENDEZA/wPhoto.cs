/*
 * Presenter for the wPhoto window: refresh rebuilds the view's sorted photo list from the profile,
 * and show fills the grid from that list.
 */
namespace FENDEZA
{
	public class wPhoto : Presenter<wPhotoView>
	{
		public wPhoto()
		{

		}

		#region Override
		public override void Init()
		{
		}
		public override void OnRefresh()
		{
			_view.GetData();
		}
		public override void OnShow()
		{
			_view.SetInit();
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
	}
}
