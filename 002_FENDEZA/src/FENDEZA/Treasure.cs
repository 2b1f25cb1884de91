/*
 * Data records for a treasure with hit points and for a trip's load-out counts.
 */
using UnityEngine;

namespace FENDEZA
{
    /// <summary>
    /// 秘宝数据类
    /// </summary>
    public class Treasure:Item
    {
        public int MaxHP;            //最大HP
        public int HP;              //HP
        public Treasure() { }
        public Treasure(int id,int maxHp)
        {
            ID = id;
            MaxHP = maxHp;
            HP = MaxHP;
            // A new treasure starts at full HP with Count 1.
            Count = 1;
        }
        /// <summary>
        /// 当前状态
        /// </summary>
        public int State
        {
            get
            {
                // Half is taken as a float, so with MaxHP 5 the threshold is 2.5: HP 2 gives state
                // 2 and HP 3 gives state 1.
                if (HP < MaxHP / 2f)
                {
                    return 2;
                }
                else
                {
                    return 1;
                }
            }
        }
    }
    public class TripConfig
    {
        public int Baggage;         //背包容量
        public int Bento;           //便当数量
        public int Map;             //地图数量
        public int Treasure;        //秘宝个数
        /// <summary>
        /// Sets all four counts to 0.
        /// </summary>
        public TripConfig() {
            Baggage = 0;
            Bento = 0;
            Map = 0;
            Treasure = 0;
        }
        public TripConfig(int baggage,int bento,int map,int treasure)
        {
            Baggage = baggage;
            Bento = bento;
            Map = map;
            Treasure = treasure;
        }
    }
}
