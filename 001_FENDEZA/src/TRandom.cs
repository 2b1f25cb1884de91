using System;
using System.Collections.Generic;

namespace FENDEZA
{
    /// <summary>
    /// Builds a new Random from a Guid hash on every call, so calls are independent of any shared
    /// state.
    /// </summary>
    class TRandom
    {
        /// <summary>
        /// 获取随机数
        /// </summary>
        /// <param name="valueList"></param>
        /// <returns></returns>
        public static int GetRandomValueIndex(List<float> valueList)
        {
            List<int> intList = new List<int>();
            for (int i = 0; i < valueList.Count; i++)
            {
                intList.Add((int)(valueList[i] * 10000));
            }
            return GetRandomValueIndex(intList);
        }

        /// <summary>
        /// 获得随机数
        /// </summary>
        /// <param name="valueList"></param>
        /// <returns></returns>
        public static int GetRandomValueIndex(List<int> valueList)
        {
            int min = 1;
            int max = 0;
            for (int i = 0; i < valueList.Count; i++)
            {
                max += valueList[i];
            }
            // The range is 1..max inclusive, so each entry is drawn by its weight alone and an
            // entry with zero weight never.
            int value = GetRandomInt(min, max);
            int total = 0;
            for (int i = 0; i < valueList.Count; i++)
            {
                total += valueList[i];
                if (total >= value)
                {
                    return i;
                }
            }
            // Only reached when the weights add up to 0, where no entry can match.
            return -1;
        }

        /// <summary>
        /// 获得随机概率值
        /// </summary>
        /// <param name="probability"></param>
        /// <returns></returns>
        public static bool GetRandomBool(float probability)
        {
            // A probability of 1 or more is always true. A probability of 0 is true only if
            // NextDouble returns exactly 0.
            return probability >= GetRandomFloat();
        }

        private static int GetRandomSeedbyGuid()
        {
            return Guid.NewGuid().GetHashCode();
        }

        /// <summary>
        /// 获取int值
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static int GetRandomInt(int min, int max)
        {
            int seed = GetRandomSeedbyGuid();
            Random random = new Random(seed);
            // Next excludes its upper bound, so max + 1 makes max reachable. This overflows when
            // max is int.MaxValue.
            return random.Next(min, max + 1);
        }

        /// <summary>
        /// 获取float值
        /// </summary>
        /// <returns></returns>
        public static float GetRandomFloat()
        {
            int seed = GetRandomSeedbyGuid();
            Random random = new Random(seed);
            return (float)random.NextDouble();
        }
    }
}
