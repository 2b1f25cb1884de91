/*
 * Presenter for the wObtain window; none of its lifecycle hooks adds behaviour, and OnDestory only
 * calls the base.
 */
namespace FENDEZA
{
	public class wObtain : Presenter<wObtainView>
	{
		public wObtain()
		{

		}

		#region Override
		public override void Init()
		{
		}
		public override void OnRefresh()
		{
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
	}
}
