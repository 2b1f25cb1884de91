/*
 * Lets the player choose a seed to plant on the land at landIndex. GetSeedData lists the owned
 * seed items, SetSeedGroup shows a page of three starting at nowSeedIndex, and the arrow buttons
 * move that page by three. Pressing a slot's plant button takes one of that seed from the profile,
 * saves, calls Plant.PlantCrop for the stored land and hides the window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
namespace FENDEZA
{
    public class wPlantView : View
	{
		private Button Button_Left;
		private Button Button_Right;
		private Button Btn_Exit;
		private GameObject Grid_Seed;

		private List<GameObject> Seed_Items = new List<GameObject>();
		/// <summary>
		/// Filled by GetSeedData; SetSeedGroup and onPlantClick index into it starting at
		/// nowSeedIndex.
		/// </summary>
		public List<Item> SeedData = new List<Item>();

		/// <summary>
		/// Index in SeedData of the first seed on the page; it moves in steps of seedCount.
		/// </summary>
		public int nowSeedIndex;
		/// <summary>
		/// Slots per page; SetSeedGroup indexes Seed_Items up to this count, so the grid needs at
		/// least this many children.
		/// </summary>
		private const int seedCount = 3;


		//选中土地索引
		public static int landIndex;

		public wPlantView()
		{

		}

		#region Override
		public override void Init(GameObject view)
		{
			base.Init(view);
			Btn_Exit = _view.transform.Find("Btn_Exit").GetComponent<Button>();
			Button_Left = _view.transform.Find("Button_Left").GetComponent<Button>();
			Button_Right = _view.transform.Find("Button_Right").GetComponent<Button>();
			Grid_Seed = _view.transform.Find("Grid_Seed").gameObject;
			InitPlant();
		}
		#endregion

		/// <summary>
		/// Collects owned seeds with a count above zero, meaning items whose ItemType is 5. When an
		/// item is missing from GameData, it is removed from the profile and the scan goes on.
		/// The page starts again at the first seed.
		/// </summary>
		public void GetSeedData()
		{
			SeedData.Clear();
			nowSeedIndex = 0;
			List<Item> items = GameProfile.Profile.Items;
			for (int i = 0; i < items.Count; i++)
			{
				Item item = items[i];
				//判断物品数据是否包含该数据
				if (!GameData.Data.Item.ContainsKey(item.ID))
				{
					GameProfile.Profile.Item.Remove(item.ID.ToString());
					continue;
				}
				if (item.Count == 0) continue;
				if (GameData.Data.Item[item.ID].ItemType == 5)
				{
					SeedData.Add(item);
				}
			}
		}

		public void InitPlant()
		{
			SetBtnEvent();
			InitSeedItems();
		}
		public void ResetPlant()
		{

		}

		private void SetBtnEvent()
		{
			Btn_Exit.onClick.AddListener(onExitClick);
			Button_Left.onClick.AddListener(onLeftClick);
			Button_Right.onClick.AddListener(onRightClick);
		}
		private void InitSeedItems()
		{
			nowSeedIndex = 0;
			foreach (Transform child in Grid_Seed.transform)
			{
				// The index is computed at click time, so the button plants from the page shown
				// then, e.g. the third slot with nowSeedIndex 3 plants SeedData[5].
				child.Find("Button_Plant").GetComponent<Button>().onClick.AddListener(() =>
				{
					onPlantClick(child.gameObject, nowSeedIndex + child.GetSiblingIndex());
				});
				Seed_Items.Add(child.gameObject);
			}
		}
		public void SetSeedGroup()
		{
			for (int i = 0; i < Seed_Items.Count; i++)
			{
				ResetSeed(Seed_Items[i]);
			}
			for (int i = 0; i <= seedCount - 1; i++)
			{
				// Slots past the end of SeedData are deactivated; e.g. with 4 seeds on the second
				// page (nowSeedIndex 3), only the first slot stays in use.
				if (SeedData.Count < nowSeedIndex + i + 1)
				{
					Seed_Items[i].SetActive(false);
					continue;
				}
				else
				{
					// A slot whose seed count is zero or less keeps the empty look from ResetSeed.
					if (SeedData[nowSeedIndex + i].Count <= 0)
					{
						continue;
					}
					SetSeed(nowSeedIndex + i, Seed_Items[i]);
				}
			}
		}
		private void SetSeed(int index, GameObject item)
		{
			int ID = SeedData[index].ID;
			Image image = item.transform.Find("Image").GetComponent<Image>();
			Text num = item.transform.Find("Num").GetComponent<Text>();
			Text name = item.transform.Find("Name").GetComponent<Text>();
			// The icon and name come from the Seed table keyed by item ID, while the count comes
			// from the profile item.
			int iconID = GameData.Data.Seed[ID].IconID;
			TImage.SetSprite(image, iconID.ToString(), "Item", 1f, true);

			name.text = GameData.Data.Seed[ID].Name;
			num.text = SeedData[index].Count.ToString();

			// Reactivates slots that an earlier, shorter page turned off.
			item.SetActive(true);
		}

		private void ResetSeed(GameObject item)
		{
			item.transform.Find("Image").GetComponent<Image>().color = new Color(1, 1, 1, 0);
			item.transform.Find("Num").GetComponent<Text>().text = string.Empty;
			item.transform.Find("Name").GetComponent<Text>().text = string.Empty;
		}






		private void onRightClick()
		{
			AudioManager.PlayClickEffect();
			// E.g. 7 seeds allow nowSeedIndex 0, 3 and 6; from 6, the check 7 <= 9 stops any
			// further paging.
			if (SeedData.Count <= nowSeedIndex + seedCount) return;
			nowSeedIndex += seedCount;
			SetSeedGroup();
		}
		private void onLeftClick()
		{
			AudioManager.PlayClickEffect();
			if (nowSeedIndex < seedCount) return;
			nowSeedIndex -= seedCount;
			SetSeedGroup();
		}
		private void onPlantClick(GameObject seedItem, int index)
		{
			int ID = SeedData[index].ID;
			AudioManager.PlayClickEffect();
			// One seed is removed through the profile's keyed Item entry before the profile is
			// saved and the crop is planted.
			GameProfile.Profile.Item[ID.ToString()].Count--;
			GameProfile.SaveProfile();
			Plant.PlantCrop(ID, landIndex);
			WindowsController.HideWin("wPlant");
		}
		private void onExitClick()
		{
			WindowsController.HideWin("wPlant");
		}

	}
}
