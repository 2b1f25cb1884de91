/*
 * Brings a saved behaviour up to the present each time CalculateBehaviour runs. Init loads the
 * behaviour, its start time, its duration and its trip setup from the profile, and turns the time
 * since the start into whole minutes. The loop ends each behaviour whose duration has fully
 * passed, settling trips through the Trip class, and draws the next behaviour by weight. Queued
 * notices go to wNotice, and SaveBehaviour writes the static fields back to the profile.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FENDEZA
{
    public class Behaviour
    {
        private static EBehavior Behavior;//行为类型
        private static DateTime BehaviorTime;//行为时间
        private static int BehaviorDuration;//行为持续时间
        private static TripConfig TripConfig;//旅行配置
        /// <summary>
        /// Whole minutes still to be settled. Math.Ceiling counts a started minute as a full one,
        /// so 90.2 elapsed minutes gives 91.
        /// </summary>
        private static double Minutes;//时间差
        private static List<Notice> BehaviorNotice = new List<Notice>();

        /// <summary>
        /// 数据初始化
        /// </summary>
        public static void Init()
        {
            Behavior = GameProfile.Profile.Behavior;
            BehaviorTime = GameProfile.Profile.BehaviorTime;
            BehaviorDuration = GameProfile.Profile.BehaviorDuration;
            TripConfig = GameProfile.Profile.TripConfig;

            //计算时间差
            Minutes = Math.Ceiling((DateTime.Now - BehaviorTime).TotalMinutes);
        }

        /// <summary>
        /// 计算行为
        /// </summary>
        public static void CalculateBehaviour()
        {
            Init();
            //清空行为通知
            BehaviorNotice.Clear();

            // Each pass ends the current behaviour and starts a new one while the leftover minutes
            // cover its duration. For example, 130 minutes against a 60-minute behaviour leaves
            // 70. If the next draw lasts 40, 30 are left. A following 50-minute draw then stops
            // the loop.
            while (true)
            {
                if (Minutes < BehaviorDuration)
                {
                    break;
                }
                else if (Trip.GetTripEquipment().Bento == 0)
                {
                    // When Trip.GetTripEquipment() shows a Bento of 0, a call settles only one
                    // finished behaviour, however many minutes are left.
                    Minutes -= BehaviorDuration;
                    // EndBehaviour must run before GenerateBehaviour. It reads Behavior and
                    // TripConfig of the behaviour that just finished, and GenerateBehaviour
                    // overwrites both.
                    EndBehaviour();
                    GenerateBehaviour();
                    break;
                }
                else
                {
                    Minutes -= BehaviorDuration;
                    EndBehaviour();
                    GenerateBehaviour();
                }
            }
            Result();
        }




        /// <summary>
        /// 行为生成
        /// </summary>
        private static void GenerateBehaviour()
        {
            var behaviors = GameData.Data.Behaviors;
            // The weights follow the row order of GameData.Data.Behaviors, so the drawn index is
            // cast straight to EBehavior. The row order must therefore match the enum values, and
            // the log line below indexes Behaviors the same way.
            var weights = new List<float>();
            for (int i = 0; i < behaviors.Count; i++)
            {
                weights.Add(behaviors[i].Value);
            }

            //是否可以出门
            do
            {
                // Draws again whenever Trip comes up while the profile's IsCanTrip is false.
                Behavior = (EBehavior)TRandom.GetRandomValueIndex(weights);

            } while (GameProfile.Profile.IsCanTrip == false && Behavior == EBehavior.Trip);


            switch (Behavior)
            {
                case EBehavior.Trip:
                    GenerateTrip();
                    break;
                default:
                    GenerateCommon();
                    break;
            }

            Debug.Log("行为:" + GameData.Data.Behaviors[(int)Behavior].ID + "\r\n" +
                      "行为持续时间:" + BehaviorDuration + "\r\n" +
                      "行为开始时间:" + BehaviorTime);
        }

        private static void GenerateCommon()
        {
            //找出最大值和最小值
            int min = 0;
            int max = 0;
            min = (int)GameData.Data.BehaviorConfig["BTimeDw"].Value;
            max = (int)GameData.Data.BehaviorConfig["BTimeUp"].Value;

            BehaviorTime = DateTime.Now;
            BehaviorDuration = TRandom.GetRandomInt(min, max);
        }

        /// <summary>
        /// 旅行行为生成
        /// </summary>
        private static void GenerateTrip()
        {
            //找出最大值和最小值
            int min = 0;
            int max = 0;
            // Keeps the config returned by Trip.ConsumeTripEquipment. EndTrip and SaveBehaviour
            // use this TripConfig after the trip ends.
            TripConfig = Trip.ConsumeTripEquipment();

            if (TripConfig.Bento == 0)
            {
                min = (int)GameData.Data.BehaviorConfig["TripTimeDw"].Value;
                max = (int)GameData.Data.BehaviorConfig["TripTimeUp"].Value;
            }
            else
            {
                // Bento holds the equipment ID, which is the key of the Equipment table.
                min = GameData.Data.Equipment[TripConfig.Bento].TripTimeDw;
                max = GameData.Data.Equipment[TripConfig.Bento].TripTimeUp;
            }

            BehaviorDuration = TRandom.GetRandomInt(min, max);
            BehaviorTime = DateTime.Now;



            BehaviorNotice.Add(new Notice("出门旅行了"));
        }

        /// <summary>
        /// 行为结束
        /// </summary>
        private static void EndBehaviour()
        {
            switch (Behavior)
            {
                case EBehavior.Trip:
                    EndTrip();
                    break;
                default:
                    EndCommon();
                    break;
            }
        }

        /// <summary>
        /// 普通行为结算
        /// </summary>
        private static void EndCommon()
        {
            Debug.Log("行为结束:" + Behavior);
        }

        /// <summary>
        /// 结算旅行日志
        /// </summary>
        private static void EndTrip()
        {
            BehaviorNotice.Add(new Notice("旅行结束了"));
            // Rebuilds the trip from the saved TripConfig. ConfirmTimes runs before trip.Times
            // sets the loop count, and each leg picks destination, environment, gain and card in
            // that order.
            Trip trip = new Trip(TripConfig);
            trip.ConfirmTimes();
            for (int i = 1; i <= trip.Times; i++)
            {
                trip.ConfirmDestination();
                trip.ConfirmEnvironment();
                trip.ConfirmGain();
                trip.ConfirmCard();
                Debug.Log("=============");
            }
            Debug.Log("=============旅行结束=============");
            trip.TripEnd();
            if (trip.Cards.Count != 0)
            {
                //提示的结果
                BehaviorNotice.Add(new Notice(trip.Cards));
            }
            if (trip.Seeds.Count != 0 || trip.MysItems.Count != 0)
            {
                //提示的结果
                BehaviorNotice.Add(new Notice(trip.Seeds, trip.MysItems));
            }
        }


        /// <summary>
        /// 行为结果提示
        /// </summary>
        private static void Result()
        {
            if (BehaviorNotice.Count != 0)
            {
                wNotice.AddNotice(BehaviorNotice);
            }
            BehaviorNotice.Clear();
            SaveBehaviour();
        }

        /// <summary>
        /// 行为数据保存
        /// </summary>
        public static void SaveBehaviour()
        {
            // Writes whatever the static fields hold, so it only makes sense after Init has loaded
            // them. SaveProfile then persists the profile.
            GameProfile.Profile.Behavior = Behavior;
            GameProfile.Profile.BehaviorTime = BehaviorTime;
            GameProfile.Profile.BehaviorDuration = BehaviorDuration;
            GameProfile.Profile.TripConfig = TripConfig;
            GameProfile.SaveProfile();
        }

    }
}
