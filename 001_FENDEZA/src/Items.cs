/*
 * Keeps item counts in the profile's Item dictionary, keyed by the item id as a string. Ids are
 * first checked against GameData.Data.Item, which is keyed by int. Adding increases the count of
 * an existing entry or creates a new one. Subtracting fails when the entry is missing or holds too
 * few. The AndSave variants persist the profile; the others change it in memory only.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FENDEZA
{
    public class Items
    {
        public static bool AddAndSave(int id, int count)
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
                GameProfile.SaveProfile();
                return true;
            }

            // A new entry starts at the given count; an existing entry only has its count raised.
            Item data = new Item(id, count);
            GameProfile.Profile.Item.Add(id.ToString(), data);
            GameProfile.SaveProfile();
            return true;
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
                Item i = GameProfile.Profile.Item[item.ID.ToString()];
                i.Count += item.Count;
                GameProfile.Profile.Item[item.ID.ToString()] = i;
                GameProfile.SaveProfile();
                return true;
            }

            // When the id is new, the passed Item object itself is stored, not a copy, so later
            // changes to that object change the profile entry.
            GameProfile.Profile.Item.Add(item.ID.ToString(), item);
            GameProfile.SaveProfile();
            return true;
        }

        public static void AddAndSave(List<Item> items)
        {
            // Each item goes through Add without saving, then the profile is saved once at the
            // end, even if some ids were rejected.
            for (int i = 0; i < items.Count; i++)
            {
                Item item = items[i];
                Add(item);
            }
            GameProfile.SaveProfile();
        }

        public static bool MinusAndSave(int id, int count)
        {
            if (!GameData.Data.Item.ContainsKey(id))
            {
                Debug.Log(id + "物品ID不存在");
                return false;
            }

            if (GameProfile.Profile.Item.ContainsKey(id.ToString()))
            {
                Item item = GameProfile.Profile.Item[id.ToString()];
                // Counts never go below zero: holding 5 and subtracting 7 returns false;
                // subtracting 5 leaves the entry in place with Count 0.
                if (item.Count < count)
                    return false;
                item.Count -= count;
                GameProfile.Profile.Item[id.ToString()] = item;
                GameProfile.SaveProfile();
                return true;
            }

            // A valid id that the player never owned returns false.
            return false;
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

            Item data = new Item(id, count);
            GameProfile.Profile.Item.Add(id.ToString(), data);
            return true;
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
                Item i = GameProfile.Profile.Item[item.ID.ToString()];
                i.Count += item.Count;
                GameProfile.Profile.Item[item.ID.ToString()] = i;
                return true;
            }

            // As with AddAndSave(Item), the caller's object becomes the stored entry.
            GameProfile.Profile.Item.Add(item.ID.ToString(), item);
            return true;
        }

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
                if (item.Count < count)
                    return false;
                item.Count -= count;
                GameProfile.Profile.Item[id.ToString()] = item;
                return true;
            }

            return false;
        }
    }
}
