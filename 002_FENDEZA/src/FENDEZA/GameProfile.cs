/*
 * Holds the shared profile and settings in static fields and persists each as JSON in three files:
 * a primary file, a save backup and a load backup. LoadGameProfile builds defaults, loads each
 * object from the first of its three files that parses, then writes memory back to the primary and
 * save-backup files. A successful load also refreshes the load backup.
 */
using System;
using System.IO;
using LitJson;
using UnityEngine;

namespace FENDEZA
{
    /// <summary>
    /// 全局游戏数据表
    /// </summary>
    public class GameProfile
    {
        //存储路径
        private static string PROFILE_PATH = TPath.Sys_persistentDataPath + "Save/GameProfile";
        private static string PROFILE_PATH_BACKUP_SAVE = TPath.Sys_persistentDataPath + "Save/GameProfile_BACKUP_SAVE";
        private static string PROFILE_PATH_BACKUP_LOAD = TPath.Sys_persistentDataPath + "Save/GameProfile_BACKUP_LOAD";

        private static string CONFIG_PATH = TPath.Sys_persistentDataPath + "Save/GameConfig";
        private static string CONFIG_PATH_BACKUP_SAVE = TPath.Sys_persistentDataPath + "Save/GameConfig_BACKUP_SAVE";
        private static string CONFIG_PATH_BACKUP_LOAD = TPath.Sys_persistentDataPath + "Save/GameConfig_BACKUP_LOAD";

        //游戏存档
        public static GameProfileData Profile;
        //游戏设置
        public static GameConfigData Config;

        /// <summary>
        /// 创建初始化
        /// </summary>
        public static void Init()
        {
            // Fresh defaults are built before any file is read, so if every file later fails to
            // parse the game still runs on these values.
            Profile = new GameProfileData();
            Config = new GameConfigData();

            // The defaults are written only when the primary file is missing; a file that exists
            // but fails to parse is left for the loaders, which fall back to the backups.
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

        /// <summary>
        /// 加载
        /// </summary>
        public static void LoadGameProfile()
        {
            Init();
            LoadConfig();
            LoadProfile();

            // Saving after the loads rewrites the primary and save-backup files from memory, so a
            // profile recovered from a backup also repairs the primary file.
            SaveConfig();
            SaveProfile();
        }

        #region 读写
        public static void LoadConfig()
        {
            // The || chain stops at the first file that parses; e.g. a corrupt primary with a good
            // save backup loads the backup and then copies it to the load backup. If all three
            // fail, Config keeps the Init defaults and nothing is written here.
            if (LoadConfig(CONFIG_PATH) || LoadConfig(CONFIG_PATH_BACKUP_SAVE) || LoadConfig(CONFIG_PATH_BACKUP_LOAD))
                SaveConfig(CONFIG_PATH_BACKUP_LOAD);
        }


        public static bool LoadConfig(string path)
        {
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(path);
                var jsonText = sr.ReadToEnd();
                // Config is assigned only after ToObject returns, so a parse failure leaves the
                // previous Config in place.
                Config = JsonMapper.ToObject<GameConfigData>(jsonText);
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

        public static void SaveConfig()
        {
            SaveConfig(CONFIG_PATH);
            SaveConfig(CONFIG_PATH_BACKUP_SAVE);

        }

        public static void SaveConfig(string path)
        {
            Config.SaveListData();
            string jsonText = JsonMapper.ToJson(Config);
            SaveJson(jsonText, path);
        }

        public static void LoadProfile()
        {
            if (LoadProfile(PROFILE_PATH) || LoadProfile(PROFILE_PATH_BACKUP_SAVE) || LoadProfile(PROFILE_PATH_BACKUP_LOAD))
                SaveProfile(PROFILE_PATH_BACKUP_LOAD);
        }

        public static bool LoadProfile(string path)
        {
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(path);
                var jsonText = sr.ReadToEnd();
                Profile = JsonMapper.ToObject<GameProfileData>(jsonText);
                // An exception here also makes this path count as failed, so the next file is
                // tried.
                Profile.LoadListData();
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

        public static void SaveProfile()
        {

            SaveProfile(PROFILE_PATH);
            SaveProfile(PROFILE_PATH_BACKUP_SAVE);

        }

        public static void SaveProfile(string path)
        {
            Profile.SaveListData();
            string jsonText = JsonMapper.ToJson(Profile);
            SaveJson(jsonText, path);
        }

        private static void SaveJson(string jsonText, string path)
        {
            StreamWriter sw = null;
            try
            {
                // false means overwrite rather than append. Write errors are not caught here, so
                // they reach the caller of SaveConfig or SaveProfile.
                sw = new StreamWriter(path, false, System.Text.Encoding.UTF8);
                sw.Write(jsonText);
                sw.Flush();
            }
            finally
            {
                if (sw != null)
                    sw.Close();
            }
        }
        #endregion
    }

}
