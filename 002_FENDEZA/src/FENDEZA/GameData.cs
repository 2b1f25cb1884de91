/*
 * Loads twenty configuration tables and keeps each one both as a list in file order and as a
 * dictionary keyed by the row's ID. LoadAll is a Unity coroutine: for each table it requests the
 * file, yields until the download finishes, feeds the text to DataStream and the table's ToList,
 * then fills the dictionary. Tables load one after another in a fixed order, and IsCompleted turns
 * true only after the last. Everything lives on the one shared instance reached through Data, so
 * callers should wait for IsCompleted before reading any table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FENDEZA
{
    public class GameData
    {
        /// <summary>
        /// Created on first access of Data and kept for the rest of the program; nothing here
        /// replaces it.
        /// </summary>
        private static GameData _gameData = null;
        public static GameData Data
        {
            get
            {
                if (_gameData == null)
                {
                    _gameData = new GameData();
                }
                return _gameData;
            }
        }

        /// <summary>
        /// Stays false until every table has been stored, so if the coroutine stops early it never
        /// becomes true; the setter is public, so other code can change it too.
        /// </summary>
        public bool IsCompleted { get; set; }
        /// <summary>
        /// Does nothing until run as a coroutine or iterated; a plain call only builds the
        /// iterator. A duplicate ID in any table makes Dictionary.Add throw, which ends the
        /// coroutine at that table: earlier tables stay loaded, later ones stay null, and
        /// IsCompleted stays false.
        /// </summary>
        public IEnumerator LoadAll()
        { 
            // The .xml files are read as plain lines of '▃'-separated fields, not parsed as XML;
            // the relative path goes through TPath.GetWWWPath before the request is made.
            WWW www = new WWW(@FENDEZA.TPath.GetWWWPath("Data/XML/XArea.xml"));
            yield return www;
            // The name given here is the one ToList writes into its error log when a row fails to
            // parse.
            DataStream data0= DataStream.Create("XArea", www.text);
            // The stream has already split the text into lines in its constructor, so the request
            // can be released before parsing starts.
            www.Dispose();
            // ToList catches its own parse errors and returns the rows read before the bad one, so
            // a malformed row shortens this table without stopping the load.
            Areas = XArea.ToList(data0);
             //转换为字典
            Area = new Dictionary<string, XArea>();
            // Add, not the indexer, so a second row with an ID already present throws instead of
            // overwriting; blank int IDs all become int.MinValue and collide the same way.
            for (int i = 0; i < Areas.Count; ++i)
            {
                Area.Add(Areas[i].ID, Areas[i]);
            }
            www = new WWW(@FENDEZA.TPath.GetWWWPath("Data/XML/XAudioConfig.xml"));
            yield return www;
            DataStream data1= DataStream.Create("XAudioConfig", www.text);
            www.Dispose();
            AudioConfigs = XAudioConfig.ToList(data1);
             //转换为字典
            AudioConfig = new Dictionary<string, XAudioConfig>();
            for (int i = 0; i < AudioConfigs.Count; ++i)
            {
                AudioConfig.Add(AudioConfigs[i].ID, AudioConfigs[i]);
            }
            www = new WWW(@FENDEZA.TPath.GetWWWPath("Data/XML/XBehavior.xml"));
            yield return www;
            DataStream data2= DataStream.Create("XBehavior", www.text);
            www.Dispose();
            Behaviors = XBehavior.ToList(data2);
             //转换为字典
            Behavior = new Dictionary<int, XBehavior>();
            for (int i = 0; i < Behaviors.Count; ++i)
            {
                Behavior.Add(Behaviors[i].ID, Behaviors[i]);
            }
            www = new WWW(@FENDEZA.TPath.GetWWWPath("Data/XML/XBehaviorConfig.xml"));
            yield return www;
            DataStream data3= DataStream.Create("XBehaviorConfig", www.text);
            www.Dispose();
            BehaviorConfigs = XBehaviorConfig.ToList(data3);
             //转换为字典
            BehaviorConfig = new Dictionary<string, XBehaviorConfig>();
            for (int i = 0; i < BehaviorConfigs.Count; ++i)
            {
                BehaviorConfig.Add(BehaviorConfigs[i].ID, BehaviorConfigs[i]);
            }
            www = new WWW(@FENDEZA.TPath.GetWWWPath("Data/XML/XCard.xml"));
            yield return www;
            DataStream data4= DataStream.Create("XCard", www.text);
            www.Dispose();
            Cards = XCard.ToList(data4);
             //转换为字典
            Card = new Dictionary<int, XCard>();
            for (int i = 0; i < Cards.Count; ++i)
            {
                Card.Add(Cards[i].ID, Cards[i]);
            }
            www = new WWW(@FENDEZA.TPath.GetWWWPath("Data/XML/XDestination.xml"));
            yield return www;
            DataStream data5= DataStream.Create("XDestination", www.text);
            www.Dispose();
            Destinations = XDestination.ToList(data5);
             //转换为字典
            Destination = new Dictionary<int, XDestination>();
            for (int i = 0; i < Destinations.Count; ++i)
            {
                Destination.Add(Destinations[i].ID, Destinations[i]);
            }
            www = new WWW(@FENDEZA.TPath.GetWWWPath("Data/XML/XDewConfig.xml"));
            yield return www;
            DataStream data6= DataStream.Create("XDewConfig", www.text);
            www.Dispose();
            DewConfigs = XDewConfig.ToList(data6);
             //转换为字典
            DewConfig = new Dictionary<string, XDewConfig>();
            for (int i = 0; i < DewConfigs.Count; ++i)
            {
                DewConfig.Add(DewConfigs[i].ID, DewConfigs[i]);
            }
            www = new WWW(@FENDEZA.TPath.GetWWWPath("Data/XML/XDewdrop.xml"));
            yield return www;
            DataStream data7= DataStream.Create("XDewdrop", www.text);
            www.Dispose();
            Dewdrops = XDewdrop.ToList(data7);
             //转换为字典
            Dewdrop = new Dictionary<int, XDewdrop>();
            for (int i = 0; i < Dewdrops.Count; ++i)
            {
                Dewdrop.Add(Dewdrops[i].ID, Dewdrops[i]);
            }
            www = new WWW(@FENDEZA.TPath.GetWWWPath("Data/XML/XEnvironment.xml"));
            yield return www;
            DataStream data8= DataStream.Create("XEnvironment", www.text);
            www.Dispose();
            // Inside GameData the simple name Environment means this field, not
            // System.Environment, so code in this class that wants the system class must write it
            // in full.
            Environments = XEnvironment.ToList(data8);
             //转换为字典
            Environment = new Dictionary<string, XEnvironment>();
            for (int i = 0; i < Environments.Count; ++i)
            {
                Environment.Add(Environments[i].ID, Environments[i]);
            }
            www = new WWW(@FENDEZA.TPath.GetWWWPath("Data/XML/XEquipment.xml"));
            yield return www;
            DataStream data9= DataStream.Create("XEquipment", www.text);
            www.Dispose();
            Equipments = XEquipment.ToList(data9);
             //转换为字典
            Equipment = new Dictionary<int, XEquipment>();
            for (int i = 0; i < Equipments.Count; ++i)
            {
                Equipment.Add(Equipments[i].ID, Equipments[i]);
            }
            www = new WWW(@FENDEZA.TPath.GetWWWPath("Data/XML/XItem.xml"));
            yield return www;
            DataStream data10= DataStream.Create("XItem", www.text);
            www.Dispose();
            Items = XItem.ToList(data10);
             //转换为字典
            Item = new Dictionary<int, XItem>();
            for (int i = 0; i < Items.Count; ++i)
            {
                Item.Add(Items[i].ID, Items[i]);
            }
            www = new WWW(@FENDEZA.TPath.GetWWWPath("Data/XML/XNpc.xml"));
            yield return www;
            DataStream data11= DataStream.Create("XNpc", www.text);
            www.Dispose();
            Npcs = XNpc.ToList(data11);
             //转换为字典
            Npc = new Dictionary<int, XNpc>();
            for (int i = 0; i < Npcs.Count; ++i)
            {
                Npc.Add(Npcs[i].ID, Npcs[i]);
            }
            www = new WWW(@FENDEZA.TPath.GetWWWPath("Data/XML/XNpcConfig.xml"));
            yield return www;
            DataStream data12= DataStream.Create("XNpcConfig", www.text);
            www.Dispose();
            NpcConfigs = XNpcConfig.ToList(data12);
             //转换为字典
            NpcConfig = new Dictionary<string, XNpcConfig>();
            for (int i = 0; i < NpcConfigs.Count; ++i)
            {
                NpcConfig.Add(NpcConfigs[i].ID, NpcConfigs[i]);
            }
            www = new WWW(@FENDEZA.TPath.GetWWWPath("Data/XML/XNpcGift.xml"));
            yield return www;
            DataStream data13= DataStream.Create("XNpcGift", www.text);
            www.Dispose();
            NpcGifts = XNpcGift.ToList(data13);
             //转换为字典
            NpcGift = new Dictionary<int, XNpcGift>();
            for (int i = 0; i < NpcGifts.Count; ++i)
            {
                NpcGift.Add(NpcGifts[i].ID, NpcGifts[i]);
            }
            www = new WWW(@FENDEZA.TPath.GetWWWPath("Data/XML/XRank.xml"));
            yield return www;
            DataStream data14= DataStream.Create("XRank", www.text);
            www.Dispose();
            Ranks = XRank.ToList(data14);
             //转换为字典
            Rank = new Dictionary<int, XRank>();
            for (int i = 0; i < Ranks.Count; ++i)
            {
                Rank.Add(Ranks[i].ID, Ranks[i]);
            }
            www = new WWW(@FENDEZA.TPath.GetWWWPath("Data/XML/XRecharge.xml"));
            yield return www;
            DataStream data15= DataStream.Create("XRecharge", www.text);
            www.Dispose();
            Recharges = XRecharge.ToList(data15);
             //转换为字典
            Recharge = new Dictionary<int, XRecharge>();
            for (int i = 0; i < Recharges.Count; ++i)
            {
                Recharge.Add(Recharges[i].ID, Recharges[i]);
            }
            www = new WWW(@FENDEZA.TPath.GetWWWPath("Data/XML/XRecord.xml"));
            yield return www;
            DataStream data16= DataStream.Create("XRecord", www.text);
            www.Dispose();
            Records = XRecord.ToList(data16);
             //转换为字典
            Record = new Dictionary<string, XRecord>();
            for (int i = 0; i < Records.Count; ++i)
            {
                Record.Add(Records[i].ID, Records[i]);
            }
            www = new WWW(@FENDEZA.TPath.GetWWWPath("Data/XML/XSeed.xml"));
            yield return www;
            DataStream data17= DataStream.Create("XSeed", www.text);
            www.Dispose();
            Seeds = XSeed.ToList(data17);
             //转换为字典
            Seed = new Dictionary<int, XSeed>();
            for (int i = 0; i < Seeds.Count; ++i)
            {
                Seed.Add(Seeds[i].ID, Seeds[i]);
            }
            www = new WWW(@FENDEZA.TPath.GetWWWPath("Data/XML/XShop.xml"));
            yield return www;
            DataStream data18= DataStream.Create("XShop", www.text);
            www.Dispose();
            Shops = XShop.ToList(data18);
             //转换为字典
            Shop = new Dictionary<int, XShop>();
            for (int i = 0; i < Shops.Count; ++i)
            {
                Shop.Add(Shops[i].ID, Shops[i]);
            }
            www = new WWW(@FENDEZA.TPath.GetWWWPath("Data/XML/XTreasure.xml"));
            yield return www;
            DataStream data19= DataStream.Create("XTreasure", www.text);
            www.Dispose();
            Treasures = XTreasure.ToList(data19);
             //转换为字典
            Treasure = new Dictionary<int, XTreasure>();
            for (int i = 0; i < Treasures.Count; ++i)
            {
                Treasure.Add(Treasures[i].ID, Treasures[i]);
            }

            // Set last, after all twenty dictionaries are filled; this is the only place the
            // loader marks itself done.
            IsCompleted = true;
        }
        //List
        public List<XArea> Areas; 
        /// <summary>
        /// Lists keep rows in file order, including rows whose IDs repeat, since each list is
        /// assigned before its dictionary is built; each stays null until its step in LoadAll has
        /// run.
        /// </summary>
        public List<XAudioConfig> AudioConfigs; 
        public List<XBehavior> Behaviors; 
        public List<XBehaviorConfig> BehaviorConfigs; 
        public List<XCard> Cards; 
        public List<XDestination> Destinations; 
        public List<XDewConfig> DewConfigs; 
        public List<XDewdrop> Dewdrops; 
        public List<XEnvironment> Environments; 
        public List<XEquipment> Equipments; 
        public List<XItem> Items; 
        public List<XNpc> Npcs; 
        public List<XNpcConfig> NpcConfigs; 
        public List<XNpcGift> NpcGifts; 
        public List<XRank> Ranks; 
        public List<XRecharge> Recharges; 
        public List<XRecord> Records; 
        public List<XSeed> Seeds; 
        public List<XShop> Shops; 
        public List<XTreasure> Treasures; 
        //Dictionary
        public Dictionary<string, XArea> Area;
        /// <summary>
        /// Each dictionary is created anew on every LoadAll run, so running it twice replaces
        /// earlier lookups instead of adding to them.
        /// </summary>
        public Dictionary<string, XAudioConfig> AudioConfig;
        public Dictionary<int, XBehavior> Behavior;
        public Dictionary<string, XBehaviorConfig> BehaviorConfig;
        public Dictionary<int, XCard> Card;
        public Dictionary<int, XDestination> Destination;
        public Dictionary<string, XDewConfig> DewConfig;
        public Dictionary<int, XDewdrop> Dewdrop;
        public Dictionary<string, XEnvironment> Environment;
        public Dictionary<int, XEquipment> Equipment;
        public Dictionary<int, XItem> Item;
        public Dictionary<int, XNpc> Npc;
        public Dictionary<string, XNpcConfig> NpcConfig;
        public Dictionary<int, XNpcGift> NpcGift;
        public Dictionary<int, XRank> Rank;
        public Dictionary<int, XRecharge> Recharge;
        public Dictionary<string, XRecord> Record;
        public Dictionary<int, XSeed> Seed;
        public Dictionary<int, XShop> Shop;
        /// <summary>
        /// Indexing with an ID that is not present throws KeyNotFoundException; TryGetValue returns
        /// false instead.
        /// </summary>
        public Dictionary<int, XTreasure> Treasure;
    }
}
