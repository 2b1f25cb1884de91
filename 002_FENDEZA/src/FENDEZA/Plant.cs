/*
 * Manages crops on numbered plots, held in the profile's Crop map with the plot index as a string
 * key. Planting adds a crop stamped with the current time. A crop's growth stage comes from the
 * minutes elapsed, measured against the seed's maturity time. Harvesting is allowed only at the
 * last stage and counts down the crop's remaining harvests; when none are left, the seed's output
 * is paid and the plot is cleared.
 */
using System;
using UnityEngine;

namespace FENDEZA
{
    public class Plant
    {
        /// <summary>
        /// 播种
        /// </summary>
        /// <param name="seed"></param>
        public static void PlantCrop(int seedID, int landIndex)
        {
            // Each plot holds one crop, so planting on a plot that is already used does nothing.
            if (GameProfile.Profile.Crop.ContainsKey(landIndex.ToString()))
            {
                Debug.Log("已有作物");
                return;
            }
            Crop crop = new Crop(seedID, DateTime.Now);
            GameProfile.Profile.Crop.Add(landIndex.ToString(), crop);
            GameProfile.SaveProfile();
            PlantCrop(landIndex);
        }
        /// <summary>
        /// 收获
        /// </summary>
        /// <param name="seedID"></param>
        /// <param name="landIndex"></param>
        public static void HarvestCrop(int landIndex)
        {
            if (!GameProfile.Profile.Crop.ContainsKey(landIndex.ToString()))
            {
                Debug.Log("没有作物");
                return;
            }
            Crop crop = GameProfile.Profile.Crop[landIndex.ToString()];
            if (!isMature(crop))
            {
                return;
            }
            if (crop.times <= 0)
            {
                return;
            }

            //获取限时物品
            Presenter<wCourtyardView>._view.HarvestCrop(landIndex);
            // plantTime is not reset, so a crop with harvests left stays mature. E.g. with times
            // at 2, the first harvest saves 1, and the second pays OutPut and clears the plot.
            crop.times--;
            if (crop.times <= 0)
            {
                int seedID = GameProfile.Profile.Crop[landIndex.ToString()].seedID;
                XSeed seed = GameData.Data.Seed[seedID];
                Currency.Add(seed.OutPut);
                Presenter<wMenuView>._view.SetCurrency();
                GameProfile.Profile.Crop.Remove(landIndex.ToString());
                GameProfile.SaveProfile();
            }
            else
            {
                GameProfile.SaveProfile();
            }
        }

        public static void SetCrop(int landIndex)
        {
            Presenter<wCropView>._view.SetCropNotice(landIndex);
            Presenter<wCourtyardView>._view.SetCrop(landIndex);
        }
        public static void PlantCrop(int landIndex)
        {
            Presenter<wCropView>._view.SetCropNotice(landIndex);
            Presenter<wCourtyardView>._view.PlantCrop(landIndex);
        }

        /// <summary>
        /// Number of growth stages; a crop is mature only when it reaches the last one.
        /// </summary>
        static int stateCount = 3;
        public static bool isMature(Crop crop)
        {
            int state = GetCropState(crop);
            if (state == stateCount)
            {
                return true;
            }
            return false;
        }
        public static int GetCropState(Crop crop)
        {
            XSeed seed = GameData.Data.Seed[crop.seedID];
            TimeSpan interval = (DateTime.Now - crop.plantTime);
            var mature = seed.Mature;
            // This is integer division. Mature 90 gives 30 minutes per stage, so 45 minutes is
            // stage 1 and 100 minutes is capped at 3.
            var stateTime = mature / stateCount;
            return ((int)interval.TotalMinutes / stateTime >= stateCount) ? stateCount : (int)interval.TotalMinutes / stateTime;
        }
    }
}
