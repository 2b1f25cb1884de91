/*
 * Shop window presenter whose static StoreSource and StoreType record who opened it and which tab
 * to select. ShowStore sets both before showing the window. OnShow turns on the Baggage, Bento or
 * Map toggle for type 1, 2 or 3, and OnRefresh turns an unset type 0 into source 1, type 1.
 */
using UnityEngine;
using UnityEngine.UI;
namespace FENDEZA
{
    public class wStore : Presenter<wStoreView>
    {
        public static int StoreSource = 1;
        public static int StoreType = 0;

        public override void Init()
        {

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
            _view.ResetStore();
            // Source 2 means the equipment picker opened the store, so its list is rebuilt to
            // reflect purchases; afterwards both statics return to their defaults, type 0 and
            // source 1.
            switch (StoreSource)
            {
                case 1:
                    break;
                case 2:
                    wSelectEqu.RefreshSelectEqu();
                    break;
                case 3:
                    break;
            }
            StoreType = 0;
            StoreSource = 1;
        }

        public override void OnHide()
        {
        }

        public override void OnRefresh()
        {
            _view.GetItemData();
            if (StoreType == 0)
            {
                StoreSource = 1;
                StoreType = 1;
            }
            _view.SetGold();
        }

        public override void OnShow()
        {
            _view.isFirst = true;
            _view.SetGold();
            switch (StoreType)
            {
                case 2:
                    _view.Toggle_Bento.isOn = true;
                    break;
                case 1:
                    _view.Toggle_Baggage.isOn = true;
                    break;
                case 3:
                    _view.Toggle_Map.isOn = true;
                    break;
            }
        }

        public override void OnUpdate()
        {
        }

        public static void ShowStore(int Source, int Type)
        {
            StoreSource = Source;
            StoreType = Type;
            WindowsController.ShowWin("wStore");
        }

    }
}
