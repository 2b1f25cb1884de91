/*
 * Holds the player's settings: four volume levels and test collections, all given starting values
 * in the constructor. GameProfile creates one as the default, replaces it with the object read
 * from JSON, and serializes it back to disk.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FENDEZA
{
    /// <summary>
    /// 全局游戏设置数据表
    /// </summary>
    public class GameConfigData
    {
        //构造函数
        public GameConfigData()
        {
            //初始化
            soundVolume = 0.5; musicVolume = 0.5; soundSourceVolume = 1; musicSourceVolume = 0.2f;
            //数结构初始化,因为JsonMapper.ToObject不会初始化
            testArray = new int[] { 1, 2, 3, 4, 5, 6, 7 };
            testDic = new Dictionary<string, string>();
            testDic.Add("test1", "1");
            testDic.Add("test2", "2");
            testDic2 = new Dictionary<string, string>();
            testDic2.Add("test1", "1");
            testDic2.Add("test2", "2");
            testDic3 = new Dictionary<string, string>();
        }

        //声音
        public double soundVolume;
        public double musicVolume;
        public double soundSourceVolume;
        public double musicSourceVolume;

        //测试数组
        public int[] testArray;
        //测试集
        public Dictionary<string, string> testDic;
        public Dictionary<string, string> testDic2;
        public Dictionary<string, string> testDic3;

        /// <summary>
        /// GameProfile.SaveConfig calls this just before serializing; its body is empty, so the
        /// fields are written exactly as they stand.
        /// </summary>
        public void SaveListData()
        {
        }
    }
}
