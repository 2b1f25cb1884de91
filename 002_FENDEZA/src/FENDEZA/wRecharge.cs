/*
 * Shows a grid of recharge options and credits currency when one is picked. The view binds each
 * toggle under Grid_Recharge once at Init. The presenter's OnRefresh copies
 * GameData.Data.Recharges into the view's RechargeData, and OnShow writes each entry's amount and
 * price into the matching toggle. Toggles and data are matched by position, so the grid's children
 * and the recharge list must be in the same order, and a refresh must have filled the data before
 * show labels the items.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace FENDEZA
{
    public class wRecharge : Presenter<wRechargeView>
    {
        public override void Init()
        {
        }

        public override void OnRefresh()
        {
            _view.ReshRecharge();
        }

        public override void OnShow()
        {
            _view.SetGrod();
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
    }

    public class wRechargeView : View
    {
        private Button Btn_Exit;
        private GameObject Grid_Recharge;

        /// <summary>
        /// Toggle GameObjects in grid child order; position i here pairs with RechargeData[i].
        /// </summary>
        private List<GameObject> Recharge_Items = new List<GameObject>();

        private List<GameObject> nowItemsList = new List<GameObject>();

        private List<XRecharge> RechargeData = new List<XRecharge>();

        public override void Init(GameObject view)
        {
            base.Init(view);
            Btn_Exit = _view.transform.Find("Btn_Exit").GetComponent<Button>();
            Grid_Recharge = _view.transform.Find("Recharge/Grid_Recharge").gameObject;
            InitRecharge();
            SetBtnEvent();
        }

        public void ReshRecharge()
        {
            // Rebuilds the list from scratch each time, so repeated refreshes don't pile up
            // duplicates.
            RechargeData.Clear();
            for (int i = 0; i < GameData.Data.Recharges.Count; i++)
            {
                RechargeData.Add(GameData.Data.Recharges[i]);
            }
        }

        void InitRecharge()
        {
            foreach (Transform child in Grid_Recharge.transform)
            {
                // Each foreach iteration captures its own child, so every listener reports its own
                // toggle.
                child.GetComponent<Toggle>().onValueChanged.AddListener(delegate
                {
                    SelectItem(child.GetComponent<Toggle>());
                });
                Recharge_Items.Add(child.gameObject);
            }
            SetRecharge();
        }

        void SetRecharge()
        {
            // Starts with nothing selected, so the first click turns a toggle on and reaches
            // SelectItem.
            Grid_Recharge.GetComponent<ToggleGroup>().SetAllTogglesOff();
        }

        public void SetGrod()
        {
            for (int i = 0; i < Recharge_Items.Count; i++)
            {
                ResetSeed(Recharge_Items[i]);
            }

            // Needs at least as many RechargeData entries as grid items, because item i is
            // labelled from entry i.
            for (int i = 0; i < Recharge_Items.Count; i++)
            {
                SetItems(Recharge_Items[i], RechargeData[i]);
            }
        }

        void ResetSeed(GameObject item)
        {
            item.transform.Find("lblPrice").GetComponent<Text>().text = string.Empty;
            item.transform.Find("Price").GetComponent<Text>().text = string.Empty;
        }

        void SetItems(GameObject Gitem, XRecharge Xtem)
        {
            Text lblPrice = Gitem.transform.Find("lblPrice").GetComponent<Text>();
            Text Price = Gitem.transform.Find("Price").GetComponent<Text>();
            lblPrice.text = "X" + Xtem.Amount.ToString();
            Price.text = "¥" + Xtem.Price.ToString();
        }

        void SelectItem(Toggle toggle)
        {
            // Skips clicks while the window is busy, and skips the off event a toggle group sends
            // when selection moves, so one pick credits only once.
            if (WinState == WindowsState.Busy)
            {
                return;
            }
            if (toggle.isOn == false)
            {
                return;
            }
            // The sibling index is the toggle's position in the grid; for example, the third child
            // maps to RechargeData[2].
            int index = toggle.gameObject.transform.GetSiblingIndex();
            SaveItem(Recharge_Items[index], RechargeData[index]);
        }

        void SaveItem(GameObject Gitem, XRecharge Xtem)
        {
            // Adds the option's Amount to the currency and persists the profile; the price is only
            // displayed.
            Currency.AddAndSave(Xtem.Amount);
            GameProfile.SaveProfile();
        }

        void SetBtnEvent()
        {
            Btn_Exit.onClick.AddListener(OnExitClick);
        }

        void OnExitClick()
        {
            AudioManager.PlayClickEffect();
            WindowsController.HideWin("wRecharge");
        }
    }
}
