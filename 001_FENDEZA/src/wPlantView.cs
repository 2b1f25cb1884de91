/*
 * Seed picker for planting: it lists the seeds the player owns with a count above zero and shows
 * them three to a page across the grid's slots. Each slot's plant button works out its seed index
 * from the current page offset at click time, takes one of that seed from the profile, saves,
 * plants it on the land chosen through wPlant.OpenPlant and hides the window. GetSeedData must run
 * before SetSeedGroup, since the slots are filled from the list it builds.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

namespace FENDEZA
{
    public class wPlantView : View
    {
        Button Button_Left;
        Button Button_Right;
        Button Btn_Exit;
        GameObject Grid_Seed;

        List<GameObject> Seed_Items = new List<GameObject>();
        public List<Item> SeedData = new List<Item>();

        /// <summary>
        /// Index in SeedData of the seed in the first slot; it changes by seedCount per page.
        /// </summary>
        public int nowSeedIndex;
        /// <summary>
        /// SetSeedGroup fills this many slots, so the grid needs at least three children.
        /// </summary>
        private const int seedCount = 3;

        public static int landIndex;

        public override void Init(GameObject view)
        {
            base.Init(view);
            Btn_Exit = _view.transform.Find("Btn_Exit").GetComponent<Button>();
            Button_Left = _view.transform.Find("Button_Left").GetComponent<Button>();
            Button_Right = _view.transform.Find("Button_Right").GetComponent<Button>();
            Grid_Seed = _view.transform.Find("Grid_Seed").gameObject;
            InitPlant();
        }

        /// <summary>
        /// Rebuilds the list of owned seeds that have a count above zero, shown from the first
        /// page.
        /// </summary>
        public void GetSeedData()
        {
            SeedData.Clear();
            nowSeedIndex = 0;
            // Reads the profile's item list, while the removal below goes through the profile's
            // Item collection keyed by the ID as a string.
            List<Item> HadItem = GameProfile.Profile.Items;
            foreach (var itemData in HadItem)
            {
                // An item ID missing from game data is removed from the profile and the scan goes
                // on with the next item.
                if (!GameData.Data.Item.ContainsKey(itemData.ID))
                {
                    GameProfile.Profile.Item.Remove(itemData.ID.ToString());
                    continue;
                }
                if (itemData.Count == 0)
                {
                    continue;
                }

                // Only items whose game-data type is Seed are kept; SetSeed later looks the same
                // ID up in the Seed table.
                if (GameData.Data.Item[itemData.ID].ItemType != ItemType.Seed)
                {
                    continue;
                }

                SeedData.Add(itemData);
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
                child.Find("Button_Plant").GetComponent<Button>().onClick.AddListener(() =>
                {
                    // nowSeedIndex is read when the click happens, so the button follows the
                    // current page; example: on the page starting at 3, the second slot plants
                    // SeedData[4].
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
            for (int i = 0; i < seedCount; i++)
            {
                // Example with 5 seeds on the page starting at 3: slot 0 shows seed 3, slot 1
                // shows seed 4 and slot 2 is hidden.
                if (SeedData.Count < nowSeedIndex + i + 1)
                {
                    Seed_Items[i].SetActive(false);
                    continue;
                }

                // A seed with no count keeps its cleared slot and is not filled.
                if (SeedData[nowSeedIndex + i].Count <= 0)
                {
                    continue;
                }

                SetSeed(nowSeedIndex + i, Seed_Items[i]);
            }
        }

        private void SetSeed(int index, GameObject item)
        {
            int ID = SeedData[index].ID;
            Image ItemImage = item.transform.Find("Image").GetComponent<Image>();
            Text Num = item.transform.Find("Num").GetComponent<Text>();
            Text Name = item.transform.Find("Name").GetComponent<Text>();
            int IconID = GameData.Data.Seed[ID].IconID;
            TImage.SetSprite(ItemImage, IconID.ToString(), "Item", 1f, true);
            Name.text = GameData.Data.Seed[ID].Name;
            Num.text = SeedData[index].Count.ToString();
            // The slot is turned back on here, as SetSeedGroup may have hidden it on an earlier
            // page.
            item.SetActive(true);
        }

        private void ResetSeed(GameObject item)
        {
            item.transform.Find("Image").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
            item.transform.Find("Num").GetComponent<Text>().text = "";
            item.transform.Find("Name").GetComponent<Text>().text = "";
        }

        private void onRightClick()
        {
            AudioManager.PlayClickEffect();
            // Moves forward only while seeds remain beyond this page; with 5 seeds, index 0 moves
            // to 3, and at 3 it stops because 5 <= 6.
            if (SeedData.Count <= nowSeedIndex + seedCount)
            { return; }

            nowSeedIndex += seedCount;
            SetSeedGroup();
        }

        private void onLeftClick()
        {
            AudioManager.PlayClickEffect();
            // Below one page in, there is no earlier page, so index 0 stays.
            if (nowSeedIndex < seedCount)
            { return; }

            nowSeedIndex -= seedCount;
            SetSeedGroup();
        }

        private void onPlantClick(GameObject seedItem, int index)
        {
            int ID = SeedData[index].ID;
            AudioManager.PlayClickEffect();
            // One seed is taken from the profile entry keyed by the ID string and saved before the
            // crop is planted on the stored land index.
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
