/*
 * Runs the shop window: shop entries are sorted into three item lists, and a fixed row of slot
 * toggles shows one page of the active list at a time. The static type picks the active list.
 * nowItemIndex is the list index shown in the first slot, and SetItem, the paging handlers and
 * SelectItems all read it. GetItemData must fill the lists before a tab handler draws them.
 * Picking a slot shows its description, and turning the same slot on again opens the buy panel. A
 * purchase then spends currency, adds the item, saves the profile and redraws that slot.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace FENDEZA
{
	public class wStoreView : View
	{
		//背包
		public static int type = ItemType.Baggage;

		Button Btn_Exit;

		private Button Button_Left;
		private Button Button_Right;
		private Button Button_Buy;
		private Button Button_NoBuy;

		private Text ItemDes;
		private Text Gold;

		private ToggleGroup Toggle_Group;
		public Toggle Toggle_Bento;
		public Toggle Toggle_Baggage;
		public Toggle Toggle_Map;

		GameObject Grid_Bento;

		List<GameObject> Baggage_Items = new List<GameObject>();
		List<Toggle> PuToggle = new List<Toggle>();

		private GameObject BuyItem;
		public bool isFirst = true;
		/// <summary>
		/// Each page advances by Baggage_Items.Count, the number of slot children found under the
		/// grid.
		/// </summary>
		const int GridCount = 4;
		/// <summary>
		/// The list index of the item drawn in slot 0; it stays a multiple of the slot count.
		/// </summary>
		private int nowItemIndex = 0;
		List<XItem> BentoData = new List<XItem>();
		List<XItem> BaggageData = new List<XItem>();
		List<XItem> MapData = new List<XItem>();
		/// <summary>
		/// The list for the active tab; SelectItems checks against it to spot clicks on empty
		/// slots.
		/// </summary>
		List<GameObject> nowItemsList = new List<GameObject>();
		List<XItem> nowItemData = new List<XItem>();
		/// <summary>
		/// ShowItem, SelectItem and Gitem record the slot confirmed in SelectItems, so onBuyClick
		/// can charge its price and redraw it.
		/// </summary>
		XItem ShowItem;
		int SelectItem;
		GameObject Gitem;

		public override void Init(GameObject view)
		{
			base.Init(view);
			BuyItem = _view.transform.Find("BuyItem").gameObject;
			Button_Buy = BuyItem.transform.Find("Msg/Button_Buy").GetComponent<Button>();
			Button_NoBuy = BuyItem.transform.Find("Msg/Button_NoBuy").GetComponent<Button>();
			Btn_Exit = _view.transform.Find("Btn_Exit").GetComponent<Button>();
			Button_Left = _view.transform.Find("Inner_Bg/Button_Left").GetComponent<Button>();
			Button_Right = _view.transform.Find("Inner_Bg/Button_Right").GetComponent<Button>();
			ItemDes = _view.transform.Find("lblDes").GetComponent<Text>();
			Gold = _view.transform.Find("Store_Gold/Num").GetComponent<Text>();
			Toggle_Group = _view.transform.Find("Toggle_Group").GetComponent<ToggleGroup>();
			Toggle_Bento = _view.transform.Find("Toggle_Bento").GetComponent<Toggle>();
			Toggle_Baggage = _view.transform.Find("Toggle_Baggage").GetComponent<Toggle>();
			Toggle_Map = _view.transform.Find("Toggle_Map").GetComponent<Toggle>();
			Grid_Bento = _view.transform.Find("Inner_Bg/Store/Grid_Store").gameObject;
			// Listeners and the slot list are set up only here, so Init runs once per view.
			InitStore();
		}

		void InitStore()
		{
			SetBtnEvent();
			InitBaggageItems();
		}

		public void SetGold()
		{
			// Shows the currency held in the profile; onBuyClick calls it again after each
			// purchase.
			Gold.text = GameProfile.Profile.Currency.ToString();
		}

		/// <summary>
		/// 创建道具数据
		/// </summary>
		public void GetItemData()
		{
			// Cleared first, so calling this again rebuilds the lists instead of appending
			// duplicates.
			BentoData.Clear();
			BaggageData.Clear();
			MapData.Clear();
			// With 10 Baggage items and 4 slots, BaggageData has 10 entries and pages start at 0, 4
			// and 8.
			for (int i = 0; i < GameData.Data.Shops.Count; i++)
			{
				XShop shop = GameData.Data.Shops[i];
				// Items whose type is not one of the three tabs are skipped. Each list keeps the
				// order of GameData.Data.Shops.
				switch (GameData.Data.Item[shop.ID].ItemType)
				{
					case ItemType.Baggage:
						BaggageData.Add(GameData.Data.Item[shop.ID]);
						break;
					case ItemType.Bento:
						BentoData.Add(GameData.Data.Item[shop.ID]);
						break;
					case ItemType.Map:
						MapData.Add(GameData.Data.Item[shop.ID]);
						break;
				}
			}
		}

		//按钮监听事件
		void SetBtnEvent()
		{
			Btn_Exit.onClick.AddListener(onExitClick);
			Button_Left.onClick.AddListener(onLeftClick);
			Button_Right.onClick.AddListener(onRightClick);
			Button_Buy.onClick.AddListener(onBuyClick);
			Button_NoBuy.onClick.AddListener(onNoBuyClick);
			Toggle_Bento.onValueChanged.AddListener(ToggleBentoChange);
			Toggle_Baggage.onValueChanged.AddListener(ToggleBaggageChange);
			Toggle_Map.onValueChanged.AddListener(ToggleMapChange);
		}

		//初始化道具框
		void InitBaggageItems()
		{
			nowItemIndex = 0;
			Baggage_Items.Clear();
			foreach (Transform child in Grid_Bento.transform)
			{
				// The foreach variable is fresh on each pass, so each lambda keeps its own child.
				// SelectItems uses the sibling index as the slot number, and that matches
				// Baggage_Items because slots are added in child order.
				child.GetComponent<Toggle>().onValueChanged.AddListener((value) => { SelectItems(child.GetComponent<Toggle>()); });
				Baggage_Items.Add(child.gameObject);
			}
			SetBaggage();
		}

		//背包菜单
		void SetBaggage()
		{
			Grid_Bento.GetComponent<ToggleGroup>().SetAllTogglesOff();
		}

		public void ResetStore()
		{
			Grid_Bento.GetComponent<ToggleGroup>().SetAllTogglesOff();
		}

		//退出
		void onExitClick()
		{
			AudioManager.PlayClickEffect();
			WindowsController.HideWin("wStore");
		}

		//左侧按钮监听
		void onLeftClick()
		{
			AudioManager.PlayClickEffect();
			// On the first page nowItemIndex is 0, which is below the slot count, so nothing
			// happens. With 4 slots, index 4 goes back to 0.
			if (nowItemIndex < Baggage_Items.Count)
				return;

			ItemDes.text = "";
			PuToggle.Clear();
			Grid_Bento.GetComponent<ToggleGroup>().SetAllTogglesOff();
			nowItemIndex -= Baggage_Items.Count;
			LeftGrid();
		}

		//右侧按钮监听
		void onRightClick()
		{
            AudioManager.PlayClickEffect();

            switch (type)
			{
				case ItemType.Baggage:
					// Pages forward only if items remain past the current page. With 10 items and
					// 4 slots, index 4 checks 10 <= 8 and moves on to 8. At index 8 it checks 10
					// <= 12 and stops.
					if (BaggageData.Count <= nowItemIndex + Baggage_Items.Count)
						return;
					ItemDes.text = "";
					PuToggle.Clear();
					Grid_Bento.GetComponent<ToggleGroup>().SetAllTogglesOff();
					nowItemIndex += Baggage_Items.Count;
					LeftGrid();
					break;
				case ItemType.Bento:
					if (BentoData.Count <= nowItemIndex + Baggage_Items.Count)
						return;
					ItemDes.text = "";
					PuToggle.Clear();
					Grid_Bento.GetComponent<ToggleGroup>().SetAllTogglesOff();
					nowItemIndex += Baggage_Items.Count;
					LeftGrid();
					break;
				case ItemType.Map:
					if (MapData.Count <= nowItemIndex + Baggage_Items.Count)
						return;
					ItemDes.text = "";
					PuToggle.Clear();
					Grid_Bento.GetComponent<ToggleGroup>().SetAllTogglesOff();
					nowItemIndex += Baggage_Items.Count;
					LeftGrid();
					break;
			}
		}

		//买购物界面跳出按钮监听
		void onBuyClick()
		{
			// Currency.Minus decides the outcome through its boolean result. On failure the panel
			// is closed and nothing is added.
			if (Currency.Minus(ShowItem.Price))
			{
				//获得道具
				Items.Add(ShowItem.ID, 1);
				GameProfile.SaveProfile();
				BuyItem.gameObject.SetActive(false);
				//界面提示购买成功
				wMsg.ShowMsg("购买信息", "购买成功");
				//刷新蒲公英
				SetGold();
				// Redraws only the bought slot, so its Notice mark reflects the new ownership.
				SetItem(SelectItem, Gitem);
			}
			else
			{
				wMsg.ShowMsg("购买信息", "您的蒲公英数量不足");
				BuyItem.gameObject.SetActive(false);
			}

		}

		//不买跳出按钮监听
		void onNoBuyClick()
		{
			BuyItem.gameObject.SetActive(false);
		}

		//切换TAB
		void ToggleBentoChange(bool isOn)
		{
			if (WinState == WindowsState.Busy) return;
			// Only the toggle turning on does work; the one turning off in the same group change
			// returns here.
			if (!isOn)
				return;

            AudioManager.PlayClickEffect();
            ItemDes.text = "";
			PuToggle.Clear();
			SetBentoGroup();
		}
		void ToggleBaggageChange(bool isOn)
		{
			if (WinState == WindowsState.Busy) return;
			if (!isOn)
				return;
			ItemDes.text = "";
			PuToggle.Clear();
			// SetBaggageGroup plays the click sound itself, except on its first call.
			SetBaggageGroup();
		}
		void ToggleMapChange(bool isOn)
		{
			if (WinState == WindowsState.Busy) return;
			if (!isOn)
				return;

            AudioManager.PlayClickEffect();

            ItemDes.text = "";
			PuToggle.Clear();
			SetMapGroup();
		}

		/// <summary>
		/// 显示道具状况（点击开关触发）
		/// </summary>
		/// <param name="toggle"></param>
		void SelectItems(Toggle toggle)
		{
			if (WinState == WindowsState.Busy) return;
			if (!toggle.isOn)
				return;

			int index = toggle.gameObject.transform.GetSiblingIndex();
			// Clicking a slot past the end of the list clears the selection. With 10 items at
			// index 8, slot 2 gives 10 > 9.
			if (nowItemIndex + index > nowItemData.Count - 1)
			{
				PuToggle.Clear();
				ItemDes.text = "";
				return;
			}
			
			switch (type)
			{
				case ItemType.Baggage:	//行李
					// The first turn-on of a slot remembers it in PuToggle and shows its
					// description. A later turn-on of that same toggle, with no other slot picked
					// in between, confirms it and may open the buy panel.
					if (PuToggle.Contains(toggle))
					{
						SelectItem = nowItemIndex + index;
						Gitem = Baggage_Items[index];
						ShowItem = BaggageData[nowItemIndex + index];
						SetSelectItem(Baggage_Items[index], BaggageData[nowItemIndex + index]);
					}
					else
					{
						PuToggle.Clear();
						PuToggle.Add(toggle);
						// Descriptions hold a literal backslash-n sequence, which is turned into a
						// real newline here.
						ItemDes.text = GameData.Data.Item[BaggageData[nowItemIndex + index].ID].Des.Replace("\\n", "\n");
					}
					break;
				case ItemType.Bento:	//便当
					if (PuToggle.Contains(toggle))
					{
						SelectItem = nowItemIndex + index;
						Gitem = Baggage_Items[index];
						ShowItem = BentoData[nowItemIndex + index];
						SetSelectItem(Baggage_Items[index], BentoData[nowItemIndex + index]);
					}
					else
					{
						PuToggle.Clear();
						PuToggle.Add(toggle);
						ItemDes.text = GameData.Data.Item[BentoData[nowItemIndex + index].ID].Des.Replace("\\n", "\n");
					}
					break;
				case ItemType.Map:	//地图
					if (PuToggle.Contains(toggle))
					{
						SelectItem = nowItemIndex + index;
						Gitem = Baggage_Items[index];
						ShowItem = MapData[nowItemIndex + index];
						SetSelectItem(Baggage_Items[index], MapData[nowItemIndex + index]);
					}
					else
					{
						PuToggle.Clear();
						PuToggle.Add(toggle);
						ItemDes.text = GameData.Data.Item[MapData[nowItemIndex + index].ID].Des.Replace("\\n", "\n");
					}
					break;
			}
            
        }

		/// <summary>
		/// 便当分组
		/// </summary>
		void SetBentoGroup()
		{
			type = ItemType.Bento;
			// A tab switch always goes back to page 0 and drops any pending selection.
			nowItemIndex = 0;
			nowItemsList = Baggage_Items;
			nowItemData = BentoData;
			Grid_Bento.GetComponent<ToggleGroup>().SetAllTogglesOff();
			PuToggle.Clear();
			for (int i = 0; i < Baggage_Items.Count; i++)
			{
				// Slots beyond the list are hidden. For example, 2 items with 4 slots shows slots
				// 0 and 1 and hides 2 and 3. LeftGrid never reactivates slots, but paging only
				// moves when a list is longer than one page, and then all slots are active.
				if (i <= BentoData.Count - 1)
				{
					SetItem(nowItemIndex + i, Baggage_Items[i]);
					Baggage_Items[i].transform.gameObject.SetActive(true);
				}
				else
				{
					Baggage_Items[i].transform.gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// 背包分组
		/// </summary>
		void SetBaggageGroup()
		{
			type = ItemType.Baggage;
			nowItemIndex = 0;
			nowItemData = BaggageData;
			// The first call, made when the store first opens, plays no click sound; later calls
			// do.
			if (!isFirst)
			{
                AudioManager.PlayClickEffect();
			}
			else
			{
				isFirst = false;
			}
			Grid_Bento.GetComponent<ToggleGroup>().SetAllTogglesOff();
			PuToggle.Clear();
			for (int i = 0; i < Baggage_Items.Count; i++)
			{
				if (i <= BaggageData.Count - 1)
				{
					SetItem(nowItemIndex + i, Baggage_Items[i]);
					Baggage_Items[i].transform.gameObject.SetActive(true);
				}
				else
				{
					Baggage_Items[i].transform.gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// 地图分组
		/// </summary>
		void SetMapGroup()
		{
			type = ItemType.Map;
			nowItemIndex = 0;
			nowItemData = MapData;
			Grid_Bento.GetComponent<ToggleGroup>().SetAllTogglesOff();
			PuToggle.Clear();
			for (int i = 0; i < Baggage_Items.Count; i++)
			{
				if (i <= MapData.Count - 1)
				{
					SetItem(nowItemIndex + i, Baggage_Items[i]);
					Baggage_Items[i].transform.gameObject.SetActive(true);
				}
				else
				{
					Baggage_Items[i].transform.gameObject.SetActive(false);
				}
			}
        }

		/// <summary>
		///  选中道具显示购买选项
		/// </summary>
		/// <param name="item"></param>
		/// <param name="xItem"></param>
		void SetSelectItem(GameObject item, XItem xItem)
		{
			// The buy panel opens unless the item is already owned and its Durability is 0.
			// SetItem marks that same case with the Notice image.
			if (GameProfile.Profile.Item.ContainsKey(xItem.ID.ToString()))
			{
				if (GameData.Data.Item[xItem.ID].Durability != 0)
				{
					BuyItem.gameObject.SetActive(true);
				}
			}
			else
			{
				BuyItem.gameObject.SetActive(true);
			}
		}

		void LeftGrid()
		{
			// Every slot is blanked first, so slots past the end of the last page stay empty. With
			// 10 items at index 8, slots 0 and 1 are filled and 2 and 3 stay blank.
			for (int i = 0; i < Baggage_Items.Count; i++)
			{
				ResetItem(Baggage_Items[i]);
			}
			switch (type)
			{
				case ItemType.Baggage: //行李
					//设置
					for (int i = 0; i <= Baggage_Items.Count - 1; i++)
					{
						if (BaggageData.Count < nowItemIndex + i + 1)
						{

						}
						else
							SetItem(nowItemIndex + i, Baggage_Items[i]);
					}
					break;
				case ItemType.Bento: //便当
					for (int i = 0; i <= Baggage_Items.Count - 1; i++)
					{
						if (BentoData.Count < nowItemIndex + i + 1)
						{

						}
						else
							SetItem(nowItemIndex + i, Baggage_Items[i]);
					}
					break;
				case ItemType.Map: //地图
					for (int i = 0; i <= Baggage_Items.Count - 1; i++)
					{
						if (MapData.Count < nowItemIndex + i + 1)
						{

						}
						else
							SetItem(nowItemIndex + i, Baggage_Items[i]);
					}
					break;
			}
		}

		void ResetItem(GameObject item)
		{
			Image ItemIco = item.transform.Find("Item").GetComponent<Image>();
			Image ItemNoti = item.transform.Find("Notice").GetComponent<Image>();
			Text lblPrice = item.transform.Find("lblPrice").GetComponent<Text>();
			Text lblName = item.transform.Find("lblName").GetComponent<Text>();
			// Fading the icon's alpha to 0 hides it without deactivating the slot, so the slot
			// keeps its toggle.
			ItemIco.color = new Color(1, 1, 1, 0);
			ItemNoti.gameObject.SetActive(false);
			lblPrice.text = "";
			lblName.text = "";
		}

		/// <summary>
		/// index is an absolute position in the active list, not a slot number. The Notice image
		/// shows only for owned items whose Durability is 0.
		/// </summary>
		void SetItem(int index, GameObject item)
		{
			Image ItemIco = item.transform.Find("Item").GetComponent<Image>();
			Image ItemNoti = item.transform.Find("Notice").GetComponent<Image>();
			Text lblPrice = item.transform.Find("lblPrice").GetComponent<Text>();
			Text lblName = item.transform.Find("lblName").GetComponent<Text>();
			switch (type)
			{
				case ItemType.Baggage:
					//标记为N
					int Bag_ID = BaggageData[index].ID;
					if (GameProfile.Profile.Item.ContainsKey(Bag_ID.ToString()))
					{
						if (GameData.Data.Item[Bag_ID].Durability == 0)
						{
							ItemNoti.transform.gameObject.SetActive(true);
						}
						else
						{
							ItemNoti.transform.gameObject.SetActive(false);
						}
					}
					else
					{
						ItemNoti.transform.gameObject.SetActive(false);
					}
					lblPrice.text = GameData.Data.Item[BaggageData[index].ID].Price.ToString();
					lblName.text = GameData.Data.Item[BaggageData[index].ID].Name;
					TImage.SetSprite(ItemIco, GameData.Data.Item[BaggageData[index].ID].IconID.ToString(), "Item");
					break;
				case ItemType.Bento:
					//标记为N
					int Bento_ID = BentoData[index].ID;

					if (GameProfile.Profile.Item.ContainsKey(Bento_ID.ToString()))
					{
						if (GameData.Data.Item[Bento_ID].Durability == 0)
						{
							ItemNoti.transform.gameObject.SetActive(true);
						}
						else
						{
							ItemNoti.transform.gameObject.SetActive(false);
						}
					}
					else
					{
						ItemNoti.transform.gameObject.SetActive(false);
					}
					lblPrice.text = GameData.Data.Item[BentoData[index].ID].Price.ToString();
					lblName.text = GameData.Data.Item[BentoData[index].ID].Name;
					TImage.SetSprite(ItemIco, GameData.Data.Item[BentoData[index].ID].IconID.ToString(), "Item");
					break;
				case ItemType.Map:
					//标记为N
					int Map_ID = MapData[index].ID;

					if (GameProfile.Profile.Item.ContainsKey(Map_ID.ToString()))
					{
						if (GameData.Data.Item[Map_ID].Durability == 0)
						{
							ItemNoti.transform.gameObject.SetActive(true);
						}
						else
						{
							ItemNoti.transform.gameObject.SetActive(false);
						}
					}
					else
					{
						ItemNoti.transform.gameObject.SetActive(false);
					}
					lblPrice.text = GameData.Data.Item[MapData[index].ID].Price.ToString();
					lblName.text = GameData.Data.Item[MapData[index].ID].Name;
					TImage.SetSprite(ItemIco, GameData.Data.Item[MapData[index].ID].IconID.ToString(), "Item");
					break;
			}
		}

	}
}
