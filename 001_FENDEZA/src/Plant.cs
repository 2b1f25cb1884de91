/*
 * Keeps crops in the profile's Crop dictionary, keyed by the land index as a string, and updates
 * the crop and courtyard views to match. A crop's growth stage comes from the minutes since
 * planting, split into three equal steps. Only a crop at the top stage can be harvested, and each
 * harvest uses one of its times; the last harvest pays out the seed's output and removes the crop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FENDEZA
{
    public class Plant
    {
        static int stateCount = 3;

        public static void PlantCrop(int seedID, int landIndex)
        {
            if (GameProfile.Profile.Crop.ContainsKey(landIndex.ToString()))
            {
                Debug.Log("已有作物");
                return;
            }

            Crop crop = new Crop(seedID, System.DateTime.Now);
            GameProfile.Profile.Crop.Add(landIndex.ToString(), crop);
            GameProfile.SaveProfile();

            // Calls the view-only overload so the newly stored crop is shown.
            PlantCrop(landIndex);
        }

        public static void HarvestCrop(int landIndex)
        {
            if (!GameProfile.Profile.Crop.ContainsKey(landIndex.ToString()))
            {
                Debug.Log("没有作物");
                return;
            }

            Crop crop = GameProfile.Profile.Crop[landIndex.ToString()];

            if (!isMature(crop))
                return;

            if (crop.times <= 0)
                return;


            Presenter<wCourtyardView>._view.HarvestCrop(landIndex);

            // Only the final harvest pays Currency and frees the land; earlier harvests just save
            // the lowered count.
            crop.times--;
            if (crop.times <= 0)
            {
                int seedID = GameProfile.Profile.Crop[landIndex.ToString()].seedID;
                XSeed data = GameData.Data.Seed[seedID];
                Currency.Add(data.OutPut);
                Presenter<wMenuView>._view.SetCurrency();
                GameProfile.Profile.Crop.Remove(landIndex.ToString());
                GameProfile.SaveProfile();
            }
            else
                GameProfile.SaveProfile();

        }

        public static void SetCrop(int landIndex)
        {
            Presenter<wCropView>._view.SetCropNotice(landIndex);
            Presenter<wCourtyardView>._view.SetCrop(landIndex);
        }


        /// <summary>
        /// 仅用于初始化时调用
        /// </summary>
        /// <param name="landIndex"></param>
        public static void PlantCrop(int landIndex)
        {
            Presenter<wCropView>._view.SetCropNotice(landIndex);
            Presenter<wCourtyardView>._view.PlantCrop(landIndex);
        }
        public static bool isMature(Crop crop)
        {
            int state = GetCropState(crop);

            // stateCount is the top stage returned by GetCropState.
            if (state == stateCount)
                return true;

            return false;
        }

        public static int GetCropState(Crop crop)
        {
            XSeed data = GameData.Data.Seed[crop.seedID];
            TimeSpan t = System.DateTime.Now - crop.plantTime;

            int mature = data.Mature;

            int space = mature / stateCount;

            // With Mature 90, space is 30, so 45 minutes gives stage 1, and anything from 90
            // minutes up is capped at 3. Integer division drops remainders, so Mature 100 gives
            // space 33 and full growth at 99 minutes.
            return (int)t.TotalMinutes / space >= stateCount ? stateCount : (int)t.TotalMinutes / space;
        }
    }
}
