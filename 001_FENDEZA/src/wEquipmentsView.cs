/*
 * Drives a two-panel window: the Travel panel shows four equipment slots and the Meals panel eight
 * reserve slots, two per category. Each slot list pairs its i-th button with Trip.EquipmentsKey[i]
 * or Trip.ReserveKey[i]; a saved item ID of 0 leaves the slot empty, otherwise the item's icon is
 * drawn. Switching panels slides one away with DOTween and brings the other in while the window is
 * Busy, and the mask ignores clicks until the slide ends. Slot buttons record their list position
 * in nowindex and open wSelectEqu with a category number.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace FENDEZA
{
    public class wEquipmentsView:View
    {
        private Button Btn_Mask;

        private Button Btn_Meals;
        private Button Btn_Bento;
        private Button Btn_Baggage;
        private Button Btn_Map;
        private Button Btn_Heart;
        private Button Btn_Travel;

        private Button Btn_Bento1;
        private Button Btn_Bento2;
        private Button Btn_Baggage1;
        private Button Btn_Baggage2;
        private Button Btn_Map1;
        private Button Btn_Map2;
        private Button Btn_Heart1;
        private Button Btn_Heart2;

        private Transform TravelPanel;
        private Transform MealsPanel;

        /// <summary>
        /// Position of the last clicked slot in EquList or Meallist, depending on which panel the
        /// button belongs to.
        /// </summary>
        public int nowindex=0;
        private List<Button> EquList = new List<Button>();
        private List<Button> Meallist = new List<Button>();

        public override void Init(GameObject view)
        {
            base.Init(view);
            // Each panel holds the button that switches to the other: Btn_Meals sits in Travel and
            // Btn_Travel in Meals.
            TravelPanel = _view.transform.Find("Travel").gameObject.transform;
            MealsPanel= _view.transform.Find("Meals").gameObject.transform;

            Btn_Mask = _view.transform.Find("Btn_Mask").GetComponent<Button>();

            Btn_Meals = _view.transform.Find("Travel/Btn_Meals").GetComponent<Button>();
            Btn_Bento = _view.transform.Find("Travel/Button_Bento").GetComponent<Button>();
            Btn_Baggage = _view.transform.Find("Travel/Button_Baggage").GetComponent<Button>();
            Btn_Map = _view.transform.Find("Travel/Button_Map").GetComponent<Button>();
            Btn_Heart = _view.transform.Find("Travel/Button_Heart").GetComponent<Button>();
            Btn_Travel = _view.transform.Find("Meals/Btn_Travel").GetComponent<Button>();
            Btn_Bento1 = _view.transform.Find("Meals/Btn_Bento1").GetComponent<Button>();
            Btn_Bento2 = _view.transform.Find("Meals/Btn_Bento2").GetComponent<Button>();
            Btn_Baggage1 = _view.transform.Find("Meals/Btn_Baggage1").GetComponent<Button>();
            Btn_Baggage2 = _view.transform.Find("Meals/Btn_Baggage2").GetComponent<Button>();
            Btn_Map1 = _view.transform.Find("Meals/Btn_Map1").GetComponent<Button>();
            Btn_Map2 = _view.transform.Find("Meals/Btn_Map2").GetComponent<Button>();
            Btn_Heart1 = _view.transform.Find("Meals/Btn_Heart1").GetComponent<Button>();
            Btn_Heart2 = _view.transform.Find("Meals/Btn_Heart2").GetComponent<Button>();

            GetData();
            SetBtnEvent();
        }

        private void GetData()
        {
            // Clearing keeps a repeated call from doubling the lists. List order matters: it must
            // match Trip.EquipmentsKey, Trip.ReserveKey and the nowindex values the click handlers
            // set.
            EquList.Clear();
            Meallist.Clear();
            EquList.Add(Btn_Baggage);
            EquList.Add(Btn_Bento);
            EquList.Add(Btn_Map);
            EquList.Add(Btn_Heart);

            Meallist.Add(Btn_Baggage1);
            Meallist.Add(Btn_Baggage2);
            Meallist.Add(Btn_Bento1);
            Meallist.Add(Btn_Bento2);
            Meallist.Add(Btn_Map1);
            Meallist.Add(Btn_Map2);
            Meallist.Add(Btn_Heart1);
            Meallist.Add(Btn_Heart2);
        }

        public void SetEqus()
        {
            // All slots are cleared first, then filled from the profile.
            for(int i=0;i< EquList.Count;i++)
            {
                ResetEqus(EquList[i]);
            }

            for(int i=0;i< EquList.Count;i++)
            {
                // Slot i reads the profile entry under Trip.EquipmentsKey[i]; ID 0 means nothing
                // is equipped there.
                string key = Trip.EquipmentsKey[i];
                int ID = GameProfile.Profile.Equipment[key];

                if (ID == 0)
                {
                    ResetEqus(EquList[i]);
                }
                else
                {
                    SetEqu(EquList[i], ID);
                }
            }
        }

        private void SetEqu(Button item,int ID)
        {
            Image img = item.transform.Find("Image").GetComponent<Image>();
            // The item ID maps to an icon ID in the item table, and the sprite is loaded by that
            // number from "Item".
            int iconID = GameData.Data.Item[ID].IconID;
            TImage.SetSprite(img, iconID.ToString(), "Item", 1.0f,true);
        }

        private void ResetEqus(Button item)
        {
            // An empty slot keeps its Image but makes it fully transparent.
            item.transform.Find("Image").GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }

        private void SetBtnEvent()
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

        private void MealsClick()
        {
            AudioManager.PlayClickEffect();
            WinState = WindowsState.Busy;
            // Slides Travel down to local y -2000 over 0.2 s, refreshes the reserve slots while
            // hidden, then moves Meals to world-space y 0 with DOMoveY; Show returns only after
            // both tweens finish.
            TravelPanel.transform.DOLocalMoveY(-2000, 0.2f).OnComplete(() => {
                SetMeal();
                MealsPanel.transform.DOMoveY(0, 0.2f).OnComplete(() => {
                    WinState = WindowsState.Show;
                });
            });
        }

        private void BaggageClick()
        {
            nowindex = 0;
            // The first argument is the category (1 baggage, 2 bento, 3 map, 4 heart); nowindex
            // matches the button's place in EquList.
            wSelectEqu.ShowSelectEqu(1,nowindex,10);
        }

        private void BentoClick()
        {
            nowindex = 1;
            wSelectEqu.ShowSelectEqu(2,nowindex,10);
        }

        private void MapClick()
        {
            nowindex = 2;
            wSelectEqu.ShowSelectEqu(3,nowindex,10);
        }

        private void HeartClick()
        {
            nowindex = 3;
            wSelectEqu.ShowSelectEqu(4,nowindex,10);
        }


        /// <summary>
        /// Same reset-then-fill pattern as SetEqus over eight reserve slots keyed by
        /// Trip.ReserveKey; overloaded with the private SetMeal(Button, int) that draws one icon.
        /// </summary>
        public void SetMeal()
        {
            for (int i = 0; i < Meallist.Count; i++)
            {
                ResetMeal(Meallist[i]);
            }

            for (int i = 0; i < Meallist.Count; i++)
            {
                string key = Trip.ReserveKey[i];
                int ID = GameProfile.Profile.Reserve[key];

                if (ID == 0)
                {
                    ResetMeal(Meallist[i]);
                }
                else
                {
                    SetMeal(Meallist[i], ID);
                }
            }
        }

        private void ResetMeal(Button item)
        {
            // Reserve slots draw on the button's own Image rather than on a child named "Image".
            item.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }

        private void SetMeal(Button item,int ID)
        {
            Image img = item.GetComponent<Image>();
            int iconID = GameData.Data.Item[ID].IconID;
            TImage.SetSprite(img, iconID.ToString(), "Item" ,1.0f,true);
        }



        private void TravelClick()
        {
            AudioManager.PlayClickEffect();
            WinState = WindowsState.Busy;
            // Mirror of MealsClick: Meals slides away, the equipment slots are redrawn, then
            // Travel moves in and the window returns to Show.
            MealsPanel.transform.DOLocalMoveY(-2000, 0.2f).OnComplete(() => {
                SetEqus();
                TravelPanel.transform.DOMoveY(0, 0.2f).OnComplete(() => {
                    WinState = WindowsState.Show;
                });
            });

        }

        private void Bento1Click()
        {
            // nowindex follows Meallist order (Baggage 0–1, Bento 2–3, Map 4–5, Heart 6–7), while
            // the category number is the same as for the equipment buttons.
            nowindex = 2;
            wSelectEqu.ShowSelectEqu(2, nowindex, 100);
        }

        private void Bento2Click()
        {
            nowindex = 3;
            wSelectEqu.ShowSelectEqu(2, nowindex, 100);
        }
        private void Baggage1Click()
        {
            nowindex = 0;
            wSelectEqu.ShowSelectEqu(1, nowindex, 100);
        }

        private void Baggage2Click()
        {
            nowindex = 1;
            wSelectEqu.ShowSelectEqu(1, nowindex, 100);
        }
        private void Map1Click()
        {
            nowindex = 4;
            wSelectEqu.ShowSelectEqu(3, nowindex, 100);
        }

        private void Map2Click()
        {
            nowindex = 5;
            wSelectEqu.ShowSelectEqu(3, nowindex, 100);
        }

        private void Heart1Click()
        {
            nowindex = 6;
            wSelectEqu.ShowSelectEqu(4, nowindex, 100);
        }

        private void Heart2Click()
        {
            nowindex = 7;
            wSelectEqu.ShowSelectEqu(4, nowindex, 100);
        }

        private void MaskClick()
        {
            // Ignored while Busy so the window cannot be hidden during a panel slide.
            if (WinState == WindowsState.Busy)
                return;
            WindowsController.HideWin("wEquipments");
        }

        public void IsTravel()
        {
            // Trip mode: the switch-back button is hidden, Meals is placed at the origin and
            // Travel 2000 units below, leaving only the reserve panel reachable.
            Btn_Travel.transform.gameObject.SetActive(false);
            TravelPanel.transform.localPosition = new Vector3(0, -2000, 0);
            MealsPanel.transform.localPosition = new Vector3(0, 0, 0);
        }

    }
}
