/*
 * Static helpers that add or remove card IDs in the profile's Cards list; the AndSave variants
 * also call GameProfile.SaveProfile after the change. Adds are checked against GameData.Data.Card,
 * while removals work by list position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FENDEZA
{
    /// <summary>
    /// 卡牌类
    /// </summary>
    public class Card
    {

        public Card() { }
        public static bool AddAndSave(int id)
        {
            if (!GameData.Data.Card.ContainsKey(id))
            {
                Debug.Log(id + "物品ID不存在");
                return false;
            }
            // Cards is a list, so the same ID can be held more than once.
            GameProfile.Profile.Cards.Add(id);
            GameProfile.SaveProfile();
            return true;
        }
        public static void AddCardsAndSave(List<int> ids)
        {
            // Each card goes through AddAndSave, so the profile is saved once per valid card
            // rather than once for the list.
            for (int i = 0; i < ids.Count; i++)
            {
                AddAndSave(ids[i]);
            }
        }
        public static bool MinusAndSave(int index)
        {
            // Rejects an index past the end: with 3 cards, index 3 gives 3 < 4 and returns false.
            if (GameProfile.Profile.Cards.Count < index + 1) return false;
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
            if (GameProfile.Profile.Cards.Count < index + 1) return false;
            GameProfile.Profile.Cards.RemoveAt(index);
            return true;
        }
    }
}
