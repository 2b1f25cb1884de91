/*
 * Plain data record for a planted crop: its seed ID, when it was planted, and a play counter.
 */
using System;
using UnityEngine;

namespace FENDEZA
{
    /// <summary>
    /// 农作物数据类
    /// </summary>
    public class Crop
    {
        public int seedID;      //种子ID
        public DateTime plantTime;   //播种时间
        public int times;       //农作物游玩的次数
        public Crop() { }
        public Crop(int id, DateTime time)
        {
            seedID = id;
            plantTime = time;
            // A new crop starts with 3 plays.
            times = 3;
        }
    }
}
