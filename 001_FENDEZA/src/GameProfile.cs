/*
 * Reads and writes the profile and the settings as JSON through LitJson, each kept in three copies
 * under the persistent data path: a main file, a save backup written with it, and a load backup
 * refreshed after any successful read. The static Profile and Config fields hold the live objects
 * that every method here reads or replaces. LoadGameProfile is the entry point: Init puts defaults
 * in place, the loaders try the copies in turn, and both objects are then saved back. Read errors
 * become false, but write errors are not caught.
 */
using System.IO;
using System.Text;
using UnityEngine;
using LitJson;
using System;

namespace FENDEZA
{
    public class GameProfile
    {

        #region 需要记录的文件路径
        private static string PROFILE_PATH                = TPath.Sys_persistentDataPath + "Save/GameProfile";
        private static string PROFILE_PATH_BACKUP_SAVE    = TPath.Sys_persistentDataPath + "Save/GameProfile_BACKUP_SAVE";
        private static string PROFILE_PATH_BACKUP_LOAD    = TPath.Sys_persistentDataPath + "Save/GameProfile_BACKUP_LOAD";

        private static string CONFIG_PATH                 = TPath.Sys_persistentDataPath + "Save/GameConfig";
        private static string CONFIG_PATH_BACKUP_SAVE     = TPath.Sys_persistentDataPath + "Save/GameConfig_BACKUP_SAVE";
        private static string CONFIG_PATH_BACKUP_LOAD     = TPath.Sys_persistentDataPath + "Save/GameConfig_BACKUP_LOAD";
        #endregion

        
        public static GameProfileData Profile;//存储游戏数据（随需求动态变化）
        public static GameConfigData Config;//存储游戏配置（设置等等）
        /// <summary>
        /// Must run before any save, since saving reads Profile and Config. For each main file that
        /// is missing, it writes the defaults to that file and to its save backup.
        /// </summary>
        public static void Init()
        {
            Profile = new GameProfileData();
            Config = new GameConfigData();
            if (!File.Exists(PROFILE_PATH))
            {
                TPath.CreateDirectory(PROFILE_PATH, false);
                SaveProfile();
            }
            if (!File.Exists(CONFIG_PATH))
            {
                TPath.CreateDirectory(CONFIG_PATH, false);
                SaveConfig();
            }
        }
        public static void LoadGameProfile()
        {
            // Defaults are set first, so when every copy of a file fails to load, the defaults are
            // what gets saved below.
            Init();
            LoadConfig();
            LoadProfile();
            // Writing back repairs a damaged main file from whichever backup loaded.
            SaveConfig();
            SaveProfile();
        }
        #region 载入游戏设置
        public static void LoadConfig()
        {
            //依次读取存档、备份存档、读档备份，读取成功则写入读档备份
            if (LoadConfig(CONFIG_PATH) || LoadConfig(CONFIG_PATH_BACKUP_SAVE) || LoadConfig(CONFIG_PATH_BACKUP_LOAD))
            {
                // The || chain stops at the first copy that parses, and the load backup is then
                // refreshed from it. When all three fail, the load backup is left as it is.
                SaveConfig(CONFIG_PATH_BACKUP_LOAD);
            }
        }


        /// <summary>
        /// 对游戏配置的读与写
        /// @param:要写入的位置（存档，备档，读档备档）
        /// </summary>
        public static bool LoadConfig(string path)
        {
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(path);
                string jsonText = sr.ReadToEnd();
                // Config changes only after the whole text parses. A missing file or bad JSON
                // throws before this line, which leaves the old Config in place, and the catch
                // returns false.
                GameProfile.Config = JsonMapper.ToObject<GameConfigData>(jsonText);
                Debug.Log(path + "读取成功");
                return true;
            }
            catch (Exception)
            {

                Debug.Log(path + "读取错误");
                return false;
            }
            finally
            {
                if (sr != null)
                    sr.Close();
            }
        }

        /// <summary>
        /// 游戏设置的保存
        /// </summary>
        public static void SaveConfig()
        {
            SaveConfig(CONFIG_PATH);
            SaveConfig(CONFIG_PATH_BACKUP_SAVE);
        }

        /// <summary>
        /// 对游戏配置的读与写
        /// @param:要保存的位置（存档，备档，读档备档）
        /// </summary>
        public static void SaveConfig(string path)
        {
            // For GameConfigData this call has an empty body, so the fields are written as they
            // are.
            GameProfile.Config.SaveListData(); //储存时执行数据转换
            string jsonText = JsonMapper.ToJson(GameProfile.Config);
            SaveJson(jsonText, path);
        }
        #endregion
        #region 载入游戏存档
        public static void LoadProfile()
        {
            //依次读取存档、备份存档、读档备份，读取成功则写入读档备份
            if (LoadProfile(PROFILE_PATH) || LoadProfile(PROFILE_PATH_BACKUP_SAVE) || LoadProfile(PROFILE_PATH_BACKUP_LOAD))
            {
                SaveProfile(PROFILE_PATH_BACKUP_LOAD);
            }
        }

        /// <summary>
        /// 对游戏存档的读与写
        /// @param:要写入的位置（存档，备档，读档备档）
        /// </summary>
        public static bool LoadProfile(string path)
        {
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(path);
                string jsonText = sr.ReadToEnd();
                GameProfile.Profile = JsonMapper.ToObject<GameProfileData>(jsonText);
                // If rebuilding Item throws, the catch returns false even though Profile has
                // already been replaced at this point.
                GameProfile.Profile.LoadListData();
                Debug.Log(path + "读取成功");
                return true;
            }
            catch (Exception)
            {

                Debug.Log(path + "读取错误");
                return false;
            }
            finally
            {
                if (sr != null)
                    sr.Close();
            }
        }

        /// <summary>
        /// 游戏存档的保存
        /// </summary>
        public static void SaveProfile()
        {
            SaveProfile(PROFILE_PATH);
            SaveProfile(PROFILE_PATH_BACKUP_SAVE);
        }

        /// <summary>
        /// 对游戏存档的保存
        /// @param:要保存的位置（存档，备档，读档备档）
        /// </summary>
        public static void SaveProfile(string path)
        {
            GameProfile.Profile.SaveListData();
            string jsonText = JsonMapper.ToJson(GameProfile.Profile);
            SaveJson(jsonText, path);
        }
        #endregion
        private static void SaveJson(string jsonText, string path)
        {
            StreamWriter streamWriter = null;
            try
            {
                // Passing false truncates an existing file. Errors from opening or writing are not
                // caught here and reach the caller, while finally still closes the writer.
                streamWriter = new StreamWriter(path, false, Encoding.UTF8);
                streamWriter.Write(jsonText);
                streamWriter.Flush();
            }
            finally
            {
                if (streamWriter != null)
                    streamWriter.Close();
            }
        }
    }
}
