/*
 * Plain data record pairing an item ID with how many are held; Seed and Treasure extend it.
 */
using UnityEngine;

namespace FENDEZA
{
    /// <summary>
    /// 物品数据类
    /// </summary>
    public class Item
    {
        public int ID;                  //物品ID
        public int Count;               //物品数目
        public Item() { }
        public Item(int id, int count)
        {
            ID = id;
            Count = count;
        }
    }
}
