/*
 * Holds the game settings that GameProfile saves and loads as JSON: four volume levels, an int
 * array and three string dictionaries, given first-run defaults in the constructor.
 */
using System.Collections.Generic;

namespace FENDEZA
{
	public class GameConfigData
	{
        public double soundVolume;
        public double musicVolume;
        public double soundSourceVolume;
        public double musicSourceVolume;
        public int[] testArray;
        public Dictionary<string, string> testDic;
        public Dictionary<string, string> testDic2;
        public Dictionary<string, string> testDic3;

        /// <summary>
        /// 构造函数,为第一次创建时候所需要初始化的数据(游戏设置)
        /// </summary>
        public GameConfigData() 
		{
			// The float literals widen to double when stored.
			soundVolume   			= 0.5f;
			musicVolume   			= 0.5f;
			soundSourceVolume   	= 1.0f;
			musicSourceVolume   	= 0.2f;
            testArray               = new int[] {1,2,3,4,5,6,7 };
            testDic                 = new Dictionary<string, string>();
            testDic.Add("test1" ,"1");
            testDic.Add("test2", "2");
            testDic2 = new Dictionary<string, string>();
            testDic2.Add("test1", "1");
            testDic2.Add("test2", "2");
            // testDic3 starts empty, while testDic and testDic2 each start with the keys test1 and
            // test2.
            testDic3 = new Dictionary<string, string>();
        }

        /// <summary>
        /// 保存的方法
        /// </summary>
        public void SaveListData() {
        }
    }
}
