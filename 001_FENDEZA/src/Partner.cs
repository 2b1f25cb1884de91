/*
 * Tracks which NPC is visiting and for how long, as a chain of timed periods kept in the saved
 * profile. CalculatePartner loads the stored period into static fields, steps through each period
 * that has fully run out since it began, rolls the next period as either a visit or a cooldown,
 * then writes the fields back and saves. GetNpcGift reads the same static fields, so they must
 * already be loaded, and grants one random reward per visit.
 */
using FENDEZA;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FENDEZA
{
    public class Partner
    {
        private static ENpc Npc;
        private static DateTime NpcTime;
        private static int NpcDuration;
        private static bool NpcGift;


        /// <summary>
        /// Whole minutes since NpcTime, rounded up, so 29.2 minutes counts as 30; the catch-up loop
        /// spends this time one period at a time.
        /// </summary>
        private static double Minutes;

        public static void Init()
        {
            Npc = GameProfile.Profile.NPC;
            NpcTime = GameProfile.Profile.NPCTime;
            NpcDuration = GameProfile.Profile.NPCDuration;
            NpcGift = GameProfile.Profile.NpcGift;

            Minutes = Math.Ceiling((DateTime.Now - NpcTime).TotalMinutes);
        }

        public static void CalculatePartner()
        {
            Init();

            // Each pass uses up one finished period. With NpcDuration 30 and Minutes 75, the first
            // pass leaves 45; if the new period lasts 60, NpcTime is set 45 minutes back, and the
            // next pass stops because 45 < 60.
            for (int i = 0; ; i++)
            {
                if (Minutes < NpcDuration)
                {
                    break;
                }

                // DetectionTime caps how many finished periods are replayed. At the cap, leftover
                // time is dropped, and if no NPC is present a visit starts now.
                if (i >= GameData.Data.NpcConfig["DetectionTime"].Value)
                {
                    //没有来访者，直接生成一个NPC
                    if (Npc == ENpc.None)
                    {
                        Visit();
                    }
                    break;
                }

                Minutes -= NpcDuration;


                EndNpc();
                // GenerateNpc stamps NpcTime with the current time, and the lines below move it
                // back by the leftover minutes.
                GenerateNpc();
                // A period still running began when the last one ended, the leftover minutes ago.
                if (Minutes < NpcDuration)
                    NpcTime = DateTime.Now.AddMinutes(-Minutes);
            }

            Result();
        }


        //每个周期随机生成一个npc
        public static void GenerateNpc()
        {
            //当前有npc到访
            if (Npc != ENpc.None)
            {
                // A visit that has just ended is always followed by the visit cooldown, never
                // straight away by another visit.
                VisitCD();
                return;
            }
            //NPC到访概率
            if (TRandom.GetRandomBool(GameData.Data.NpcConfig["VisitPro"].Value))
            {
                Visit();
            }
            else
            {
                DetectionCD();
            }
        }

        /// <summary>
        /// Starts a visit of RsdtTime minutes with a random unlocked NPC, or with None if none is
        /// unlocked. It clears the gift flag so the new visit can give one reward.
        /// </summary>
        private static void Visit()
        {
            //随机一个解锁的Npc
            if (GameProfile.Profile.UnLockedNPC.Count != 0)
            {
                int npcIndex = TRandom.GetRandomInt(0, GameProfile.Profile.UnLockedNPC.Count - 1);
                Npc = GameProfile.Profile.UnLockedNPC[npcIndex];
            }
            else
            {
                Npc = ENpc.None;
            }

            NpcTime = DateTime.Now;
            NpcDuration = (int)GameData.Data.NpcConfig["RsdtTime"].Value;
            NpcGift = false;

            Debug.Log("==============================================NPC到访");
            Debug.Log("\r\nNpc:" + Npc.ToString() + "\r\n开始时间:" + NpcTime.ToString() + "\r\n持续时间:" + NpcDuration.ToString());
        }

        /// <summary>
        /// Cooldown after a failed visit roll, lasting DetectionCD minutes; VisitCD below differs
        /// only in the config key it reads for the duration.
        /// </summary>
        private static void DetectionCD()
        {
            Npc = ENpc.None;
            NpcTime = DateTime.Now;
            NpcDuration = (int)GameData.Data.NpcConfig["DetectionCD"].Value;
            NpcGift = false;
            Debug.Log("==============================================检测CD");
            Debug.Log("\r\nNpc:" + Npc.ToString() + "\r\n开始时间:" + NpcTime.ToString() + "\r\n持续时间:" + NpcDuration.ToString());
        }

        private static void VisitCD()
        {
            Npc = ENpc.None;
            NpcTime = DateTime.Now;
            NpcDuration = (int)GameData.Data.NpcConfig["VisitCD"].Value;
            NpcGift = false;

            Debug.Log("==============================================来访CD");
            Debug.Log("\r\nNpc:" + Npc.ToString() + "\r\n开始时间:" + NpcTime.ToString() + "\r\n持续时间:" + NpcDuration.ToString());

        }


        public static void EndNpc()
        {
        }

        private static void Result()
        {
            SavePartner();
        }

        /// <summary>
        /// Copies the four static fields into the profile and saves, so any changes made since Init
        /// become the stored state.
        /// </summary>
        public static void SavePartner()
        {
            GameProfile.Profile.NPC = Npc;
            GameProfile.Profile.NPCTime = NpcTime;
            GameProfile.Profile.NPCDuration = NpcDuration;
            GameProfile.Profile.NpcGift = NpcGift;
            //保存数据
            GameProfile.SaveProfile();
        }

        public static void GetNpcGift()
        {

            // One reward per visit: Visit clears this flag, and this method sets it at the end.
            if (NpcGift)
                return;

            //1、获取礼物类型
            List<float> values = new List<float>();

            for (int i = 0; i < GameData.Data.NpcGifts.Count; i++)
            {
                values.Add(GameData.Data.NpcGifts[i].Value);
            }

            // Weights are read in NpcGifts order, and the chosen index is cast straight to
            // ENpcGift, so that list's order must match the enum.
            ENpcGift giftType = (ENpcGift)TRandom.GetRandomValueIndex(values);



            //2、获取道具/宝箱
            List<int> gift = new List<int>();
            List<int> count = new List<int>();

            switch (giftType)
            {
                case ENpcGift.NpcDrop:
                    gift = GameData.Data.Npc[(int)Npc].ItemDrop;
                    count = GameData.Data.Npc[(int)Npc].ItemCount;
                    break;
                case ENpcGift.GiftDrop:
                    gift = GameData.Data.Npc[(int)Npc].TreasureDrop;
                    count = GameData.Data.Npc[(int)Npc].TreasureCount;
                    break;
            }

            // The same index reads both lists, so each drop list and its count list must line up
            // entry by entry.
            int giftIndex = TRandom.GetRandomInt(0, gift.Count - 1);

            int giftId = gift[giftIndex];
            int giftCount = count[giftIndex];

            Items.AddAndSave(giftId, giftCount);

            wItemNotice.ShowItem(giftId, giftCount);

            NpcGift = true;
            SavePartner();
        }
    }
}
