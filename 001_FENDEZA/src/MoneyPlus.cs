/*
 * Counts the dew drops waiting in the courtyard from the time since the stored MoneyTime and
 * spawns that many prefabs. Each collected drop pays currency and pushes MoneyTime later. Init
 * must run first, since CalculateMoney and SaveMoney read the static fields it fills from the
 * profile and DewConfig.
 */
using System;
using UnityEngine;
namespace FENDEZA {
    public class MoneyPlus
    {
        public static DateTime MoneyTime;
        public static int MoneyDuration;
        public static int MoneyMins;
        public static int MoneyTimes;
        public static int MoneyNums;
        public static int MoneyMax;
        public static int MoneySingle;

        public static void Init()
        {
            MoneyTime = GameProfile.Profile.MoneyTime;
            MoneyDuration = Convert.ToInt32(GameData.Data.DewConfig["TotalTime"].Value);
            MoneyTimes = Convert.ToInt32(GameData.Data.DewConfig["DewTime"].Value);
            MoneyNums = Convert.ToInt32(GameData.Data.DewConfig["DewNum"].Value);
            MoneyMax = Convert.ToInt32(GameData.Data.DewConfig["TotalValue"].Value);
            MoneySingle = Convert.ToInt32(GameData.Data.DewConfig["DewValue"].Value);
            MoneyMins = Convert.ToInt32(Math.Ceiling((DateTime.Now - MoneyTime).TotalMinutes));
        }


        public static void CalculateMoney()
        {
            Init();
            if (MoneyMins < MoneyDuration)
            {
                // Integer division: MoneyMins 25 with DewTime 10 spawns 2 drops. At TotalTime or
                // more, DewNum drops are spawned instead.
                LoadPrefab(MoneyMins / MoneyTimes);
            }
            else
            {
                LoadPrefab(MoneyNums);
            }
            SaveMoney();
        }

        public static void HaveMoney(GameObject go)
        {
             
            Currency.AddAndSave(MoneySingle);
            TResource.Destory(go);
            // Moving the start 10 minutes later lowers the next computed MoneyMins by 10, and so
            // lowers the drop count derived from it.
            MoneyTime = MoneyTime.AddMinutes(10);
            Debug.Log("收取单个露珠时间======================" + MoneyTime);
            GameProfile.Profile.MoneyTime = MoneyTime;
            GameProfile.SaveProfile();
        }

        /// <summary>
        /// Spawns at most count drops, one per Dewdrops entry in table order. A count of 0 or less
        /// spawns none, and a count above the table size is capped by the table.
        /// </summary>
        public static void LoadPrefab(int count)
        {
            for(int i = 0; i < GameData.Data.Dewdrops.Count; i++)
            {
                if(i>count - 1)return;
                string path = GameData.Data.Dewdrops[i].Route;
                // The Route must name a child of the courtyard view, or parent is null and the
                // instantiation that follows fails.
                Transform parent = wCourtyardView.wCour.transform.Find(path);
                GameObject money = TResource.LoadAndInstantiate(parent.transform, 
                    "FX_shuizhu", "FX_shuizhu");
                // Position and Z rotation come from the same Dewdrops row and are local to the
                // parent found by Route.
                money.transform.localPosition = new Vector3(GameData.Data.Dewdrops[i].X, GameData.Data.Dewdrops[i].Y, GameData.Data.Dewdrops[i].Z);
                money.transform.localEulerAngles = new Vector3(0, 0, GameData.Data.Dewdrops[i].Angle);
            }
        }

        public static void SaveMoney()
        {
            // Strictly greater, so nothing is reset when MoneyMins equals MoneyDuration. The reset
            // places the start one hour back, so the next count begins from about 60 elapsed
            // minutes.
            if (MoneyMins > MoneyDuration)
            {
                MoneyTime = DateTime.Now.AddHours(-1);
                GameProfile.Profile.MoneyTime = MoneyTime;
                GameProfile.SaveProfile();
            }
        }
    }
}
