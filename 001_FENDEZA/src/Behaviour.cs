/*
 * Replays the character's timed behaviours from the saved profile. CalculateBehaviour loads the
 * stored behaviour, start time and duration through Init. While the elapsed minutes cover the
 * current duration, it ends that behaviour and rolls a new one from weighted table data. Ending a
 * trip runs its rounds and queues notices, and starting a trip consumes equipment and queues a
 * notice. All state sits in static fields shared by these methods, so Init runs before the loop,
 * and Result passes collected notices to wNotice before SaveBehaviour writes the state back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FENDEZA {

    public class Behaviour
    {
        /// <summary>
        /// Notices gathered during one CalculateBehaviour call; cleared at its start and again once
        /// Result has passed them on.
        /// </summary>
        static List<Notice > BehaviorNotice = new List<Notice>();
        static EBehavior Behavior;  //角色行为
        static DateTime BehaviorTime;  //行为开始时间
        static int BehaviorDuration; //行为持续时间
        static TripConfig TripConfig;//旅行配置

        /// <summary>
        /// Elapsed whole minutes not yet used up by replayed behaviours; Init sets it and the loop
        /// subtracts each finished duration.
        /// </summary>
        static double Minutes;//持续时间

        /// <summary>
        /// 初始化行为
        /// </summary>
        public static void Init()
        {
            Behavior = GameProfile.Profile.Behavior;
            BehaviorTime = GameProfile.Profile.BehaviorTime;
            BehaviorDuration = GameProfile.Profile.BehaviorDuration;
            TripConfig = GameProfile.Profile.TripConfig;
            // Rounds up, so a partial minute counts: 59.2 elapsed minutes give 60, which finishes
            // a 60-minute behaviour.
            Minutes = Math.Ceiling((DateTime.Now - BehaviorTime).TotalMinutes);
            
        }
        /// <summary>
        /// 计算行为
        /// </summary>
        public static void CalculateBehaviour()
        {
            Init();
            BehaviorNotice.Clear();
            // Example: Minutes 130 and duration 60. Since 130 is not below 60, Minutes drops to 70
            // and a new behaviour is rolled. If that one lasts 45, the next pass leaves 25, and a
            // following roll of 30 stops the loop because 25 is below 30.
            while (true)
            {
                if (Minutes < BehaviorDuration){
                    break;
                }else{
                    // When the trip equipment reported here has no Bento, only one finished
                    // behaviour is replayed and the loop stops after rolling its successor,
                    // whatever minutes remain.
                    if (Trip.GetTripEquipment().Bento == 0)
                    {
                        // Subtract, then end, then generate: GenerateBehaviour replaces Behavior
                        // and BehaviorDuration, so the old behaviour must be ended and its length
                        // used before that call.
                        Minutes -= BehaviorDuration;
                        EndBehaviour(); GenerateBehaviour();
                        break;
                    }
                    else
                    {
                      
                        Minutes -= BehaviorDuration;
                        EndBehaviour(); GenerateBehaviour();
                    }

                }

            }
            
            Result();
        }
        /// <summary>
        /// 生成行为
        /// </summary>
        static void GenerateBehaviour()
        {
            // Weights follow table row order and the picked index is cast straight to EBehavior,
            // so the rows must line up with the enum values; the log below indexes the table the
            // same way.
            List<XBehavior> behaviors = GameData.Data.Behaviors;
            List<float> weights = new List<float>();
            for(int i = 0; i < behaviors.Count; i++)
            {
                weights.Add(behaviors[i].Value);
            }
            do
            {
                Behavior = (EBehavior)TRandom.GetRandomValueIndex(weights);
            } while ((!GameProfile.Profile.IsCanTrip && Behavior == EBehavior.Trip));

            switch (Behavior)
            {
                case EBehavior.Trip:
                    GenerateTrip();
                    break;
                default:
                    GenerateCommon();
                    break;
            }
            Debug.Log("行为:"+GameData.Data.Behaviors[(int)Behavior].ID+"\r\n行为持续时间:"+BehaviorDuration +"\r\n行为开始时间:"+BehaviorTime);
        }
        /// <summary>
        /// 常规行为
        /// </summary>
        static void GenerateCommon()
        {
            int dw = 0;
            int up = 0;
            dw = (int)GameData.Data.BehaviorConfig["BTimeDw"].Value;
            up = (int)GameData.Data.BehaviorConfig["BTimeUp"].Value;
            // The start is stamped with the current time, not with the point where the previous
            // behaviour ended.
            BehaviorTime = DateTime.Now;
            BehaviorDuration = TRandom.GetRandomInt(dw,up);
          
        }
        /// <summary>
        /// 旅行行为
        /// </summary>
        static void GenerateTrip()
        {
            int dw = 0;
            int up = 0;
            TripConfig=Trip.ConsumeTripEquipment();
            // Bento 0 falls back to the general trip range in BehaviorConfig; any other value
            // reads the range from the Equipment entry found by that value.
            if(TripConfig.Bento == 0)
            {
                dw = (int)GameData.Data.BehaviorConfig["TripTimeDw"].Value;
                up = (int)GameData.Data.BehaviorConfig["TripTimeUp"].Value;
            }
            else
            {
                dw = GameData.Data.Equipment[TripConfig.Bento].TripTimeDw;
                up = GameData.Data.Equipment[TripConfig.Bento].TripTimeUp;
            }
              
            BehaviorDuration = TRandom.GetRandomInt(dw, up);
            BehaviorTime = DateTime.Now;
            BehaviorNotice.Add(new Notice( "出门旅行了" ));
        }
        /// <summary>
        /// 行为结束
        /// </summary>
        static void EndBehaviour()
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
        /// 行为结束
        /// </summary>
        static void EndCommon()
        {
            
            Debug.Log("行为结束:" + Behavior);
        }
        /// <summary>
        /// 旅行结束
        /// </summary>
        static void EndTrip()
        {
            BehaviorNotice.Add(new Notice("旅行结束了"));
            // ConfirmTimes must run before the loop, because trip.Times sets how many rounds of
            // destination, environment, gain and card are rolled, in that order.
            Trip trip = new Trip(TripConfig);
            trip.ConfirmTimes();
            for (int i=1;i <= trip.Times; i++){
            trip.ConfirmDestination();
            trip.ConfirmEnvironment();
            trip.ConfirmGain();
            trip.ConfirmCard();
                Debug.Log("=============");
            };
            Debug.Log("=============旅行结束=============");
            trip.TripEnd();
            if (trip.Cards.Count != 0) BehaviorNotice.Add(new Notice(trip.Cards));
            if (trip.Seeds.Count!=0 || trip.MysItems.Count!=0 )  BehaviorNotice.Add(new Notice(trip.Seeds, trip.MysItems));
            
        }
        /// <summary>
        /// 展示结果
        /// </summary>
        static void Result()
        {
             if(BehaviorNotice.Count!=0) wNotice.AddNotice(BehaviorNotice);
            BehaviorNotice.Clear();
            SaveBehaviour();

        }

        /// <summary>
        /// 保存场景行为
        /// </summary>
        public static void SaveBehaviour()
        {
            // Writes the static fields as they stand, so it relies on Init having loaded them;
            // before that they hold default values.
            GameProfile.Profile.Behavior = Behavior;
            GameProfile.Profile.BehaviorTime = BehaviorTime;
            GameProfile.Profile.BehaviorDuration = BehaviorDuration;
            GameProfile.Profile.TripConfig = TripConfig;
            GameProfile.SaveProfile();
        }
    }
}
