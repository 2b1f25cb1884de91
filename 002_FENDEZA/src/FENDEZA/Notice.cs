/*
 * Message record for a trip notice, one of three kinds chosen by constructor: plain text, items
 * gained with damaged treasures, or cards gained.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FENDEZA
{
    /// <summary>
    /// 行程通知数据类
    /// </summary>
    public class Notice
    {
        public ENoticeType Type;                //通知类
        public string Message;                  //通知信息
        public List<Item> Articles = new List<Item>();//获得物品列表
        public List<Treasure> Treasures = new List<Treasure>();//损坏秘宝列表
        public List<int> Card = new List<int>(); //获得卡牌
        public Notice() { }
        public Notice(string message)
        {
            Type = ENoticeType.Message;
            Message = message;
        }
        public Notice(List<Item> articles,List<Treasure> treasures)
        {
            Type = ENoticeType.Item;
            // The lists are copied, so later edits to the caller's lists do not change the notice;
            // lists a kind does not use stay empty.
            Articles = new List<Item>(articles);
            Treasures = new List<Treasure>(treasures);
        }
        public Notice(List<int> card)
        {
            Type = ENoticeType.Card;
            Card = new List<int>(card);
        }
    }
}
