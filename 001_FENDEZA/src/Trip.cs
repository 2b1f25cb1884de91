/*
 * Rolls the outcome of one trip from the equipment ids in a TripConfig and the tables in
 * GameData.Data, then passes the results to the inventory classes. Static helpers pick that config
 * from the profile's Equipment slots, falling back to the Reserve slots, and ConsumeTripEquipment
 * also empties the slots it used. The instance Confirm methods share the Area, Environment and
 * Destination fields. ConfirmDestination must therefore run before ConfirmGain and ConfirmCard,
 * and ConfirmEnvironment before ConfirmCard. Static Init must run first, since the helpers index
 * EquipmentsKey.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FENDEZA
{
    public class Trip
    {
        /// <summary>
        /// Times is only ever added to, so a second ConfirmTimes call doubles it.
        /// </summary>
        public int Times;//旅行时长
        public TripConfig Config;
        private string Area;//地区
        private string Environment;//环境
        private int Destination;//目的地
        private ERank Rank;//稀有度
        public List<Item> Seeds = new List<Item>();//获得的物质
        public List<Treasure> MysItems = new List<Treasure>();//获得的珍宝
        public List<int> Cards = new List<int>();//获得的卡牌

        /// <summary>
        /// These slot names match the keys of GameProfile.Profile.Equipment and Reserve. Both lists
        /// stay empty until Init runs.
        /// </summary>
        public static List<string> EquipmentsKey = new List<string>();
        public static List<string> ReserveKey = new List<string>();
        public Trip(TripConfig config)
        {
            Config = config;
        }
        /// <summary>
        /// 确定旅行时长
        /// </summary>
        public void ConfirmTimes()
        {
            // Each nonzero slot adds its equipment's Dst, with 0 meaning empty. For example, a
            // Baggage with Dst 2 and a Map with Dst 3 add 5.
            if (Config.Baggage != 0) Times += GameData.Data.Equipment[Config.Baggage].Dst;
            if (Config.Bento != 0) Times += GameData.Data.Equipment[Config.Bento].Dst;
            if (Config.Map != 0) Times += GameData.Data.Equipment[Config.Map].Dst;
            if (Config.Treasure != 0) Times += GameData.Data.Equipment[Config.Treasure].Dst;
            Debug.Log("旅行次数:" + Times);
        }

        /// <summary>
        /// 确定旅行地区、目的地
        /// </summary>
        public void ConfirmDestination()
        {
            List<XArea> AreaDatas = GameData.Data.Areas;
            //添加地区稀有度
            List<float> Rvalues = new List<float>();
            // Weights are kept index-aligned with AreaDatas, so the drawn index maps straight back
            // to an area.
            for (int i = 0; i < AreaDatas.Count; i++)
            {
                Rvalues.Add(AreaDatas[i].Value);
            }
            //添加地图效果
            if (Config.Map != 0)
            {
                XEquipment xEquipment = GameData.Data.Equipment[Config.Map];
                // The map's IncArea goes to its own area, and the same amount is taken from the
                // others in equal shares. Four areas of weight 10 with IncArea 3 give 13 to the
                // matching area and 9 to each of the others. If no area matches, every weight only
                // drops.
                for (int i = 0; i < AreaDatas.Count; i++)
                {
                    if (AreaDatas[i].ID == xEquipment.Area)
                    {
                        Rvalues[i] += xEquipment.IncArea;
                    }
                    else
                    {
                        Rvalues[i] -= xEquipment.IncArea / (Rvalues.Count - 1);
                    }
                }
            }
            // The weighted draw picks the area, which is kept for ConfirmCard and used to filter
            // the destinations below.
            string AreaID = AreaDatas[TRandom.GetRandomValueIndex(Rvalues)].ID;
            Area = AreaID;

            List<XDestination> SelectDestinations = new List<XDestination>();
            List<float> Values = new List<float>();
            for (int i = 0; i < GameData.Data.Destinations.Count; i++)
            {
                if (GameData.Data.Destinations[i].Area == AreaID) SelectDestinations.Add(GameData.Data.Destinations[i]);
            }
            // When the area has no destinations, the full destination list is used instead. Each
            // candidate is weighted 1/n, so 4 candidates get 0.25 each.
            if (SelectDestinations.Count == 0) SelectDestinations = GameData.Data.Destinations;
            for (int i = 0; i < SelectDestinations.Count; i++)
            {
                Values.Add(1.0f / SelectDestinations.Count);
            }
            // This local hides the field, so the this. assignment on the next line is what stores
            // the choice for ConfirmGain and ConfirmCard.
            int Destination = SelectDestinations[TRandom.GetRandomValueIndex(Values)].ID;
            this.Destination = Destination;
            Debug.Log("旅行地区:" + Area);
            Debug.Log("旅行目的地:" + GameData.Data.Destination[Destination].Name);
        }
        /// <summary>
        /// 确定旅行环境
        /// </summary>
        public void ConfirmEnvironment()
        {
            List<XEnvironment> EnvironmentDatas = GameData.Data.Environments;
            List<float> Values = new List<float>();
            for (int i = 0; i < EnvironmentDatas.Count; i++)
            {
                Values.Add(EnvironmentDatas[i].Value);
            }
            // This uses the same adjustment as the map in ConfirmDestination, driven by Baggage.
            // Its Area value is matched against environment IDs, and its IncArea is shifted toward
            // that environment.
            if (Config.Baggage != 0)
            {
                XEquipment xEquipment = GameData.Data.Equipment[Config.Baggage];
                for (int i = 0; i < EnvironmentDatas.Count; i++)
                {
                    if (EnvironmentDatas[i].ID == xEquipment.Area)
                    {
                        Values[i] += xEquipment.IncArea;
                    }
                    else
                    {
                        Values[i] -= xEquipment.IncArea / (Values.Count - 1);
                    }
                }
            }
            Environment = EnvironmentDatas[TRandom.GetRandomValueIndex(Values)].ID;
            Debug.Log("旅行环境:" + Environment);
        }
        /// <summary>
        /// 确定旅行获得的物质
        /// </summary>
        public void ConfirmGain()
        {
            // Reads the Destination chosen by ConfirmDestination. The seed and treasure draws are
            // independent, so a trip can give either, both or neither.
            XDestination xDestination = GameData.Data.Destination[Destination];
            Item item=null;
            if (xDestination.Seed != 0)
            {
                //玩家获得物质数量
                int Count;
                int SeedDw = xDestination.SeedDw;
                int SeedUp = xDestination.SeedUp;
                // The seed count is drawn between the destination's SeedDw and SeedUp.
                Count = TRandom.GetRandomInt(SeedDw, SeedUp);
                item = new Item(xDestination.Seed, Count);
                Seeds.Add(item);
                Debug.Log("获得的种子:" + GameData.Data.Item[xDestination.Seed].Name + "    数量:" + item.Count);
            }
            Treasure treasure=null;
            //玩家获得珍宝  
            float Pro = xDestination.MysItemPro;
            int id;
            int Dw = 0;
            int Up = 0;
            int Index = -1;

            // MysItemPro decides whether a treasure is found. An empty MysticalItem list gives
            // nothing even when the roll succeeds.
            if (TRandom.GetRandomBool(Pro))
            {
                if (xDestination.MysticalItem.Count > 0)
                {
                    Dw = 0;
                    Up = xDestination.MysticalItem.Count - 1;
                    // One of the destination's treasure ids is drawn with bounds 0 and Count-1.
                    // Its shake time is then drawn between that treasure's ShakeTimeDw and
                    // ShakeTimeUp.
                    Index = TRandom.GetRandomInt(Dw, Up);
                    id = xDestination.MysticalItem[Index];
                    int shakeTimeUp = GameData.Data.Treasure[id].ShakeTimeUp;
                    int shakeTimedw = GameData.Data.Treasure[id].ShakeTimeDw;
                    int time = TRandom.GetRandomInt(shakeTimedw, shakeTimeUp);
                    treasure = new Treasure(id, time);
                    MysItems.Add(treasure);
                    Debug.Log("获得的秘宝:" + GameData.Data.Treasure[id].Name);
                }
            }
        }
        /// <summary>
        /// 确定旅行获得卡牌
        /// </summary>
        public void ConfirmCard()
        {
            List<XRank> RankDatas = GameData.Data.Ranks;
            List<float> Values = new List<float>();
            ERank Rank = ERank.R;
            int id = 0;
            for (int i = 0; i < RankDatas.Count; i++)
            {
                Values.Add(RankDatas[i].Value);
            }
            // Each total adds one bonus per slot through GetRankValue. That method gives 0 for
            // ERank.R, so incR is always 0 and the R branch leaves the weights unchanged.
            float incR = GetRankValue(Config.Baggage, ERank.R) + GetRankValue(Config.Bento, ERank.R) + GetRankValue(Config.Map, ERank.R) + GetRankValue(Config.Treasure, ERank.R);
            float incSR = GetRankValue(Config.Baggage, ERank.SR) + GetRankValue(Config.Bento, ERank.SR) + GetRankValue(Config.Map, ERank.SR) + GetRankValue(Config.Treasure, ERank.SR);
            float incSSR = GetRankValue(Config.Baggage, ERank.SSR) + GetRankValue(Config.Bento, ERank.SSR) + GetRankValue(Config.Map, ERank.SSR) + GetRankValue(Config.Treasure, ERank.SSR);
            // Each rank row gets its bonus, and the other rows lose equal shares of it, which
            // keeps the total weight. Take rows R, SR, SSR weighted 70, 25, 5, with incSR 4 and
            // incSSR 2. First the SR row becomes 29 while R and SSR lose 2, giving 68, 29, 3. Then
            // SSR gains 2 while R and SR lose 1, ending at 67, 28, 5.
            for (int i = 0; i < RankDatas.Count; i++)
            {
                if (RankDatas[i].Rank == (int)ERank.SR)
                {
                    Values[i] += incSR;
                    for (int j = 0; j < Values.Count; j++)
                    {
                        if (j != i)
                            Values[j] -= incSR / (Values.Count - 1);
                    }
                }
                else if (RankDatas[i].Rank == (int)ERank.SSR)
                {
                    Values[i] += incSSR;
                    for (int j = 0; j < Values.Count; j++)
                    {
                        if (j != i)
                            Values[j] -= incSSR / (Values.Count - 1);
                    }
                }
                else if (RankDatas[i].Rank == (int)ERank.R)
                {
                    Values[i] += incR;
                    for (int j = 0; j < Values.Count; j++)
                    {
                        if (j != i)
                            Values[j] -= incR / (Values.Count - 1);
                    }
                }
            }
            Rank = (ERank)RankDatas[TRandom.GetRandomValueIndex(Values)].Rank;
            this.Rank = Rank;
            Debug.Log("卡牌稀有度:" + Rank);
            List<int> rankIds = new List<int>();
            List<int> areaIds = new List<int>();
            List<int> areaEnvIds = new List<int>();
            List<int> SelectIds = new List<int>();
            // Cards are filtered by the drawn rank first; area and environment only narrow that
            // set further below.
            for (int i = 0; i < GameData.Data.Cards.Count; i++)
            {
                XCard card = GameData.Data.Cards[i];
                if (card.Rank == (int)Rank)
                {
                    rankIds.Add(card.ID);
                }
            }
            // R cards come from the whole rank. Higher ranks prefer cards matching both Area and
            // Environment, then Area alone, then any card of the rank. If no card has the drawn
            // rank, nothing is added.
            if (Rank == ERank.R)
            {
                SelectIds = rankIds;
            }
            else
            {
                for (int i = 0; i < rankIds.Count; i++)
                {
                    XCard card = GameData.Data.Card[rankIds[i]];
                    if (card.Area == Area) areaIds.Add(card.ID);
                    if (card.Area == Area && card.Environment == Environment) areaEnvIds.Add(card.ID);

                }
                if (areaEnvIds.Count != 0) SelectIds = areaEnvIds;
                else if (areaIds.Count != 0)
                {
                    SelectIds = areaIds;
                }
                else
                {
                    SelectIds = rankIds;
                }

            }
            if (SelectIds.Count > 0)
            {
                int dw = 0;
                int up = SelectIds.Count - 1;
                int index = TRandom.GetRandomInt(dw, up);
                id = SelectIds[index];
                Debug.Log("获得的照片:" + GameData.Data.Card[id].Name);
                Cards.Add(id);
            }
        }
        /// <summary>
        /// 旅行结束
        /// </summary>
        public void TripEnd()
        {
            // A slot's item comes back as one unit only when its id is in GameData.Data.Item and
            // its equipment entry has Times 0.
            if (GameData.Data.Item.ContainsKey(Config.Baggage) && GameData.Data.Equipment[Config.Baggage].Times == 0) Items.Add(Config.Baggage, 1);
            if (GameData.Data.Item.ContainsKey(Config.Bento) && GameData.Data.Equipment[Config.Bento].Times == 0) Items.Add(Config.Bento, 1);
            if (GameData.Data.Item.ContainsKey(Config.Map) && GameData.Data.Equipment[Config.Map].Times == 0) Items.Add(Config.Map, 1);
            if (GameData.Data.Item.ContainsKey(Config.Treasure) && GameData.Data.Equipment[Config.Treasure].Times == 0) Items.Add(Config.Treasure, 1);

            // The trip's treasures, seeds and cards are handed to Treasures, Items and Card, and
            // the same card list goes to Npc.UnLock.
            Treasures.Add(MysItems);

            Items.Add(Seeds);
            Card.AddCards(Cards);
            Npc.UnLock(Cards);
        }

        /// <summary>
        /// Rebuilds both lists. GetTripEquipment and ConsumeTripEquipment read EquipmentsKey by
        /// index 0 to 3 as Baggage, Bento, Map, Treasure, so this order must stay.
        /// </summary>
        public static void Init()
        {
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
        /// Computes the same sum as ConfirmTimes, but starting from 0 and without an instance.
        /// ConsumeTripEquipment uses it to decide whether to clear slots.
        /// </summary>
        public static int GetTimes(TripConfig config)
        {
            int Times=0;
            if (config.Baggage != 0) Times += GameData.Data.Equipment[config.Baggage].Dst;
            if (config.Bento != 0) Times += GameData.Data.Equipment[config.Bento].Dst;
            if (config.Map != 0) Times += GameData.Data.Equipment[config.Map].Dst;
            if (config.Treasure != 0) Times += GameData.Data.Equipment[config.Treasure].Dst;
            return Times;
        }
        /// <summary>
        /// 记录玩家上次装备，如果玩家没有，记录预备装备，如果预备装备没有，则直接出发
        /// </summary>
        public static TripConfig GetTripEquipment()
        {
            TripConfig config = new TripConfig();
            // Equipment wins if any of its slots is nonzero, and then all four are copied even
            // where a slot is 0. Reserve is read only when all Equipment slots are 0. With
            // neither, the config is returned as constructed.
            if (HasEquipment())
            {
                config.Baggage = GameProfile.Profile.Equipment[EquipmentsKey[0]];
                config.Bento = GameProfile.Profile.Equipment[EquipmentsKey[1]];
                config.Map = GameProfile.Profile.Equipment[EquipmentsKey[2]];
                config.Treasure = GameProfile.Profile.Equipment[EquipmentsKey[3]];
            }
            else if (HasReserve())
            {
                // Each type takes its _1 reserve if that is nonzero, else _2. Types are resolved
                // independently, so Baggage may come from Baggage_2 while Bento comes from
                // Bento_1.
                config.Baggage = GameProfile.Profile.Reserve[GetReserveKey("Baggage")];
                config.Bento = GameProfile.Profile.Reserve[GetReserveKey("Bento")];
                config.Map = GameProfile.Profile.Reserve[GetReserveKey("Map")];
                config.Treasure = GameProfile.Profile.Reserve[GetReserveKey("Treasure")];
            }
            return config;
        }


        /// <summary>
        /// 消除玩家装备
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
                // Slots are cleared only when the chosen items' summed Dst is nonzero. Otherwise
                // the config is still returned and the profile keeps the items.
                if (Trip.GetTimes(config) != 0)
                {
                    GameProfile.Profile.Equipment[EquipmentsKey[0]] = 0;
                    GameProfile.Profile.Equipment[EquipmentsKey[1]] = 0;
                    GameProfile.Profile.Equipment[EquipmentsKey[2]] = 0;
                    GameProfile.Profile.Equipment[EquipmentsKey[3]] = 0;
                    Debug.Log("消耗物品："+ config.Bento + "  " + config.Map+ "  "+ config.Treasure);
                }
                else
                    Debug.Log("没有带食物，不消耗物品");
            }
            else if (HasReserve())
            {
                config.Baggage = GameProfile.Profile.Reserve[GetReserveKey("Baggage")];
                config.Bento = GameProfile.Profile.Reserve[GetReserveKey("Bento")];
                config.Map = GameProfile.Profile.Reserve[GetReserveKey("Map")];
                config.Treasure = GameProfile.Profile.Reserve[GetReserveKey("Treasure")];
                if (Trip.GetTimes(config) != 0)
                {
                    // GetReserveKey is called again here, but clearing one type never changes the
                    // key picked for another. Each line therefore empties the same slot that was
                    // read above.
                    GameProfile.Profile.Reserve[GetReserveKey("Baggage")] = 0;
                    GameProfile.Profile.Reserve[GetReserveKey("Bento")] = 0;
                    GameProfile.Profile.Reserve[GetReserveKey("Map")] = 0;
                    GameProfile.Profile.Reserve[GetReserveKey("Treasure")] = 0;
                    Debug.Log("消耗物品：" + config.Bento + "  " + config.Map + "  " + config.Treasure);
                }
                else
                    Debug.Log("没有带食物，不消耗物品");
            }
            return config;
        }

        /// <summary>
        /// 判断玩家是否有装备或者预备装备
        /// </summary>
        /// <returns></returns>
        public static bool HasNothing()
        {
            // True only when every Equipment and Reserve value is 0.
            if (!HasEquipment() && !HasReserve()) return true;
            return false;
        }
        /// <summary>
        /// 判断有没有携带装备
        /// </summary>
        /// <returns></returns>
        public static bool HasEquipment()
        {
            foreach (var item in GameProfile.Profile.Equipment)
            {
                if (item.Value != 0) return true;
            }
            return false;
        }

        /// <summary>
        /// 判断有没有预备装备
        /// </summary>
        /// <returns></returns>
        public static bool HasReserve()
        {
            foreach (var item in GameProfile.Profile.Reserve)
            {
                if (item.Value != 0) return true;
            }
            return false;
        }
        /// <summary>
        /// 取第一个预备装备,key传装备类型
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private static string GetReserveKey(string key)
        {
            // When both slots are 0 it still returns _1, so the caller reads 0 for that type.
            if (GameProfile.Profile.Reserve[key+ "_1"] != 0) return key+ "_1";
            else if (GameProfile.Profile.Reserve[key + "_2"] != 0) return key + "_2";
            else return key + "_1";
        }

        /// <summary>
        /// Returns the slot equipment's IncSR or IncSSR. ERank.R and an id not in the equipment
        /// table both give 0.
        /// </summary>
        private float GetRankValue(int id,ERank Rank)
        {
            if (GameData.Data.Equipment.ContainsKey(id))
            {
                switch (Rank)
                {
                    case ERank.R: return 0;
                    case ERank.SR: return GameData.Data.Equipment[id].IncSR;
                    case ERank.SSR: return GameData.Data.Equipment[id].IncSSR;
                    default:
                        return 0;
                }
            }
            else
            {
                return 0;
            }
        }
    }
}
