/*
 * Drives the recharge grid. Init caches the exit button and grid, hooks every grid toggle and
 * clears the selection. ReshRecharge copies the recharge table into RechargeData, and SetGrod
 * blanks and then fills each grid cell from the entry at the same index. Turning a toggle on maps
 * its sibling index to that entry, adds its Amount to the currency and saves the profile, so grid
 * child order must match data order.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace FENDEZA
{
    /// <summary>
    /// 商店充值视图
    /// </summary>
    public class wRechargeView : View
    {

        #region Data
        private Button Btn_Exit;
        private GameObject Grid_Recharge;

        /// <summary>
        /// 几项充值的列表
        /// </summary>
        private List<GameObject> Recharge_Items = new List<GameObject>(); 

        /// <summary>
        /// 当前选取的几项充值列表
        /// </summary>
        private List<GameObject> nowItemsList = new List<GameObject>();

        /// <summary>
        /// 充值数据
        /// </summary>
        private List<XRecharge> RechargeData = new List<XRecharge>();
        #endregion

        #region 商店充值界面操作
        public override void Init(GameObject view)
        {
            base.Init(view);
            Btn_Exit = _view.transform.Find("Btn_Exit").GetComponent<Button>();
            Grid_Recharge = _view.transform.Find("Recharge/Grid_Recharge").gameObject;
            InitRecharge();
            SetBtnEvent();
        }

        /// <summary>
        /// 刷新充值所需数据
        /// </summary>
        public void ReshRecharge()
        {
            // Rebuilt from scratch each time, so removed or reordered table entries don't linger.
            RechargeData.Clear();
            for (int i = 0; i < GameData.Data.Recharges.Count; i++)
            {
                RechargeData.Add(GameData.Data.Recharges[i]);
            }
        }

        /// <summary>
        /// 初始化充值项
        /// </summary>
        private void InitRecharge()
        {
            foreach (Transform child in Grid_Recharge.transform)
            {
                // The lambda captures child for this iteration, so each toggle reports itself;
                // onValueChanged fires both when switching on and off, which SelectItem filters.
                child.GetComponent<Toggle>().onValueChanged.AddListener(delegate(bool value)
                {
                    SelectItem(child.GetComponent<Toggle>());
                });
                // Recharge_Items keeps grid child order, so a position here equals the sibling
                // index used by SelectItem.
                Recharge_Items.Add(child.gameObject);
            }
            SetRecharge();
        }

        /// <summary>
        /// 每次刚打开时的初始化
        /// </summary>
        private void SetRecharge()
        {
            //将状态置为未选择
            Grid_Recharge.GetComponent<ToggleGroup>().SetAllTogglesOff();;
        }

        /// <summary>
        /// 设置物体网格（全局表现）
        /// </summary>
        public void SetGrod()
        {
            //重置所选物体
            for (int i = 0; i < Recharge_Items.Count; i++)
            {
                // Blanks every cell before filling; the fill loop below reads RechargeData[i] for
                // each cell, so RechargeData needs at least as many entries as the grid has
                // children.
                ResetSeed(Recharge_Items[i]);
            }
            //依次设置网格内物体
            for (int i = 0; i < Recharge_Items.Count; i++)
            {   
                // 设置网格内物体
                SetItems(Recharge_Items[i],RechargeData[i]);
            }
        }

        /// <summary>
        /// 重置所选的物体
        /// </summary>
        /// <param name="item"></param>
        private void ResetSeed(GameObject item)
        {
            item.transform.Find("lblPrice").GetComponent<Text>().text = "";
            item.transform.Find("Price").GetComponent<Text>().text = "";
        }

        /// <summary>
        /// 设置网格内物体
        /// </summary>
        /// <param name="Gitem"></param>
        /// <param name="Xtem"></param>
        private void SetItems(GameObject Gitem, XRecharge Xtem)
        {
            Text m_lblPrice = Gitem.transform.Find("lblPrice").GetComponent<Text>();
            Text m_Price = Gitem.transform.Find("Price").GetComponent<Text>();
            // For Amount 60 and Price 6 the cell shows "X60" and "¥6".
            m_lblPrice.text = "X" + Xtem.Amount.ToString();
            m_Price.text = "¥" + Xtem.Price.ToString();
        }

        /// <summary>
        /// 选取某项充值（表现层）
        /// </summary>
        /// <param name="toggle"></param>
        private void SelectItem(Toggle toggle)
        {
            //目前舞台忙碌不应用玩家操作
            if (this.WinState == WindowsState.Busy) return;
            // A toggle group switching selection also raises the old toggle's off event; only the
            // newly turned-on toggle proceeds.
            if (!toggle.isOn) return;
            // Sibling index picks both the cell and the data entry, e.g. the third child selects
            // RechargeData[2].
            int index = toggle.gameObject.transform.GetSiblingIndex();
            SaveItem(Recharge_Items[index], RechargeData[index]);
        }

        /// <summary>
        /// 保存玩家充值项
        /// </summary>
        /// <param name="Gitem"></param>
        /// <param name="Xtem"></param>
        private void SaveItem(GameObject Gitem, XRecharge Xtem)
        {
            // Adds the entry's Amount to the currency, then writes the profile so the new balance
            // is stored.
            Currency.AddAndSave(Xtem.Amount);
            GameProfile.SaveProfile();
        }

        /// <summary>
        /// 商店充值界面的所有Btn点击事件设置
        /// </summary>
        private void SetBtnEvent()
        {
            Btn_Exit.onClick.AddListener(OnExitClick);
        }
        /// <summary>
        /// 点击退出按钮的事件
        /// </summary>
        private void OnExitClick()
        {
            AudioManager.PlayClickEffect(null);
            // Hides the window by its registered name "wRecharge".
            WindowsController.HideWin("wRecharge");
        }
        #endregion
    }
}
