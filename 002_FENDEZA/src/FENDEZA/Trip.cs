/*
 * Simulates one trip from a TripConfig of four equipment IDs, where 0 marks an empty slot, using
 * the static tables in GameData.Data. The instance steps depend on each other's state:
 * ConfirmTimes sums the gear's Dst values, ConfirmDestination picks Area and Destination,
 * ConfirmEnvironment picks Environment, ConfirmGain reads Destination to roll seeds and a
 * treasure, ConfirmCard reads Area and Environment to roll a card, and TripEnd passes the
 * collected results on. The static members choose which gear a trip uses from the profile's
 * Equipment slots, falling back to the Reserve slots, and can clear the chosen slots; Init must
 * run before them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace FENDEZA
{
    public class Trip
    {
        /// <summary>
        /// Seeds, MysItems and Cards only grow; each ConfirmGain or ConfirmCard call appends to
        /// them and TripEnd hands them on.
        /// </summary>
        public List<Item> Seeds = new List<Item>();
        public List<Treasure> MysItems = new List<Treasure>();
        /// <summary>
        /// 旅行次数
        /// </summary>
        public int Times;
        /// <summary>
        /// 这次旅行的设备
        /// </summary>
        public TripConfig Config;

        /// <summary>
        /// 旅行配置构造函数
        /// </summary>
        /// <param name="config"></param>
        public Trip(TripConfig config)
        {
            Config = config;
        }
        /// <summary>
        /// 确认旅行次数
        /// </summary>
        public void ConfirmTimes()
        {
            // Times is added to rather than set, so calling this twice counts the gear twice; e.g.
            // a Bento with Dst 2 and a Map with Dst 1 give 3 on the first call.
            if (Config.Baggage != 0)
            {
                Times += GameData.Data.Equipment[Config.Baggage].Dst;
            }
            if (Config.Bento != 0)
            {
                Times += GameData.Data.Equipment[Config.Bento].Dst;
            }
            if (Config.Map != 0)
            {
                Times += GameData.Data.Equipment[Config.Map].Dst;
            }
            if (Config.Treasure != 0)
            {
                Times += GameData.Data.Equipment[Config.Treasure].Dst;
            }
            Debug.Log("旅行次数:" + Times);
        }

        #region 获取地区 目的地和环境
        /// <summary>
        /// 旅行地区
        /// </summary>
        private string Area;
        /// <summary>
        /// 旅行环境
        /// </summary>
        private string Environment;
        /// <summary>
        /// 旅行目的地
        /// </summary>
        private int Destination;
        /// <summary>
        /// 确认地区
        /// </summary>
        public void ConfirmDestination()
        {
            List<XArea> AreaList = GameData.Data.Areas;
            List<float> GailvAreaList = new List<float>();

            for (int i = 0; i < AreaList.Count; i++)
            {
                GailvAreaList.Add(AreaList[i].Value);
            }

            // The Map's IncArea is moved onto the area whose ID equals eq.Area, and each other
            // area loses IncArea/(n-1), so the sum of weights is unchanged; with 4 areas, the
            // target gains IncArea and the other three each lose a third of it.
            if (Config.Map != 0)
            {
                XEquipment eq = GameData.Data.Equipment[Config.Map];
                for (int i = 0; i < AreaList.Count; i++)
                {
                    if (AreaList[i].ID == eq.Area)
                    {
                        GailvAreaList[i] += eq.IncArea;
                    }
                    else
                    {
                        GailvAreaList[i] -= eq.IncArea / (GailvAreaList.Count - 1);
                    }
                }
            }
            // The index returned by TRandom for these weights selects the area, and Area keeps its
            // ID for ConfirmCard.
            var area = AreaList[TRandom.GetRandomValueIndex(GailvAreaList)].ID;
            Area = area;
            var DestinationList = new List<XDestination>();
            var GailvDestinationList = new List<float>();

            for (int i = 0; i < GameData.Data.Destinations.Count; i++)
            {
                if (GameData.Data.Destinations[i].Area == area)
                {
                    DestinationList.Add(GameData.Data.Destinations[i]);
                }
            }

            // If no destination belongs to the chosen area, the pick falls back to every
            // destination, so Destination can lie outside Area.
            if (DestinationList.Count == 0)
            {
                DestinationList = GameData.Data.Destinations;
            }

            // Every candidate gets the same weight 1/count; with 4 candidates each is 0.25.
            for (int i = 0; i < DestinationList.Count; i++)
            {
                GailvDestinationList.Add((float)1 / (DestinationList.Count));
            }

            // This local shadows the Destination field, hence the this. assignment below; the ID
            // is later used to look up GameData.Data.Destination in ConfirmGain.
            var Destination = DestinationList[TRandom.GetRandomValueIndex(GailvDestinationList)].ID;

            this.Destination = Destination;
            Debug.Log("旅行地区:" + Area);
            Debug.Log("旅行目的地:" + GameData.Data.Destination[Destination].Name);
        }

        /// <summary>
        /// 确认旅行环境
        /// </summary>
        public void ConfirmEnvironment()
        {
            List<XEnvironment> EnvList = GameData.Data.Environments;
            List<float> GailvEnvList = new List<float>();

            for (int i = 0; i < EnvList.Count; i++)
            {
                GailvEnvList.Add(EnvList[i].Value);
            }

            // Same weight shift as for areas, but driven by the Baggage item, and its eq.Area is
            // compared with environment IDs.
            if (Config.Baggage != 0)
            {
                XEquipment eq = GameData.Data.Equipment[Config.Baggage];
                for (int i = 0; i < EnvList.Count; i++)
                {
                    if (EnvList[i].ID == eq.Area)
                    {
                        GailvEnvList[i] += eq.IncArea;
                    }
                    else
                    {
                        GailvEnvList[i] -= eq.IncArea / (GailvEnvList.Count - 1);
                    }
                }
            }
            Environment = EnvList[TRandom.GetRandomValueIndex(GailvEnvList)].ID;
            Debug.Log("旅行环境:" + Environment);
        }
        #endregion

        /// <summary>
        /// 确认地区获得奖励
        /// </summary>
        public void ConfirmGain()
        {
            // Needs Destination from ConfirmDestination; it is looked up by ID in the Destination
            // table, not in the Destinations list.
            XDestination destination = GameData.Data.Destination[Destination];
            Item seed = null;

            // A Seed of 0 means the destination gives no seed; otherwise one Item with a count
            // from TRandom.GetRandomInt(SeedDw, SeedUp) is added.
            if (destination.Seed != 0)
            {
                int seedcount;
                int seedDw = destination.SeedDw;
                int seedUp = destination.SeedUp;

                seedcount = TRandom.GetRandomInt(seedDw, seedUp);
                seed = new Item(destination.Seed, seedcount);
                Seeds.Add(seed);
                Debug.Log("获得的种子:" + GameData.Data.Item[destination.Seed].Name + "    数量:" + seed.Count);
            }

            #region 获取秘宝
            Treasure meibao = null;
            float meibaoPro = destination.MysItemPro;
            int meibao_int;
            int MysStartIndex = 0;
            int MysEndIndex = 0;
            int index = -1;
            // The probability roll happens first; the list check only guards an empty MysticalItem
            // list, in which case no treasure is given even on a successful roll.
            if (TRandom.GetRandomBool(meibaoPro) && destination.MysticalItem.Count > 0)
            {
                MysStartIndex = 0;
                MysEndIndex = destination.MysticalItem.Count - 1;
                index = TRandom.GetRandomInt(MysStartIndex, MysEndIndex);
                //秘宝
                meibao_int = destination.MysticalItem[index];
                // The picked treasure's shake time is rolled between its ShakeTimeDw and
                // ShakeTimeUp and stored on the new Treasure.
                int shakeUptime = GameData.Data.Treasure[meibao_int].ShakeTimeUp;
                int shakeDwtime = GameData.Data.Treasure[meibao_int].ShakeTimeDw;
                int shakeTime = TRandom.GetRandomInt(shakeDwtime, shakeUptime);
                meibao = new Treasure(meibao_int, shakeTime);
                MysItems.Add(meibao);

                Debug.Log("获得的秘宝:" + GameData.Data.Treasure[meibao_int].Name);
            }
            #endregion 
        }

        #region 获得照片
        public List<int> Cards = new List<int>();
        /// <summary>
        /// 卡片的稀有度
        /// </summary>
        private ERank Rank;
        /// <summary>
        /// 确认获得卡片
        /// </summary>
        public void ConfirmCard()
        {
            // Needs Area and Environment from ConfirmDestination and ConfirmEnvironment; those
            // string fields are null until then.
            List<XRank> rankList = GameData.Data.Ranks;
            List<float> gailvRankList = new List<float>();
            ERank iconRank = ERank.R;
            int id = 0;
            //所有稀有度
            for (int i = 0; i < rankList.Count; i++)
            {
                gailvRankList.Add(rankList[i].Value);
            }

            // R gets nothing from gear, because GetRankValue returns 0 for R, so IncR is always
            // 0.
            float IncR = GetRankValue(Config.Baggage, ERank.R) + GetRankValue(Config.Bento, ERank.R) + GetRankValue(Config.Map, ERank.R) + GetRankValue(Config.Treasure, ERank.R);
            // Each increment sums one rank's bonus over all four slots; empty slots add 0 because
            // GetRankValue returns 0 for IDs not in the Equipment table.
            float IncSR = GetRankValue(Config.Baggage, ERank.SR) + GetRankValue(Config.Bento, ERank.SR) + GetRankValue(Config.Map, ERank.SR) + GetRankValue(Config.Treasure, ERank.SR);
            float IncSSR = GetRankValue(Config.Baggage, ERank.SSR) + GetRankValue(Config.Bento, ERank.SSR) + GetRankValue(Config.Map, ERank.SSR) + GetRankValue(Config.Treasure, ERank.SSR);

            //改装备后 其他稀有度概率改变
            for (int i = 0; i < rankList.Count; i++)
            {
                // The shifts add up independently, so their order in rankList does not matter;
                // e.g. weights R 0.7, SR 0.25, SSR 0.05 with IncSR 0.2 and IncSSR 0.1 end as R
                // 0.55, SR 0.4, SSR 0.05.
                if (rankList[i].Rank == (int)ERank.SR)
                {
                    gailvRankList[i] += IncSR;

                    // Each other rank gives up its share. With 3 ranks and IncSR 0.2, SR ends at
                    // +0.2 and the other two at -0.1 each, so the total stays the same.
                    for (int j = 0; j < gailvRankList.Count; j++)
                    {
                        if (j != i)
                            gailvRankList[j] -= IncSR / (gailvRankList.Count - 1);
                    }
                }
                else if (rankList[i].Rank == (int)ERank.SSR)
                {
                    gailvRankList[i] += IncSSR;

                    for (int j = 0; j < gailvRankList.Count; j++)
                    {
                        if (j != i)
                            gailvRankList[j] -= IncSSR / (gailvRankList.Count - 1);
                    }
                }
                else if (rankList[i].Rank == (int)ERank.R)
                {
                    gailvRankList[i] += IncR;

                    for (int j = 0; j < gailvRankList.Count; j++)
                    {
                        if (j != i)
                            gailvRankList[j] -= IncR / (gailvRankList.Count - 1);
                    }
                }
            }
            // rankList entries store the rank as an int, cast back to ERank here; Rank then
            // filters GameData.Data.Cards below.
            iconRank = (ERank)rankList[TRandom.GetRandomValueIndex(gailvRankList)].Rank;
            Rank = iconRank;
            Debug.Log("卡牌稀有度:" + Rank);

            List<int> rankIds = new List<int>();
            List<int> areaIds = new List<int>();
            List<int> areaEnvIds = new List<int>();
            List<int> result = new List<int>();


            for (int i = 0; i < GameData.Data.Cards.Count; i++)
            {
                XCard card = GameData.Data.Cards[i];
                if (card.Rank == (int)Rank)
                {
                    rankIds.Add(card.ID);
                }
            }
            //进行特殊位置判定
            if (Rank != ERank.R)
            {
                // For SR and SSR the narrowest non-empty pool wins: cards matching both Area and
                // Environment, else cards matching Area, else every card of the rank; R always
                // draws from every R card.
                for (int i = 0; i < rankIds.Count; i++)
                {
                    XCard card = GameData.Data.Card[rankIds[i]];
                    if (card.Area == Area)
                    {
                        areaIds.Add(card.ID);
                    }
                    if (card.Area == Area && card.Environment == Environment)
                    {
                        areaEnvIds.Add(card.ID);
                    }
                }
                if (areaEnvIds.Count != 0)
                {
                    result = areaEnvIds;
                }
                else if (areaIds.Count != 0)
                {
                    result = areaIds;
                }
                else
                {
                    result = rankIds;
                }
            }
            else
            {
                result = rankIds;
            }
            //从result中随机抽取卡片
            if (result.Count > 0)
            {
                // If no card has the rolled rank, result is empty and no card is added.
                int startIndex = 0;
                int endIndex = result.Count - 1;
                var index = TRandom.GetRandomInt(startIndex, endIndex);
                id = result[index];
                Debug.Log("获得的照片:" + GameData.Data.Card[id].Name);
                Cards.Add(id);
            }
        }

        #endregion

        /// <summary>
        /// Returns the equipment's IncSR or IncSSR bonus for the given rank, and 0 for R, for
        /// unknown ranks, and for IDs not in the Equipment table.
        /// </summary>
        private float GetRankValue(int id, ERank Rank)
        {
            var result = 0f;

            if (GameData.Data.Equipment.ContainsKey(id))
            {
                switch (Rank)
                {
                    case ERank.R:
                        result = 0;
                        break;
                    case ERank.SR:
                        result = GameData.Data.Equipment[id].IncSR;
                        break;
                    case ERank.SSR:
                        result = GameData.Data.Equipment[id].IncSSR;
                        break;
                    default:
                        break;
                }
            }
            return result;
        }



        /// <summary>
        /// 旅行装备键
        /// </summary>
        public static List<string> EquipmentsKey = new List<string>();
        /// <summary>
        /// 旅行备份装备键
        /// </summary>
        public static List<string> ReserveKey = new List<string>();

        /// <summary>
        /// The key order must match how GetTripEquipment reads them: index 0 to 3 is Baggage,
        /// Bento, Map, Treasure. The strings must also match the keys in GameProfileData.Equipment
        /// and Reserve.
        /// </summary>
        public static void Init()
        {
            // Each call replaces both lists, so calling Init again does not duplicate keys. Until
            // it runs the lists are empty and EquipmentsKey[0] in GetTripEquipment or
            // ConsumeTripEquipment throws.
            EquipmentsKey = new List<string>();
            EquipmentsKey.Add("Baggage");
            EquipmentsKey.Add("Bento");
            EquipmentsKey.Add("Map");
            EquipmentsKey.Add("Treasure");

            ReserveKey = new List<string>();
            ReserveKey.Add("Baggage_1");
            ReserveKey.Add("Baggage_2");
            ReserveKey.Add("Bento_1");
            ReserveKey.Add("Bento_2");
            ReserveKey.Add("Map_1");
            ReserveKey.Add("Map_2");
            ReserveKey.Add("Treasure_1");
            ReserveKey.Add("Treasure_2");
        }

        /// <summary>
        /// 计算旅行次数
        /// </summary>     
        public static int GetTimes(TripConfig config)
        {
            // Same sum as ConfirmTimes, but for any config and without touching instance state, so
            // it can be used before a Trip exists.
            int times = 0;
            if (config.Baggage != 0)
            {
                times += GameData.Data.Equipment[config.Baggage].Dst;
            }
            if (config.Bento != 0)
            {
                times += GameData.Data.Equipment[config.Bento].Dst;
            }
            if (config.Map != 0)
            {
                times += GameData.Data.Equipment[config.Map].Dst;
            }
            if (config.Treasure != 0)
            {
                times += GameData.Data.Equipment[config.Treasure].Dst;
            }
            return times;
        }
        /// <summary>
        /// 获取旅行装备
        /// </summary>       
        public static TripConfig GetTripEquipment()
        {
            TripConfig config = new TripConfig();
            // Equipment slots take priority: if any holds a non-zero ID, all four are read from
            // Equipment, empty ones included. Only when every Equipment slot is 0 does Reserve
            // supply the gear.
            if (HasEquipment())
            {
                config.Baggage = GameProfile.Profile.Equipment[EquipmentsKey[0]];
                config.Bento = GameProfile.Profile.Equipment[EquipmentsKey[1]];
                config.Map = GameProfile.Profile.Equipment[EquipmentsKey[2]];
                config.Treasure = GameProfile.Profile.Equipment[EquipmentsKey[3]];
            }
            else
            {
                if (HasReserve())
                {
                    // GetReserveKey picks each kind's slot separately, so the config can mix _1
                    // and _2 slots; e.g. Baggage_1 and Bento_2 filled gives Baggage from _1 and
                    // Bento from _2.
                    config.Baggage = GameProfile.Profile.Reserve[GetReserveKey("Baggage")];
                    config.Bento = GameProfile.Profile.Reserve[GetReserveKey("Bento")];
                    config.Map = GameProfile.Profile.Reserve[GetReserveKey("Map")];
                    config.Treasure = GameProfile.Profile.Reserve[GetReserveKey("Treasure")];
                }
            }
            // When neither Equipment nor Reserve has gear, the new TripConfig is returned as
            // constructed. The profile is never modified here.
            return config;
        }
        /// <summary>
        /// 获取并消耗旅行装备
        /// </summary>
        public static TripConfig ConsumeTripEquipment()
        {
            TripConfig config = new TripConfig();
            if (HasEquipment())
            {
                config.Baggage = GameProfile.Profile.Equipment[EquipmentsKey[0]];
                config.Bento = GameProfile.Profile.Equipment[EquipmentsKey[1]];
                config.Map = GameProfile.Profile.Equipment[EquipmentsKey[2]];
                config.Treasure = GameProfile.Profile.Equipment[EquipmentsKey[3]];

                //当食物不为空时消耗物品
                if (GetTimes(config) != 0)
                {
                    GameProfile.Profile.Equipment[EquipmentsKey[0]] = 0;
                    GameProfile.Profile.Equipment[EquipmentsKey[1]] = 0;
                    GameProfile.Profile.Equipment[EquipmentsKey[2]] = 0;
                    GameProfile.Profile.Equipment[EquipmentsKey[3]] = 0;

                    Debug.Log("消耗物品：" + config.Bento + "  " + config.Map + "  " + config.Treasure);
                }
                else
                {
                    Debug.Log("没有带食物，不消耗物品");
                }
            }
            else
            {
                if (HasReserve())
                {
                    config.Baggage = GameProfile.Profile.Reserve[GetReserveKey("Baggage")];
                    config.Bento = GameProfile.Profile.Reserve[GetReserveKey("Bento")];
                    config.Map = GameProfile.Profile.Reserve[GetReserveKey("Map")];
                    config.Treasure = GameProfile.Profile.Reserve[GetReserveKey("Treasure")];

                    //当食物不为空时消耗物品
                    if (GetTimes(config) != 0)
                    {
                        // Each clear touches only its own kind, so GetReserveKey still returns the
                        // same key it gave when the values were read above.
                        GameProfile.Profile.Reserve[GetReserveKey("Baggage")] = 0;
                        GameProfile.Profile.Reserve[GetReserveKey("Bento")] = 0;
                        GameProfile.Profile.Reserve[GetReserveKey("Map")] = 0;
                        GameProfile.Profile.Reserve[GetReserveKey("Treasure")] = 0;

                        Debug.Log("消耗物品：" + config.Bento + "  " + config.Map + "  " + config.Treasure);
                    }
                    else
                    {
                        Debug.Log("没有带食物，不消耗物品");
                    }
                }
            }
            return config;
        }
        /// <summary>
        /// 是否没有装备
        /// </summary>
        public static bool HasNothing()
        {
            // True only when every Equipment and every Reserve value is 0.
            if (!HasEquipment() && !HasReserve())
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 是否有装备
        /// </summary>
        public static bool HasEquipment()
        {
            // Checks every entry of the dictionary, not only the four keys in EquipmentsKey.
            foreach (var item in GameProfile.Profile.Equipment)
            {
                if (item.Value != 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 是否有备用装备
        /// </summary>
        public static bool HasReserve()
        {
            foreach (var item in GameProfile.Profile.Reserve)
            {
                if (item.Value != 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 获取备用装备键
        /// </summary>
        /// <param name="key"></param>       
        private static string GetReserveKey(string key)
        {
            // Prefers the _1 slot, then _2; when both are 0 it returns the _1 key, whose value is
            // 0. Both keys must exist in Reserve, or the dictionary indexer throws
            // KeyNotFoundException.
            if (GameProfile.Profile.Reserve[key + "_1"] != 0)
            {
                return key + "_1";
            }
            else if (GameProfile.Profile.Reserve[key + "_2"] != 0)
            {
                return key + "_2";
            }
            else
            {
                return key + "_1";
            }
        }


        public void TripEnd()
        {
            // The Equipment table is read only when the ID is also in the Item table, thanks to &&
            // short-circuiting; slots that pass both checks, with Times 0, are passed to Items.Add
            // with a count of 1.
            if (GameData.Data.Item.ContainsKey(Config.Baggage) && GameData.Data.Equipment[Config.Baggage].Times == 0)
            {
                Items.Add(Config.Baggage, 1);
            }
            if (GameData.Data.Item.ContainsKey(Config.Bento) && GameData.Data.Equipment[Config.Bento].Times == 0)
            {
                Items.Add(Config.Bento, 1);
            }
            if (GameData.Data.Item.ContainsKey(Config.Map) && GameData.Data.Equipment[Config.Map].Times == 0)
            {
                Items.Add(Config.Map, 1);
            }
            if (GameData.Data.Item.ContainsKey(Config.Treasure) && GameData.Data.Equipment[Config.Treasure].Times == 0)
            {
                Items.Add(Config.Treasure, 1);
            }

            // Hands this trip's treasures, seeds and card IDs to Treasures, Items and Card, and
            // the same card IDs to Npc.UnLock.
            Treasures.Add(MysItems);
            Items.Add(Seeds);
            Card.AddCards(Cards);
            Npc.UnLock(Cards);
        }
    }
}
