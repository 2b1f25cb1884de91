/*
 * Defines Item, an id with a count, and Notice, a message to the player whose Type says which
 * payload it carries. A notice holds plain text, items with treasures, or card ids. The list
 * fields start empty, so the payloads a notice does not use are empty lists rather than null.
 */
using System;
using System.Collections.Generic;

namespace FENDEZA
{
    public class Item
    {
        public int ID;
        public int Count;

        public Item()
        {
        }

        public Item(int id, int count)
        {
            ID = id;
            Count = count;
        }
    }

    public class Notice
    {
        public ENoticeType Type;
        public string Message;
        public List<Item> Articles = new List<Item>();
        public List<Treasure> Treasures = new List<Treasure>();
        public List<int> Card = new List<int>();

        public Notice()
        {
        }

        public Notice(string message)
        {
            Type = ENoticeType.Message;
            Message = message;
        }

        public Notice(List<Item> articles, List<Treasure> treasures)
        {
            Type = ENoticeType.Item;
            // The lists are copied, so later changes to the caller's lists do not reach the
            // notice; the Item and Treasure objects inside are still shared.
            Articles = new List<Item>(articles);
            this.Treasures = new List<Treasure>(treasures);
        }

        public Notice(List<int> card)
        {
            Type = ENoticeType.Card;
            // The card id list is copied in the same way.
            this.Card = new List<int>(card);
        }
    }
}
