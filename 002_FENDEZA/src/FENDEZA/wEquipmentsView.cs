/*
 * Runs an equipment window with two panels: Travel, with four equipment slots, and Meals, with
 * eight reserve slots. GetData fixes the slot order, and slot i is filled from the profile entry
 * named by Trip.EquipmentsKey[i] or Trip.ReserveKey[i]; an id of 0 means the slot is empty. Each
 * slot button stores its position in nowindex and opens wSelectEqu. The two switch buttons swap
 * panels with tweens while the window is Busy, and the mask closes the window only when it is not
 * Busy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
namespace FENDEZA
{
    public class wEquipmentsView : View
    {
        Button Btn_Mask;
        Button Btn_Meals;
        Button Btn_Bento;
        Button Btn_Baggage;
        Button Btn_Map;
        Button Btn_Heart;

        Button Btn_Travel;
        Button Btn_Bento1;
        Button Btn_Bento2;
        Button Btn_Baggage1;
        Button Btn_Baggage2;
        Button Btn_Map1;
        Button Btn_Map2;
        Button Btn_Heart1;
        Button Btn_Heart2;
        Transform TravelPanel;
        Transform MealsPanel;
        /// <summary>
        /// Holds the slot position of the last slot button pressed: 0–3 for equipment and 0–7 for
        /// meals. It is set just before wSelectEqu opens.
        /// </summary>
        public int nowindex;

        List<Button> EquList = new List<Button>();
        List<Button> Meallist = new List<Button>();

        public override void Init(GameObject view)
        {
            base.Init(view);
            TravelPanel = _view.transform.Find("Travel").gameObject.transform;
            MealsPanel = _view.transform.Find("Meals").gameObject.transform;
            Btn_Mask = _view.transform.Find("Btn_Mask").GetComponent<Button>();
            // The Travel panel holds the meals switch and the four equipment slots; the Meals
            // panel holds the travel switch and the eight meal slots.
            Btn_Meals = _view.transform.Find("Travel/Btn_Meals").GetComponent<Button>();
            Btn_Bento = _view.transform.Find("Travel/Button_Bento").GetComponent<Button>();
            Btn_Baggage = _view.transform.Find("Travel/Button_Baggage").GetComponent<Button>();
            Btn_Map = _view.transform.Find("Travel/Button_Map").GetComponent<Button>();
            Btn_Heart = _view.transform.Find("Travel/Button_Heart").GetComponent<Button>();
            Btn_Travel = _view.transform.Find("Meals/Btn_Travel").GetComponent<Button>();
            Btn_Bento1= _view.transform.Find("Meals/Btn_Bento1").GetComponent<Button>();
            Btn_Bento2= _view.transform.Find("Meals/Btn_Bento2").GetComponent<Button>();
            Btn_Baggage1= _view.transform.Find("Meals/Btn_Baggage1").GetComponent<Button>();
            Btn_Baggage2= _view.transform.Find("Meals/Btn_Baggage2").GetComponent<Button>();
            Btn_Map1 = _view.transform.Find("Meals/Btn_Map1").GetComponent<Button>();
            Btn_Map2 = _view.transform.Find("Meals/Btn_Map2").GetComponent<Button>();
            Btn_Heart1= _view.transform.Find("Meals/Btn_Heart1").GetComponent<Button>();
            Btn_Heart2= _view.transform.Find("Meals/Btn_Heart2").GetComponent<Button>();

            GetData();
            SetBtnEvent();
        }

        void GetData()
        {
            EquList.Clear();
            Meallist.Clear();
            // Order matters here. Position i in EquList pairs with Trip.EquipmentsKey[i] in
            // SetEqus and equals the nowindex the click handlers set; for example, Baggage is 0
            // and Heart is 3.
            EquList.Add(Btn_Baggage);
            EquList.Add(Btn_Bento);
            EquList.Add(Btn_Map);
            EquList.Add(Btn_Heart);
            // Meals come in pairs: Baggage1/2 are 0 and 1, Bento1/2 are 2 and 3, Map 4 and 5, and
            // Heart 6 and 7. This matches the Trip.ReserveKey order and the nowindex values the
            // handlers set.
            Meallist.Add(Btn_Baggage1);
            Meallist.Add(Btn_Baggage2);
            Meallist.Add(Btn_Bento1);
            Meallist.Add(Btn_Bento2);
            Meallist.Add(Btn_Map1);
            Meallist.Add(Btn_Map2);
            Meallist.Add(Btn_Heart1);
            Meallist.Add(Btn_Heart2);
        }

        public void  SetEqus()
        {
            // Every slot is cleared first. The second pass then sets the icon for each non-zero
            // id, using GameData.Data.Item[id].IconID.
            for (int i = 0; i < EquList.Count; i++)
            {
                ResetEqus(EquList[i]);
            }
            for (int i = 0; i < EquList.Count; i++)
            {
                string key = Trip.EquipmentsKey[i];
                int Id = GameProfile.Profile.Equipment[key];
                // An id of 0 marks an empty slot, which stays transparent.
                if (Id == 0)
                {
                    ResetEqus(EquList[i]);
                }
                else
                {
                    SetEqu(EquList[i], Id);
                }
            }
        }
        void SetEqu(Button item,int ID)
        {
            Image img =item.transform.Find("Image").GetComponent<Image>();
            int ImageID = GameData.Data.Item[ID].IconID;
            // The sprite name is the item's icon id as text; for example, IconID 12 looks up "12"
            // under "Item".
            TImage.SetSprite(img, ImageID.ToString(), "Item", 1f, true);
        }

        void ResetEqus(Button item)
        {
            // Equipment slots hide their child "Image", while meal slots (ResetMeal) tint the
            // button's own Image.
            item.transform.Find("Image").GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }
        void SetBtnEvent()
        {
            Btn_Mask.onClick.AddListener(MaskClick);
            Btn_Meals.onClick.AddListener(MealsClick);
            Btn_Bento.onClick.AddListener(BentoClick);
            Btn_Baggage.onClick.AddListener(BaggageClick);
            Btn_Map.onClick.AddListener(MapClick);
            Btn_Heart.onClick.AddListener(HeartClick);
            Btn_Travel.onClick.AddListener(TravelClick);
            Btn_Bento1.onClick.AddListener(Bento1Click);
            Btn_Bento2.onClick.AddListener(Bento2Click);
            Btn_Baggage1.onClick.AddListener(Baggage1Click);
            Btn_Baggage2.onClick.AddListener(Baggage2Click);
            Btn_Map1.onClick.AddListener(Map1Click);
            Btn_Map2.onClick.AddListener(Map2Click);
            Btn_Heart1.onClick.AddListener(Heart1Click);
            Btn_Heart2.onClick.AddListener(Heart2Click);

        }
        void MealsClick()
        {
            AudioManager.PlayClickEffect();
            WinState = WindowsState.Busy;
            // The Travel panel slides to local y -2000 in 0.2 s. The meals are then refreshed and
            // the Meals panel moves to world y 0 (DOMoveY, not local); only after that does the
            // window return to Show.
            TravelPanel.transform.DOLocalMoveY(-2000, 0.2f).OnComplete(()=> { 
                SetMeal();
                MealsPanel.transform.DOMoveY(0, 0.2f).OnComplete(() => { WinState = WindowsState.Show; });
            });
           
        }
        void BaggageClick()
        {
            nowindex = 0;
            // The first argument follows the slot type, 1 for baggage, 2 for bento, 3 for map and
            // 4 for heart, here and in the meal handlers. Equipment slots pass 10 as the third
            // argument and meal slots pass 100.
            wSelectEqu.ShowSelectEqu(1, nowindex, 10);
        }
        void BentoClick()
        {
            nowindex = 1;
            wSelectEqu.ShowSelectEqu(2, nowindex, 10);
        }
        void MapClick()
        {
            nowindex = 2;
            wSelectEqu.ShowSelectEqu(3, nowindex, 10);
        }
        void HeartClick()
        {
            nowindex = 3;
            wSelectEqu.ShowSelectEqu(4, nowindex, 10);
        }
        public  void SetMeal()
        {
            // This is the same two-pass fill as SetEqus, run over the eight meal slots, keyed by
            // Trip.ReserveKey and read from GameProfile.Profile.Reserve.
            for(int i = 0; i < Meallist.Count; i++)
            {
                ResetMeal(Meallist[i]);
            }
            
            for (int i = 0; i < Meallist.Count; i++)
            {
                string key = Trip.ReserveKey[i];
                int Id = GameProfile.Profile.Reserve[key];
                if (Id == 0)
                {
                    ResetMeal(Meallist[i]);
                }
                else
                {
                    SetMeal(Meallist[i], Id);
                }
            }
        }
        
        void ResetMeal(Button item)
        {
            item.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }
        /// <summary>
        /// This overload puts the item's icon on one meal slot's own Image.
        /// </summary>
        void SetMeal(Button item, int ID)
        {
            Image img = item.GetComponent<Image>();
            int ImageID = GameData.Data.Item[ID].IconID;
            TImage.SetSprite(img, ImageID.ToString(), "Item", 1f, true);
        }
        void TravelClick()
        {
            AudioManager.PlayClickEffect();
            WinState = WindowsState.Busy;
            // Works like MealsClick in reverse: it hides Meals, refreshes the equipment slots,
            // then brings Travel back to world y 0 before returning to Show.
            MealsPanel.transform.DOLocalMoveY(-2000, 0.2f).OnComplete(() => { 
                SetEqus();
                TravelPanel.transform.DOMoveY(0, 0.2f).OnComplete(() => { WinState = WindowsState.Show; });
            }); 
            
        }
        void Bento1Click()
        {
            nowindex = 2;
            wSelectEqu.ShowSelectEqu(2, nowindex, 100);
        }
        void Bento2Click()
        {
            nowindex = 3;
            wSelectEqu.ShowSelectEqu(2,nowindex, 100);
        }
        void Baggage1Click()
        {
            nowindex = 0;
            wSelectEqu.ShowSelectEqu(1, nowindex, 100);
        }
        void Baggage2Click()
        {
            nowindex = 1;
            wSelectEqu.ShowSelectEqu(1,nowindex, 100);
        }
        void Map1Click()
        {
            nowindex = 4;
            wSelectEqu.ShowSelectEqu(3, nowindex, 100);
        }
        void Map2Click()
        {
            nowindex = 5;
            wSelectEqu.ShowSelectEqu(3,nowindex, 100);
        }
        void Heart1Click()
        {
            nowindex = 6;
            wSelectEqu.ShowSelectEqu(4,  nowindex, 100);
        }
        void Heart2Click()
        {
            nowindex = 7;
            wSelectEqu.ShowSelectEqu(4,  nowindex, 100);
        }
        void MaskClick()
        {
            // While a panel swap has the window Busy, the mask cannot close it.
            if (WinState == WindowsState.Busy)
                return;

            WindowsController.HideWin("wEquipments");
        }

        public void IsTravel()
        {
            // In trip mode the travel switch is hidden and both panels are placed directly, with
            // no tween: Travel at local y -2000 and Meals at the local origin.
            Btn_Travel.transform.gameObject.SetActive(false);
            TravelPanel.transform.localPosition = new Vector3(0, -2000, 0);
            MealsPanel.transform.localPosition = new Vector3(0, 0, 0);

        }
    }
}
