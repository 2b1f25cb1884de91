/*
 * Unlocks NPCs from card ids. Each card's GameData entry names an NPC id, and -1 means the card
 * has no NPC. An NPC is added to the profile's UnLockedNPC list only if it is not already there.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FENDEZA
{
    public class Npc
    {
        public static void UnLock(List<int> cards)
        {
            for (int i = 0; i < cards.Count; i++)
            {
                // Each card is handled alone, so invalid ids are logged and skipped without
                // stopping the loop.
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

            int id = GameData.Data.Card[card].NPC;
            if (id == -1)
                return;
            if(GameProfile.Profile.UnLockedNPC.Contains((ENpc)id))
                return;
            // The int from card data is cast to ENpc with no range check.
            GameProfile.Profile.UnLockedNPC.Add((ENpc)id);
        }



        public static void UnLockAndSave(List<int> cards)
        {
            for (int i = 0; i < cards.Count; i++)
            {
                // The profile may be saved once for each card that unlocks a new NPC.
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

            int id = GameData.Data.Card[card].NPC;
            if (id == -1)
                return;
            if(GameProfile.Profile.UnLockedNPC.Contains((ENpc)id))
                return;
            GameProfile.Profile.UnLockedNPC.Add((ENpc)id);
            // The save happens only when a new NPC was added; invalid cards, cards without an NPC
            // and already-unlocked NPCs all return before it.
            GameProfile.SaveProfile();
        }
    }
}
