/*
 * Holds the whole save profile: NPC and behaviour timers, trip gear, currency, crops, items,
 * treasures, cards and equipment slots, with a fresh-game value for each set in the constructor.
 * Items are kept twice: the Item dictionary keyed by ID string, which LitJson skips, and the Items
 * list, which is what gets written and read. SaveListData must run before serializing and
 * LoadListData after deserializing to keep the two in step, which GameProfile does.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

namespace FENDEZA
{
    /// <summary>
    /// 全局游戏数据表
    /// </summary>
    public class GameProfileData
    {
        //NPC
        public EBehavior Behavior;
        public DateTime BehaviorTime;
        public int BehaviorDuration;

        public bool IsCanTrip;
        public TripConfig TripConfig;

        public DateTime NPCTime;
        public int NPCDuration;
        public ENpc NPC;
        public bool NpcGift;
        public List<ENpc> UnLockedNPC;

        //金币系统
        public int Currency;

        //农作物
        public Dictionary<string, Crop> Crop;

        //物品
        public List<Item> Items;
        /// <summary>
        /// LitJson skips this field, so after loading it keeps only the constructor's default entry
        /// until LoadListData puts the loaded Items back into it.
        /// </summary>
        [LitJson.JsonIgnore]
        public SortedDictionary<string, Item> Item;
        //秘宝
        public List<Treasure> Treasures;

        //卡片
        public List<int> Cards;

        //相册
        public int ChamberPhoto;

        //装备
        public Dictionary<string, int> Equipment;
        /// <summary>
        /// Equipment and Reserve are keyed by the strings in Trip.Init; a value of 0 marks an empty
        /// slot, as Trip's HasEquipment and HasReserve treat it.
        /// </summary>
        public Dictionary<string, int> Reserve;

        public List<Notice> Notices;

        //播放时间
        public DateTime RecordTime;

        public DateTime MoneyTime;

        //构造函数
        public GameProfileData()
        {
            Behavior = EBehavior.Watering;
            BehaviorTime = System.DateTime.Now;
            BehaviorDuration = 60;

            TripConfig = new TripConfig();
            IsCanTrip = true;
            NPCTime = System.DateTime.Now;
            NPCDuration = 60;
            NPC = ENpc.None;
            NpcGift = false;
            UnLockedNPC = new List<ENpc>();
            Currency = 5000;
            ChamberPhoto = 0;
            MoneyTime = System.DateTime.Now;

            Crop = new Dictionary<string, Crop>();
            //插入零时数据初始化
            var key = 1;
            // The crop dictionary starts with one entry under key "1", created with
            // DateTime.MinValue.
            var value = new Crop(10050001, new DateTime());
            Crop.Add(key.ToString(), value);

            // Entries are keyed by ID string; LoadListData fills it with the indexer, so a loaded
            // item replaces a default with the same ID and, for duplicate IDs in Items, the last
            // one wins.
            Item = new SortedDictionary<string, Item>();
            //初始化实列
            var item = new Item(10050001, 15);
            Item.Add("10050001", item);
            //初始化键值对
            Items = new List<Item>(Item.Values);

            Treasures = new List<Treasure>();
            var myItem1 = new Treasure(10070001, 40);
            var myItem2 = new Treasure(10070002, 40);
            var myItem3 = new Treasure(10070003, 40);
            Treasures.Add(myItem1);
            Treasures.Add(myItem2);
            Treasures.Add(myItem3);

            // A List keeps duplicates, so each repeated ID is a separate entry in a new profile.
            Cards = new List<int>();
            Cards.Add(20010001);
            Cards.Add(20010002);
            Cards.Add(20010003);
            Cards.Add(20010004);
            Cards.Add(20020001);
            Cards.Add(20020002);
            Cards.Add(20030001);
            Cards.Add(20010001);
            Cards.Add(20010002);
            Cards.Add(20010003);
            Cards.Add(20010004);
            Cards.Add(20020001);
            Cards.Add(20020002);
            Cards.Add(20030001);
            Cards.Add(20010001);
            Cards.Add(20010002);
            Cards.Add(20010003);
            Cards.Add(20010004);
            Cards.Add(20020001);
            Cards.Add(20020002);
            Cards.Add(20030001);
            Cards.Add(20010001);
            Cards.Add(20010002);
            Cards.Add(20010003);
            Cards.Add(20010004);
            Cards.Add(20020001);
            Cards.Add(20020002);
            Cards.Add(20030001);
            Cards.Add(20010001);
            Cards.Add(20010002);
            Cards.Add(20010003);
            Cards.Add(20010004);
            Cards.Add(20020001);
            Cards.Add(20020002);
            Cards.Add(20030001);
            Cards.Add(20010001);
            Cards.Add(20010002);
            Cards.Add(20010003);
            Cards.Add(20010004);
            Cards.Add(20020001);
            Cards.Add(20020002);
            Cards.Add(20030001);
            Cards.Add(20010001);
            Cards.Add(20010002);
            Cards.Add(20010003);
            Cards.Add(20010004);
            Cards.Add(20020001);
            Cards.Add(20020002);
            Cards.Add(20030001);
            Cards.Add(20010001);
            Cards.Add(20010002);
            Cards.Add(20010003);
            Cards.Add(20010004);
            Cards.Add(20020001);
            Cards.Add(20020002);
            Cards.Add(20030001);
            Cards.Add(20030001);

            Equipment = new Dictionary<string, int>();
            Equipment.Add("Baggage", 0);
            Equipment.Add("Bento", 0);
            Equipment.Add("Map", 0);
            Equipment.Add("Treasure", 0);

            Reserve = new Dictionary<string, int>();
            Reserve.Add("Baggage_1", 0);
            Reserve.Add("Baggage_2", 0);
            Reserve.Add("Bento_1", 0);
            Reserve.Add("Bento_2", 0);
            Reserve.Add("Map_1", 0);
            Reserve.Add("Map_2", 0);
            Reserve.Add("Treasure_1", 0);
            Reserve.Add("Treasure_2", 0);

            Notices = new List<Notice>();

            RecordTime = System.DateTime.Now - new TimeSpan(0, 1, 0);
        }

        /// <summary>
        /// This must run after loading, because only Items is read from JSON.
        /// </summary>
        public void LoadListData()
        {
            //物品
            foreach (Item item in Items)
                Item[item.ID.ToString()] = item;
        }

        /// <summary>
        /// Replaces Items with a new list of the dictionary's values in sorted key order, so the
        /// saved list also holds entries added to Item since load; GameProfile calls it before
        /// every JSON write.
        /// </summary>
        public void SaveListData()
        {
            //物品
            Items = new List<Item>(Item.Values);
        }
    }
}
