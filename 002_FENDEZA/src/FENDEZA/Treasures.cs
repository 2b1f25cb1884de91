/*
 * Static helpers that append treasures to the profile's Treasures list after checking their IDs in
 * GameData.Data.Treasure, and remove them by position. The AndSave variants call
 * GameProfile.SaveProfile, and the list variant saves once after adding all.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FENDEZA
{
    public class Treasures
    {
        public Treasures() { }
        public static bool AddAndSave(Treasure treasure)
        {
            if (!GameData.Data.Treasure.ContainsKey(treasure.ID))
            {
                Debug.Log(treasure.ID + "秘宝ID不存在");
                return false;
            }
            // Entries are kept as given, and the same ID can appear several times.
            GameProfile.Profile.Treasures.Add(treasure);
            GameProfile.SaveProfile();
            return true;
        }
        public static bool Add(Treasure treasure)
        {
            if (!GameData.Data.Treasure.ContainsKey(treasure.ID))
            {
                Debug.Log(treasure.ID + "秘宝ID不存在");
                return false;
            }
            GameProfile.Profile.Treasures.Add(treasure);
            return true;
        }
        public static void AddAndSave(List<Treasure> treasures)
        {
            for (int i = 0; i < treasures.Count; i++)
            {
                Treasure tr = treasures[i];
                // Unknown IDs are logged and skipped; the rest are still added.
                Add(tr);
            }
            GameProfile.SaveProfile();
        }
        public static void Add(List<Treasure> treasures)
        {
            for (int i = 0; i < treasures.Count; i++)
            {
                Treasure tr = treasures[i];
                Add(tr);
            }
        }
        public static void Minus(int index)
        {
            // An index outside the list makes List.RemoveAt throw ArgumentOutOfRangeException.
            GameProfile.Profile.Treasures.RemoveAt(index);
        }
        public static void MinusAndSave(int index)
        {
            GameProfile.Profile.Treasures.RemoveAt(index);
            GameProfile.SaveProfile();
        }
    }
}
