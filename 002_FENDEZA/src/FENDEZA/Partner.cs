/*
 * Works out, after time away, where the NPC visit cycle has got to, then stores that state in the
 * profile. Init copies the saved NPC, start time, duration and gift flag into static fields.
 * CalculatePartner then uses up the elapsed minutes one phase at a time through GenerateNpc.
 * SavePartner writes the fields back and saves. A phase with an NPC is followed by a visit
 * cooldown, and after an empty phase a random roll picks either a visit or a detection cooldown.
 * GetNpcGift reads the same fields, so they must be loaded first.
 */
using System;
using UnityEngine;

namespace FENDEZA
{
    public class Partner
    {
        /// <summary>
        /// Working copy of the profile's NPC state; the methods here read and change these, and
        /// SavePartner writes them back.
        /// </summary>
        static ENpc       Npc;
        static DateTime   NpcTime;
        static int        NpcDuration;
        static bool       NpcGift;
        /// <summary>
        /// Minutes not yet spent; each finished phase's duration is taken off this.
        /// </summary>
        static double     Minutes;

        //初始化数据
        public static void Init()
        {
            Npc           = GameProfile.Profile.NPC;
            NpcTime       = GameProfile.Profile.NPCTime;
            NpcDuration   = GameProfile.Profile.NPCDuration;
            NpcGift       = GameProfile.Profile.NpcGift;
            Minutes       = Math.Ceiling((DateTime.Now - NpcTime).TotalMinutes);//获取离上次点击生成到现在的分钟数，取上限整数
        }

        public static void CalculatePartner()
        {
            Init();
            // i counts the phases replayed, and the DetectionTime config value caps it, so a very
            // long absence still ends the loop.
            int i = 0;
            while (true)
            {
                // A phase that has not run its full duration is still current, so nothing more is
                // replayed.
                if (Minutes < NpcDuration)
                {
                    break;
                }
                // At the cap an empty slot gets a fresh visit that starts now, while a present NPC
                // is left as it is.
                if (i >= GameData.Data.NpcConfig["DetectionTime"].Value)
                {
                    if (Npc == ENpc.None)
                    {
                        Visit();
                    }
                    break;
                }
                // E.g. a 10-minute detection cooldown saved 25 minutes ago: 25 becomes 15 and a
                // new phase is made; if that one also lasts 10, then 15 becomes 5 and the next
                // phase started 5 minutes ago.
                Minutes -= NpcDuration;
                EndNpc();
                GenerateNpc();
                // A phase still running began when the last one ended, the leftover minutes ago.
                if (Minutes < NpcDuration)
                    NpcTime = DateTime.Now.AddMinutes(-Minutes);
                i++;
            }
            Result();
        }

        public static void GenerateNpc()
        {
            // A phase that had an NPC is always followed by the visit cooldown; an empty phase
            // rolls the VisitPro chance.
            if (Npc != ENpc.None)
            {
                VisitCD();
            }
            else
            {
                if (TRandom.GetRandomBool(GameData.Data.NpcConfig["VisitPro"].Value))
                    Visit();
                else
                    DetectionCD();
            }
        }


        static void Visit()
        {
            // With no unlocked NPC, the phase still takes the visit duration but holds no NPC, so
            // the next GenerateNpc rolls again.
            if (GameProfile.Profile.UnLockedNPC.Count != 0)
            {
                int index = TRandom.GetRandomInt(0, GameProfile.Profile.UnLockedNPC.Count - 1);
                Npc = GameProfile.Profile.UnLockedNPC[index];
            }
            else
            {
                Npc = ENpc.None;
            }


            NpcTime = DateTime.Now;
            NpcDuration = (int)GameData.Data.NpcConfig["RsdtTime"].Value;
            // This flag is also cleared by both cooldowns, which lets GetNpcGift grant one gift
            // per phase.
            NpcGift = false;

            Debug.Log("==============================================NPC到访");
            Debug.Log($"\r\nNpc:{Npc}" +
                $"\r\n开始时间:{NpcTime}" +
                $"\r\n持续时间:{NpcDuration}");
        }

        static void DetectionCD()
        {
            Npc = ENpc.None;

            NpcTime = DateTime.Now;
            NpcDuration = (int)GameData.Data.NpcConfig["DetectionCD"].Value;
            NpcGift = false;

            Debug.Log("==============================================检测CD");
            Debug.Log($"\r\nNpc:{Npc}" +
                $"\r\n开始时间:{NpcTime}" +
                $"\r\n持续时间:{NpcDuration}");
        }


        static void VisitCD()
        {
            Npc = ENpc.None;

            NpcTime = DateTime.Now;
            NpcDuration = (int)GameData.Data.NpcConfig["VisitCD"].Value;
            NpcGift = false;

            Debug.Log("==============================================来访CD");
            Debug.Log($"\r\nNpc:{Npc}" +
                $"\r\n开始时间:{NpcTime}" +
                $"\r\n持续时间:{NpcDuration}");
        }

        //结束
        public static void EndNpc()
        {
        }


        static void Result()
        {
            SavePartner();
        }


        public static void SavePartner()
        {
            GameProfile.Profile.NPC = Npc;
            GameProfile.Profile.NPCTime = NpcTime;
            GameProfile.Profile.NPCDuration = NpcDuration;
            GameProfile.Profile.NpcGift = NpcGift;
            GameProfile.SaveProfile();
        }

        /// <summary>
        /// Uses the fields as they were last loaded or changed here; it does not read the profile
        /// again.
        /// </summary>
        public static void GetNpcGift()
        {
            if (NpcGift)
                return;
            ENpcGift eNpcGift;
            var dropChance = new System.Collections.Generic.List<float>();
            var items = new System.Collections.Generic.List<int>();
            var Counts = new System.Collections.Generic.List<int>();
            // The NpcGifts values are the weights for the roll, and the index picked is cast to
            // ENpcGift.
            for (int i = 0; i < GameData.Data.NpcGifts.Count; i++)
            {
                dropChance.Add(GameData.Data.NpcGifts[i].Value);
            }
            eNpcGift = (ENpcGift)TRandom.GetRandomValueIndex(dropChance);
            // The gift kind picks a pair of lists from the NPC's data, indexed by the NPC enum
            // value. One random index chooses both the item and its count, so the two lists in a
            // pair must be the same length.
            switch (eNpcGift)
            {
                case ENpcGift.NpcDrop:
                    items = GameData.Data.Npc[(int)Npc].ItemDrop;
                    Counts = GameData.Data.Npc[(int)Npc].ItemCount;
                    break;
                case ENpcGift.GiftDrop:
                    items = GameData.Data.Npc[(int)Npc].TreasureDrop;
                    Counts = GameData.Data.Npc[(int)Npc].TreasureCount;
                    break;
                default:
                    break;
            }
            var giftIndex = TRandom.GetRandomInt(0, items.Count - 1);
            var item = items[giftIndex];
            var count = Counts[giftIndex];
            Items.AddAndSave(item, count);
            wItemNotice.ShowItem(item, count);
            // Marking and saving straight away stops a second gift in this phase, even across a
            // restart.
            NpcGift = true;
            SavePartner();
        }
    }
}
