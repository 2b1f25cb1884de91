/*
 * Presenter for the planting window: it keeps a static reference to its view, OpenPlant stores
 * which land is being planted and opens the window, OnRefresh rebuilds the seed list and OnShow
 * fills the seed slots.
 */
using UnityEngine;

namespace FENDEZA
{
    public class wPlant : Presenter<wPlantView>
    {
        /// <summary>
        /// Set in Init, so it stays null until the presenter has been initialised.
        /// </summary>
        public static wPlantView view = null;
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

        public static void OpenPlant(int landIndex)
        {
            // The land index goes into a static field before the window opens; onPlantClick reads
            // it when a seed is planted.
            wPlantView.landIndex = landIndex;
            WindowsController.ShowWin("wPlant");
        }
    }
}
