/*
 * Presents the treasure window by passing lifecycle calls to wTreasureView: show and refresh
 * reload the view, and each update is forwarded. SetTrea stores the treasure and its profile index
 * in static fields that the view reads, so it has to run first; hide clears the treasure and exit
 * destroys the spawned break prefab.
 */
using UnityEngine;
using UnityEngine.UI;


namespace FENDEZA
{
    public class wTreasure : Presenter<wTreasureView>
    {
        public override void Init()
        {

        }

        public override void OnRefresh()
        {
            _view.SetImage();
        }

        public override void OnShow()
        {
            _view.SetImage();
        }

        public override void OnExit()
        {
            TResource.Destory(wTreasureView.PrefabItem);
        }


        public override void OnHide()
        {
            wTreasureView.TreaItem = null;
        }

        public override void OnClose()
        {

        }

        public override void OnUpdate()
        {
            _view.OnUpdate();
        }
        public override void OnDestory()
        {
            base.OnDestory();
        }

        public static void SetTrea(Treasure treasure, int Num)
        {
            wTreasureView.TreaItem = treasure;
            wTreasureView.InitNum = Num;

        }
    }

}
