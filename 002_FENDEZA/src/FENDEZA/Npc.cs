/*
 * Unlocks NPCs named by cards: each card ID is looked up in GameData.Data.Card, and its NPC field,
 * cast to ENpc, is added to the profile's UnLockedNPC list. UnLockAndSave also saves the profile
 * after each newly unlocked NPC.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FENDEZA
{
    public class Npc
    {
        public Npc() { }
        public static void UnLock(List<int> cards)
        {
            for (int i = 0; i < cards.Count; i++)
            {
                UnLock(cards[i]);
            }
        }
        public static void UnLock(int card)
        {
            if (!GameData.Data.Card.ContainsKey(card))
            {
                Debug.Log(card + "物品ID不存在");
                return;
            }
            int npcID = GameData.Data.Card[card].NPC;
            // An NPC value of -1 means the card unlocks nobody, and an NPC already unlocked is
            // skipped, so the list holds each NPC once.
            if (npcID == -1) return;
            if (GameProfile.Profile.UnLockedNPC.Contains((ENpc)npcID)) return;
            GameProfile.Profile.UnLockedNPC.Add((ENpc)npcID);
        }
        public static void UnLockAndSave(List<int> cards)
        {
            for (int i = 0; i < cards.Count; i++)
            {
                UnLockAndSave(cards[i]);
            }
        }
        public static void UnLockAndSave(int card)
        {
            if (!GameData.Data.Card.ContainsKey(card))
            {
                Debug.Log(card + "物品ID不存在");
                return;
            }
            int npcID = GameData.Data.Card[card].NPC;
            if (npcID == -1) return;
            if (GameProfile.Profile.UnLockedNPC.Contains((ENpc)npcID)) return;
            GameProfile.Profile.UnLockedNPC.Add((ENpc)npcID);
            // A save happens only when an NPC was added, so repeated cards cause no save.
            GameProfile.SaveProfile();
        }
    }
}
