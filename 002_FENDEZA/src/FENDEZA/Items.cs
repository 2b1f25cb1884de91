/*
 * Static helpers that change the profile's item stock, a dictionary holding one Item per ID keyed
 * by the ID as a string. Every call first checks the ID against GameData.Data.Item, logging and
 * returning false when it is unknown. Adds merge into an existing entry by raising its Count or
 * insert a new one, and removals refuse when stock is short. The AndSave variants call
 * GameProfile.SaveProfile after the change, while the plain variants leave saving to the caller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FENDEZA
{
    public class Items
    {
        public Items() { }
        public static bool AddAndSave(int id,int count)
        {
            if (!GameData.Data.Item.ContainsKey(id))
            {
                Debug.Log(id + "物品ID不存在");
                return false;
            }
            // Profile keys are strings, so the int ID is converted with ToString for every lookup;
            // ID 5 is stored under "5".
            if (GameProfile.Profile.Item.ContainsKey(id.ToString()))
            {
                Item item = GameProfile.Profile.Item[id.ToString()];
                // Counts merge: holding 2 of item 5 and adding 3 leaves one entry with Count 5.
                item.Count += count;
                GameProfile.Profile.Item[id.ToString()] = item;
                GameProfile.SaveProfile();
                return true;
            }
            else
            {
                Item item = new Item(id, count);
                GameProfile.Profile.Item.Add(id.ToString(),item);
                GameProfile.SaveProfile();
                return true;
            }
        }
        public static bool AddAndSave(Item item)
        {
            if (!GameData.Data.Item.ContainsKey(item.ID))
            {
                Debug.Log(item.ID + "物品ID不存在");
                return false;
            }
            if (GameProfile.Profile.Item.ContainsKey(item.ID.ToString()))
            {
                Item temp = GameProfile.Profile.Item[item.ID.ToString()];
                temp.Count += item.Count;
                GameProfile.Profile.Item[item.ID.ToString()] = temp;
                GameProfile.SaveProfile();
                return true;
            }
            else
            {
                // The passed Item object itself goes into the profile, so later changes the caller
                // makes to it change the stock too.
                GameProfile.Profile.Item.Add(item.ID.ToString(), item);
                GameProfile.SaveProfile();
                return true;
            }
        }
        public static void AddAndSave(List<Item> items)
        {
            for (int i = 0; i < items.Count; i++)
            {
                Item item = items[i];
                // Each item goes through the non-saving Add, unknown IDs are logged and skipped,
                // and the profile is saved once after the loop.
                Add(item);
            }
            GameProfile.SaveProfile();

        }
        public static bool MinusAndSave(int id,int count)
        {
            if (!GameData.Data.Item.ContainsKey(id))
            {
                Debug.Log(id + "物品ID不存在");
                return false;
            }
            if (GameProfile.Profile.Item.ContainsKey(id.ToString()))
            {
                Item item = GameProfile.Profile.Item[id.ToString()];
                // Removing more than is held fails with no change: with 2 held, MinusAndSave(5, 3)
                // returns false. A count can reach 0, and the entry then stays in the dictionary.
                if (item.Count < count) return false;
                item.Count -= count;
                GameProfile.Profile.Item[id.ToString()] = item;
                GameProfile.SaveProfile();
                return true;
            }
            else
            {
                // A valid ID that is not in the profile counts as none held, so removal fails.
                return false;
            }
        }



        public static bool Add(int id, int count)
        {
            if (!GameData.Data.Item.ContainsKey(id))
            {
                Debug.Log(id + "物品ID不存在");
                return false;
            }
            if (GameProfile.Profile.Item.ContainsKey(id.ToString()))
            {
                Item item = GameProfile.Profile.Item[id.ToString()];
                item.Count += count;
                GameProfile.Profile.Item[id.ToString()] = item;
                return true;
            }
            else
            {
                Item item = new Item(id, count);
                GameProfile.Profile.Item.Add(id.ToString(), item);
                return true;
            }
        }
        public static bool Add(Item item)
        {
            if (!GameData.Data.Item.ContainsKey(item.ID))
            {
                Debug.Log(item.ID + "物品ID不存在");
                return false;
            }
            if (GameProfile.Profile.Item.ContainsKey(item.ID.ToString()))
            {
                Item temp = GameProfile.Profile.Item[item.ID.ToString()];
                temp.Count += item.Count;
                GameProfile.Profile.Item[item.ID.ToString()] = temp;
                return true;
            }
            else
            {
                GameProfile.Profile.Item.Add(item.ID.ToString(), item);
                return true;
            }
        }
        /// <summary>
        /// Same as the saving list variant except that nothing is saved.
        /// </summary>
        public static void Add(List<Item> items)
        {
            for (int i = 0; i < items.Count; i++)
            {
                Item item = items[i];
                Add(item);
            }
        }
        public static bool Minus(int id, int count)
        {
            if (!GameData.Data.Item.ContainsKey(id))
            {
                Debug.Log(id + "物品ID不存在");
                return false;
            }
            if (GameProfile.Profile.Item.ContainsKey(id.ToString()))
            {
                Item item = GameProfile.Profile.Item[id.ToString()];
                if (item.Count < count) return false;
                item.Count -= count;
                GameProfile.Profile.Item[id.ToString()] = item;
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
