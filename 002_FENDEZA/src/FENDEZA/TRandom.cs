using System.Collections.Generic;

namespace FENDEZA
{
    class TRandom
    {
        /// <summary>
        /// 获取随机数对应下标  float类型  自动换算  * 10000
        /// </summary>
        /// <param name="valueList"></param>
        /// <returns></returns>
        public static int GetRandomValueIndex(List<float> valueList)
        {
            List<int> weights = new List<int>();

            for (int i = 0; i < valueList.Count; i++)
            {
                weights.Add((int)(valueList[i] * 10000));
            }

            return GetRandomValueIndex(weights);
        }


        /// <summary>
        /// 获取随机数对应下标
        /// </summary>
        /// <param name="valueList"></param>
        /// <returns></returns>
        public static int GetRandomValueIndex(List<int> valueList)
        {
            int minNum = 1;
            int maxNum = 0;
            for (int i = 0; i < valueList.Count; i++)
            {
                // The total must fit in an int.
                maxNum += valueList[i];
            }
            // The draw is in 1..total inclusive, e.g. 1..10000 for [2500, 7500], where 1..2500
            // gives index 0; a zero weight is never drawn.
            int RandomNum = GetRandomInt(minNum, maxNum);

            int tempMax = 0;
            for (int j = 0; j < valueList.Count; j++)
            {
                tempMax += valueList[j];
                if (tempMax >= RandomNum)
                {
                    return j;
                }
            }

            return -1;
        }

        /// <summary>
        /// 概率计算
        /// </summary>
        /// <param name="probability">概率0_1</param>
        /// <returns></returns>
        public static bool GetRandomBool(float probability)
        {
            float randomValue = TRandom.GetRandomFloat();
            // The check is inclusive, so a probability of 1 always gives true and 0 gives true
            // only if the draw is exactly 0.
            if (probability >= randomValue)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 获取64生成的Guid数种子
        /// </summary>
        /// <returns></returns>
        private static int GetRandomSeedbyGuid()
        {
            // A new seed on every call, so two Randoms made in the same tick still differ.
            return System.Guid.NewGuid().GetHashCode();
        }

        /// <summary>
        /// 获取随机 int
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static int GetRandomInt(int min, int max)
        {
            int seed = GetRandomSeedbyGuid();
            System.Random random = new System.Random(seed);
            // Next's upper bound is exclusive, so max + 1 makes max reachable.
            return random.Next(min, max + 1);
        }

        /// <summary>
        /// 获取随机  float
        /// </summary>
        /// <returns></returns>
        public static float GetRandomFloat()
        {
            int seed = GetRandomSeedbyGuid();
            System.Random random = new System.Random(seed);
            return (float)random.NextDouble();

        }
    }
}
