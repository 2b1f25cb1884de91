/*
 * Item subtype for seeds with no extra fields; its constructor sets ID and Count.
 */
using UnityEngine;

namespace FENDEZA
{
    /// <summary>
    /// 种子数据类
    /// </summary>
    public class Seed : Item
    {
        public Seed() { }
        public Seed(int id, int count)
        {
            ID = id;
            Count = count;
        }
    }
}
