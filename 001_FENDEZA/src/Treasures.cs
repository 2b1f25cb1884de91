/*
 * Adds and removes Treasure objects in the profile's Treasures list. Additions are checked against
 * GameData.Data.Treasure, and removals go by position. The AndSave variants persist the profile.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FENDEZA
{
    public class Treasures
    {
        public static bool AddAndSave(Treasure treasure)
        {
            if (!GameData.Data.Treasure.ContainsKey(treasure.ID))
            {
                Debug.Log(treasure.ID + "秘宝ID不存在");
                return false;
            }
            // The object itself is appended, and the same treasure or id can appear more than
            // once.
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
            // Each treasure goes through Add without saving, and the profile is saved once at the
            // end.
            for (int i = 0; i < treasures.Count; i++)
            {
                Treasure treasure = treasures[i];
                Add(treasure);
            }
            GameProfile.SaveProfile();
        }

        public static void Add(List<Treasure> treasures)
        {
            for (int i = 0; i < treasures.Count; i++)
            {
                Treasure treasure = treasures[i];
                Add(treasure);
            }
        }

        public static void Minus(int index)
        {
            // The index is not range-checked here, so an index outside the list makes RemoveAt
            // throw ArgumentOutOfRangeException.
            GameProfile.Profile.Treasures.RemoveAt(index);
        }

        public static void MinusAndSave(int index)
        {
            GameProfile.Profile.Treasures.RemoveAt(index);
            GameProfile.SaveProfile();
        }
    }
}
