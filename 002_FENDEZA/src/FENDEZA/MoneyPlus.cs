/*
 * Spawns collectable drops in the courtyard based on the time since the last collection, and pays
 * currency when a drop is clicked. Init reads the last collection time from the profile and the
 * amounts from DewConfig. CalculateMoney turns the elapsed minutes into a drop count for
 * LoadPrefab, and SaveMoney may then reset the clock. HaveMoney reads static fields that Init
 * fills, so Init must run first.
 */
using System;
using UnityEngine;


namespace FENDEZA
{
    public class MoneyPlus
    {

        // 上次电的时间
        public static DateTime MoneyTime;
        // 电产出购的总时长
        public static int MoneyDuration;
        // 间隔总时间
        public static int MoneyMins;
        // 生产速度
        public static int MoneyTimes;

        /// <summary>
        /// Number of drops spawned once the whole production span has passed.
        /// </summary>
        public static int MoneyNums;
        // 电的产出证书 如 60毫克
        public static int MoneyMax;
        // 电的产出的具体个数 如 60r
        public static int MoneySingle;

        public static void Init()
        {
            MoneyTime = GameProfile.Profile.MoneyTime;
            MoneyDuration = Convert.ToInt32(GameData.Data.DewConfig["TotalTime"].Value);
            MoneyTimes = Convert.ToInt32(GameData.Data.DewConfig["DewTime"].Value);
            MoneyNums = Convert.ToInt32(GameData.Data.DewConfig["DewNum"].Value);
            MoneyMax = Convert.ToInt32(GameData.Data.DewConfig["TotalValue"].Value);
            MoneySingle = Convert.ToInt32(GameData.Data.DewConfig["DewValue"].Value);
            // Elapsed minutes, rounded up: 34.1 minutes gives 35.
            MoneyMins = Convert.ToInt32(Math.Ceiling((DateTime.Now - MoneyTime).TotalMinutes));
        }


        /// <summary>
        /// 电的计算生成
        /// </summary>
        public static void CalculateMoney()
        {
            Init();
            // Before the full span has passed, one drop is made per MoneyTimes minutes, by integer
            // division: 35 minutes at 10 minutes per drop gives 3. At or past the span, the count
            // is MoneyNums.
            if (MoneyMins >= MoneyDuration)
            {
                LoadPrefab(MoneyNums);

            }
            else
            {
                LoadPrefab(MoneyMins / MoneyTimes);

            }
            SaveMoney();
        }

        /// <summary>
        /// 点击得到电
        /// </summary>
        public static void HaveMoney(GameObject go)
        {
            //特效
            TResource.LoadAndInstantiate(go.transform, "FX_DianJi", "FX_DianJi");
            Currency.AddAndSave(MoneySingle);
            // Moves the last collection time 10 minutes later, which shortens the elapsed time
            // that the next CalculateMoney sees.
            MoneyTime = MoneyTime.AddMinutes(10);
            // 露珠倒计时时间更改
            Debug.Log("收取单个露珠时间======================" + MoneyTime);
            GameProfile.Profile.MoneyTime = MoneyTime;
            GameProfile.SaveProfile();
            GameObject.Destroy(go, 0.5f);
        }

        /// <summary>
        /// 往院子里生成可获得电的水珠
        /// </summary>
        /// <param name="count"></param>
        public static void LoadPrefab(int count)
        {
            // Drop count is also capped by the number of Dewdrops spawn points; when count is zero
            // or less, nothing spawns.
            for (int i = 0; i < GameData.Data.Dewdrops.Count; i++)
            {
                //根据保存的露珠数生成背包中露珠的数量
                if (i > count - 1)
                {
                    return;
                }
                //生成对应的父节点
                string route = GameData.Data.Dewdrops[i].Route;
                // Each row's Route is a child path under the courtyard view's transform. The drop
                // is placed at the row's local X, Y, Z and turned about Z by the row's Angle.
                Transform parent = wCourtyardView.wCour.transform.Find(route);
                GameObject money = TResource.LoadAndInstantiate(parent.transform, "FX_shuizhu", "FX_shuizhu");
                money.transform.localPosition = new Vector3(GameData.Data.Dewdrops[i].X, GameData.Data.Dewdrops[i].Y, GameData.Data.Dewdrops[i].Z);
                money.transform.localEulerAngles = new Vector3(0, 0, GameData.Data.Dewdrops[i].Angle);
            }
        }



        /// <summary>
        /// 保存露珠相关数据
        /// </summary>
        public static void SaveMoney()
        {
            // The clock resets only when elapsed minutes strictly exceed the span. It resets to
            // one hour ago, so the next Init measures about 60 minutes.
            if (MoneyMins > MoneyDuration)
            {
                MoneyTime = DateTime.Now.AddHours(-1);
                GameProfile.Profile.MoneyTime = MoneyTime;
                GameProfile.SaveProfile();
            }
        }
    }
}
