/*
 * Loads every game data table in a fixed sequence and keeps each one twice on a single shared
 * instance: as a list in file order and as a dictionary keyed by each row's ID. LoadAll is a Unity
 * coroutine. For each table it waits for the WWW download of the table's file, wraps the text in a
 * DataStream named after the table, and lets that table's ToList parse the rows before indexing
 * them. The fields fill in one table at a time, so callers should wait for IsCompleted before
 * reading any of them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FENDEZA
{
    public class GameData
    {
        public List<XArea> Areas;
        public Dictionary<string, XArea> Area;
        public List<XAudioConfig> AudioConfigs;
        public Dictionary<string, XAudioConfig> AudioConfig;
        public List<XBehavior> Behaviors;
        public Dictionary<int, XBehavior> Behavior;
        public List<XBehaviorConfig> BehaviorConfigs;
        public Dictionary<string, XBehaviorConfig> BehaviorConfig;
        public List<XCard> Cards;
        public Dictionary<int, XCard> Card;
        public List<XDestination> Destinations;
        public Dictionary<int, XDestination> Destination;
        public List<XDewConfig> DewConfigs;
        public Dictionary<string, XDewConfig> DewConfig;
        public List<XDewdrop> Dewdrops;
        public Dictionary<int, XDewdrop> Dewdrop;
        public List<XEnvironment> Environments;
        public Dictionary<string, XEnvironment> Environment;
        public List<XEquipment> Equipments;
        public Dictionary<int, XEquipment> Equipment;
        public List<XItem> Items;
        public Dictionary<int, XItem> Item;
        public List<XNpc> Npcs;
        public Dictionary<int, XNpc> Npc;
        public List<XNpcConfig> NpcConfigs;
        public Dictionary<string, XNpcConfig> NpcConfig;
        public List<XNpcGift> NpcGifts;
        public Dictionary<int, XNpcGift> NpcGift;
        public List<XRank> Ranks;
        public Dictionary<int, XRank> Rank;
        public List<XRecharge> Recharges;
        public Dictionary<int, XRecharge> Recharge;
        public List<XRecord> Records;
        public Dictionary<string, XRecord> Record;
        public List<XSeed> Seeds;
        public Dictionary<int, XSeed> Seed;
        public List<XShop> Shops;
        public Dictionary<int, XShop> Shop;
        public List<XTreasure> Treasures;
        public Dictionary<int, XTreasure> Treasure;
        static GameData _gameData = null;
        public static GameData Data
        {
            get
            {
                // Created on first access to Data, so every caller shares the same tables; the
                // instance holds no data until LoadAll has run on it.
                if (_gameData == null) _gameData = new GameData();
                return _gameData;
            }
        }
        /// <summary>
        /// Set to true only as the last step of LoadAll, after all twenty tables are indexed.
        /// LoadAll never sets it back to false, so during a second run it stays true while the
        /// tables are being replaced.
        /// </summary>
        public bool IsCompleted { get; set; }
        /// <summary>
        /// Must be run as a coroutine, for example through StartCoroutine, because each download is
        /// awaited by yielding the WWW object; the downloads run one after another, not in
        /// parallel.
        /// </summary>
        public IEnumerator LoadAll()
        {
            // The result of TPath.GetWWWPath is the location WWW fetches. Whatever the file
            // extension, the downloaded text is handed to DataStream, which reads it as lines of
            // '▃'-separated fields.
            var www = new WWW(TPath.GetWWWPath("Data/XML/XArea.xml"));
            yield return www;
            // The first argument becomes the TableName printed by ToList's error log.
            DataStream data0 = DataStream.Create("XArea", www.text);
            // Disposed once its text has been taken and before parsing, so the request is released
            // while the parsed rows live on.
            www.Dispose();
            // ToList catches parse failures itself. It logs the first bad row and returns the rows
            // read before it, so a broken table loads short instead of stopping LoadAll.
            Areas = XArea.ToList(data0);
            Area = new Dictionary<string, XArea>();
            // Dictionary.Add throws ArgumentException on a repeated ID. That exception escapes the
            // coroutine, so every later table stays null and IsCompleted stays false.
            for (int i = 0; i < Areas.Count; i++) Area.Add(Areas[i].ID, Areas[i]);
            www = new WWW(TPath.GetWWWPath("Data/XML/XAudioConfig.xml"));
            yield return www;
            DataStream data1 = DataStream.Create("XAudioConfig", www.text);
            www.Dispose();
            AudioConfigs = XAudioConfig.ToList(data1);
            AudioConfig = new Dictionary<string, XAudioConfig>();
            // String IDs are used verbatim as keys, so lookups must match the cell text exactly,
            // including any spaces.
            for (int i = 0; i < AudioConfigs.Count; i++) AudioConfig.Add(AudioConfigs[i].ID, AudioConfigs[i]);
            www = new WWW(TPath.GetWWWPath("Data/XML/XBehavior.xml"));
            yield return www;
            DataStream data2 = DataStream.Create("XBehavior", www.text);
            www.Dispose();
            Behaviors = XBehavior.ToList(data2);
            Behavior = new Dictionary<int, XBehavior>();
            // Int IDs come from GetInt, so a row with an empty ID cell is keyed int.MinValue, and
            // two such rows collide in Add.
            for (int i = 0; i < Behaviors.Count; i++) Behavior.Add(Behaviors[i].ID, Behaviors[i]);
            www = new WWW(TPath.GetWWWPath("Data/XML/XBehaviorConfig.xml"));
            yield return www;
            DataStream data3 = DataStream.Create("XBehaviorConfig", www.text);
            www.Dispose();
            BehaviorConfigs = XBehaviorConfig.ToList(data3);
            BehaviorConfig = new Dictionary<string, XBehaviorConfig>();
            for (int i = 0; i < BehaviorConfigs.Count; i++) BehaviorConfig.Add(BehaviorConfigs[i].ID, BehaviorConfigs[i]);
            www = new WWW(TPath.GetWWWPath("Data/XML/XCard.xml"));
            yield return www;
            DataStream data4 = DataStream.Create("XCard", www.text);
            www.Dispose();
            Cards = XCard.ToList(data4);
            // Keyed by XCard.ID only; XCard's other int columns, such as NPC or Rank, are stored
            // raw and are not resolved against Npc or Rank here.
            this.Card = new Dictionary<int, XCard>();
            for (int i = 0; i < Cards.Count; i++) this.Card.Add(Cards[i].ID, Cards[i]);
            www = new WWW(TPath.GetWWWPath("Data/XML/XDestination.xml"));
            yield return www;
            DataStream data5 = DataStream.Create("XDestination", www.text);
            www.Dispose();
            Destinations = XDestination.ToList(data5);
            Destination = new Dictionary<int, XDestination>();
            for (int i = 0; i < Destinations.Count; i++) Destination.Add(Destinations[i].ID, Destinations[i]);
            www = new WWW(TPath.GetWWWPath("Data/XML/XDewConfig.xml"));
            yield return www;
            DataStream data6 = DataStream.Create("XDewConfig", www.text);
            www.Dispose();
            DewConfigs = XDewConfig.ToList(data6);
            DewConfig = new Dictionary<string, XDewConfig>();
            for (int i = 0; i < DewConfigs.Count; i++) DewConfig.Add(DewConfigs[i].ID, DewConfigs[i]);
            www = new WWW(TPath.GetWWWPath("Data/XML/XDewdrop.xml"));
            yield return www;
            DataStream data7 = DataStream.Create("XDewdrop", www.text);
            www.Dispose();
            Dewdrops = XDewdrop.ToList(data7);
            Dewdrop = new Dictionary<int, XDewdrop>();
            for (int i = 0; i < Dewdrops.Count; i++) Dewdrop.Add(Dewdrops[i].ID, Dewdrops[i]);
            www = new WWW(TPath.GetWWWPath("Data/XML/XEnvironment.xml"));
            yield return www;
            DataStream data8 = DataStream.Create("XEnvironment", www.text);
            www.Dispose();
            Environments = XEnvironment.ToList(data8);
            Environment = new Dictionary<string, XEnvironment>();
            // Environment is one of seven string-keyed tables, together with Area, AudioConfig,
            // BehaviorConfig, DewConfig, NpcConfig and Record; the other thirteen use int IDs.
            for (int i = 0; i < Environments.Count; i++) Environment.Add(Environments[i].ID, Environments[i]);
            www = new WWW(TPath.GetWWWPath("Data/XML/XEquipment.xml"));
            yield return www;
            DataStream data9 = DataStream.Create("XEquipment", www.text);
            www.Dispose();
            Equipments = XEquipment.ToList(data9);
            Equipment = new Dictionary<int, XEquipment>();
            for (int i = 0; i < Equipments.Count; i++) Equipment.Add(Equipments[i].ID, Equipments[i]);
            www = new WWW(TPath.GetWWWPath("Data/XML/XItem.xml"));
            yield return www;
            DataStream data10 = DataStream.Create("XItem", www.text);
            www.Dispose();
            this.Items = XItem.ToList(data10);
            this.Item = new Dictionary<int, XItem>();
            for (int i = 0; i < this.Items.Count; i++) this.Item.Add(this.Items[i].ID, this.Items[i]);
            www = new WWW(TPath.GetWWWPath("Data/XML/XNpc.xml"));
            yield return www;
            DataStream data11 = DataStream.Create("XNpc", www.text);
            www.Dispose();
            Npcs = XNpc.ToList(data11);
            this.Npc = new Dictionary<int, XNpc>();
            for (int i = 0; i < Npcs.Count; i++) this.Npc.Add(Npcs[i].ID, Npcs[i]);
            www = new WWW(TPath.GetWWWPath("Data/XML/XNpcConfig.xml"));
            yield return www;
            DataStream data12 = DataStream.Create("XNpcConfig", www.text);
            www.Dispose();
            NpcConfigs = XNpcConfig.ToList(data12);
            NpcConfig = new Dictionary<string, XNpcConfig>();
            for (int i = 0; i < NpcConfigs.Count; i++) NpcConfig.Add(NpcConfigs[i].ID, NpcConfigs[i]);
            www = new WWW(TPath.GetWWWPath("Data/XML/XNpcGift.xml"));
            yield return www;
            DataStream data13 = DataStream.Create("XNpcGift", www.text);
            www.Dispose();
            NpcGifts = XNpcGift.ToList(data13);
            // A new dictionary is created on every run, so a repeated LoadAll replaces each lookup
            // instead of adding to the old one and hitting duplicate keys.
            NpcGift = new Dictionary<int, XNpcGift>();
            for (int i = 0; i < NpcGifts.Count; i++) NpcGift.Add(NpcGifts[i].ID, NpcGifts[i]);
            www = new WWW(TPath.GetWWWPath("Data/XML/XRank.xml"));
            yield return www;
            DataStream data14 = DataStream.Create("XRank", www.text);
            www.Dispose();
            Ranks = XRank.ToList(data14);
            Rank = new Dictionary<int, XRank>();
            for (int i = 0; i < Ranks.Count; i++) Rank.Add(Ranks[i].ID, Ranks[i]);
            www = new WWW(TPath.GetWWWPath("Data/XML/XRecharge.xml"));
            yield return www;
            DataStream data15 = DataStream.Create("XRecharge", www.text);
            www.Dispose();
            Recharges = XRecharge.ToList(data15);
            Recharge = new Dictionary<int, XRecharge>();
            for (int i = 0; i < Recharges.Count; i++) Recharge.Add(Recharges[i].ID, Recharges[i]);
            www = new WWW(TPath.GetWWWPath("Data/XML/XRecord.xml"));
            yield return www;
            DataStream data16 = DataStream.Create("XRecord", www.text);
            www.Dispose();
            Records = XRecord.ToList(data16);
            this.Record = new Dictionary<string, XRecord>();
            for (int i = 0; i < Records.Count; i++) this.Record.Add(Records[i].ID, Records[i]);
            www = new WWW(TPath.GetWWWPath("Data/XML/XSeed.xml"));
            yield return www;
            DataStream data17 = DataStream.Create("XSeed", www.text);
            www.Dispose();
            Seeds = XSeed.ToList(data17);
            this.Seed = new Dictionary<int, XSeed>();
            for (int i = 0; i < Seeds.Count; i++) this.Seed.Add(Seeds[i].ID, Seeds[i]);
            www = new WWW(TPath.GetWWWPath("Data/XML/XShop.xml"));
            yield return www;
            DataStream data18 = DataStream.Create("XShop", www.text);
            www.Dispose();
            Shops = XShop.ToList(data18);
            Shop = new Dictionary<int, XShop>();
            for (int i = 0; i < Shops.Count; i++) Shop.Add(Shops[i].ID, Shops[i]);
            www = new WWW(TPath.GetWWWPath("Data/XML/XTreasure.xml"));
            yield return www;
            DataStream data19 = DataStream.Create("XTreasure", www.text);
            www.Dispose();
            // Treasure is the last table loaded; if any earlier step threw, execution never
            // reaches it.
            this.Treasures = XTreasure.ToList(data19);
            this.Treasure = new Dictionary<int, XTreasure>();
            for (int i = 0; i < this.Treasures.Count; i++) this.Treasure.Add(this.Treasures[i].ID, this.Treasures[i]);
            // Reached only when every table above downloaded, parsed and indexed without an
            // exception escaping.
            IsCompleted = true;
        }
    }
}
