/*
 * Holds the player's saved progress, which GameProfile writes to and reads from JSON through
 * LitJson. The constructor sets the starting state for a new save. The Item dictionary is the
 * working inventory, and Items is a list copy of it: SaveListData refreshes Items before each
 * save, and LoadListData copies it back after each load. Equipment and Reserve map slot names to
 * item ids, with 0 for an empty slot, and their keys match Trip's EquipmentsKey and ReserveKey.
 */
using System;
using System.Collections.Generic;

namespace FENDEZA
{
	/// <summary>
	/// 游戏关键数据记录
	/// 使用json存储相关值（主要记录配置）
	/// </summary>
	public class GameProfileData
	{
        /// <summary>
        /// 游戏角色行为状态（watering,traveling,resting）
        /// </summary>
        public EBehavior Behavior;

        /// <summary>
        /// 记录角色上次行为时间
        /// </summary>
        public DateTime BehaviorTime;

        /// <summary>
        /// 行为时间长度
        /// </summary>
        public int BehaviorDuration;

        /// <summary>
        /// 是否可以旅行
        /// </summary>
        public bool IsCanTrip;

        public TripConfig TripConfig;

        /// <summary>
        /// 记录NPC上次赠送物品的时间
        /// </summary>
        public DateTime NPCTime;

        /// <summary>
        /// 赠送间隔
        /// </summary>
        public int NPCDuration;

        /// <summary>
        /// 赠送礼物的NPC，0表示没有礼物
        /// </summary>
        public ENpc NPC;

        /// <summary>
        /// 赠送礼物的NPC，未赠送时为true，点击NPC后为false
        /// </summary>
        public bool NpcGift;

        /// <summary>
        /// 解锁的NPC
        /// </summary>
        public List<ENpc> UnLockedNPC;

        public int Currency;//记录钱币数量
        public Dictionary<string, Crop> Crop;//记录解锁的农场数据
        public List<Item> Items;//存储玩家当前物质(保存使用)
        public SortedDictionary<string, Item> Item;//存储玩家当前物质(初始化使用)
        public List<Treasure> Treasures;//记录当前获得珍宝
        public List<int> Cards;//记录当前获得卡牌
        public int ChamberPhoto;//记录相案里最后一张照片
        public Dictionary<string, int> Equipment;//记录装备状态
        public Dictionary<string, int> Reserve;//记录预装备状态

        /// <summary>
        /// 合成通知，卡牌通知
        /// </summary>
        public List<Notice> Notices;
        /// <summary>
        /// 记录游戏关闭时间
        /// </summary>
        public DateTime RecordTime;

        /// <summary>
        /// 记录货币计算时间
        /// </summary>
        public DateTime MoneyTime;

        /// <summary>
        /// 构造函数,为第一次创建时候所需要初始化的数据(游戏存档)
        /// </summary>
        public GameProfileData() 
		{
            Behavior = EBehavior.Watering;
            BehaviorTime = DateTime.Now;
            BehaviorDuration = 60;

            TripConfig = new TripConfig();
            IsCanTrip = true;

            NPCTime = DateTime.Now;
            NPCDuration = 60;
            NPC = ENpc.None;
            NpcGift = false;
            UnLockedNPC = new List<ENpc>();

            Currency            = 5000;//记录钱币数量
            ChamberPhoto        = 0;
            MoneyTime           = DateTime.Now;

            Crop                = new Dictionary<string, Crop>();
            // The starting crop is stored under the key "1", with a default DateTime as its time.
            Crop crop           = new Crop(10050001, new System.DateTime());
            Crop.Add(1.ToString(), crop);
             
            Item                = new SortedDictionary<string, Item>();
            Item.Add("10050001", new Item(10050001, 15));
            // Items starts as a list of Item's values, which here is the one starting item.
            Items               = new List<Item>(Item.Values) ;


            Treasures           = new List<Treasure>();
            Cards = new List<int>();

            // Cards is a plain list and keeps duplicates. The adds below give 64 entries: seven
            // ids nine times each, plus one more 20030001, which therefore appears ten times.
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
            Cards.Add(20010001);
            Cards.Add(20010002);
            Cards.Add(20010003);
            Cards.Add(20010004);
            Cards.Add(20020001);
            Cards.Add(20020002);
            Cards.Add(20030001);
            Cards.Add(20030001);

            // All four slots start at 0, which Trip treats as empty. The keys must match
            // Trip.EquipmentsKey, because Trip indexes this dictionary with that list.
            Equipment = new Dictionary<string, int>();
            Equipment.Add("Baggage", 0);
            Equipment.Add("Bento", 0);
            Equipment.Add("Map", 0);
            Equipment.Add("Treasure", 0);

            // There are two reserve slots per type, all empty at the start. Trip.GetReserveKey
            // builds these names by appending _1 or _2 to the type.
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

            // RecordTime starts one minute before creation rather than at the current time.
            RecordTime = DateTime.Now- new TimeSpan(0,1,0);
        }

        /// <summary>
        /// Runs after loading, so that a save holding only Items gives its items back to Item.
        /// </summary>
        public void LoadListData() {
            // Entries are written by ID string, so an ID already in Item is replaced and other
            // entries stay. A null Items throws, which GameProfile.LoadProfile catches and reports
            // as a failed read.
            foreach (Item item in Items) Item[item.ID.ToString()] = item;
        }

        /// <summary>
        /// 保存的方法
        /// </summary>
        public void SaveListData() {
            // Replaces Items with a fresh list of Item's values in sorted key order, so items
            // removed from Item do not survive the next save.
            Items = new List<Item>(Item.Values);
        }
    }
}
