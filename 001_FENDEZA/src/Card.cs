/*
 * Adds and removes card ids in the player profile's Cards list. Additions are checked against
 * GameData.Data.Card, and removals go by list position. The AndSave variants persist the profile
 * after every change; the plain ones only change it in memory.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FENDEZA
{
    public class Card
    {
        public static bool AddAndSave(int id)
        {
            if (!GameData.Data.Card.ContainsKey(id))
            {
                Debug.Log(id + "物品ID不存在");
                return false;
            }

            // Cards is a list, so adding the same id twice keeps two entries.
            GameProfile.Profile.Cards.Add(id);
            GameProfile.SaveProfile();
            return true;
        }

        public static void AddCardsAndSave(List<int> ids)
        {
            // Each id goes through AddAndSave, so the profile is saved once per valid id, and
            // invalid ids are logged and skipped.
            for (int i = 0; i < ids.Count; i++)
            {
                AddAndSave(ids[i]);
            }
        }
        
        public static bool MinusAndSave(int index)
        {
            // The index must be below Count: with 3 cards, index 3 gives 3 < 4 and returns false
            // without changing anything.
            if (GameProfile.Profile.Cards.Count < index + 1)
            {
                return false;
            }
            GameProfile.Profile.Cards.RemoveAt(index);
            GameProfile.SaveProfile();
            return true;
        }

        public static bool AddCard(int id)
        {
            if (!GameData.Data.Card.ContainsKey(id))
            {
                Debug.Log(id + "物品ID不存在");
                return false;
            }

            GameProfile.Profile.Cards.Add(id);
            return true;
        }

        public static void AddCards(List<int> ids)
        {
            for (int i = 0; i < ids.Count; i++)
            {
                AddCard(ids[i]);
            }
        }
        
        public static bool Minus(int index)
        {
            if (GameProfile.Profile.Cards.Count < index + 1)
            {
                return false;
            }
            GameProfile.Profile.Cards.RemoveAt(index);
            return true;
        }
    }
}
