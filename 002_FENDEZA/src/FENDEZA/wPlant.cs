/*
 * Presenter for the planting window. OpenPlant stores the chosen land index on wPlantView and
 * opens the window. Refresh rebuilds the seed list and show fills the grid, while Init publishes
 * the view through the static view field.
 */
namespace FENDEZA
{
	public class wPlant : Presenter<wPlantView>
	{


		public static wPlantView view = null;


		public wPlant()
		{

		}
		#region Override

		public override void Init()
		{
			view = _view;
		}

		public override void OnClose()
		{
		}
		public override void OnDestory()
		{
			base.OnDestory();
		}
		public override void OnExit()
		{
		}
		public override void OnHide()
		{
		}
		public override void OnRefresh()
		{
			_view.GetSeedData();
		}
		public override void OnShow()
		{
			_view.SetSeedGroup();
		}
		public override void OnUpdate()
		{
		}
		#endregion

		public static void OpenPlant(int landIndex)
		{
			wPlantView.landIndex = landIndex;
			WindowsController.ShowWin("wPlant");
		}


	}
}
