/*
 * Builds the base folders and URLs that the game reads data from, then resolves relative asset
 * paths against them. Init fills the static path strings once per process. GetDataPath and
 * GetWWWPath then prefer a file that already exists in the persistent data folder and fall back to
 * streaming assets, so a copy in persistent data overrides the bundled one. The WWW_ strings are
 * URL forms for loaders that need a scheme, and the Sys_ strings are plain file system paths used
 * for existence checks.
 */
using System.IO;
using UnityEngine;

namespace FENDEZA
{
    public class TPath
    {
        /// <summary>
        /// Guards Init, so a second call keeps the paths set by the first one.
        /// </summary>
        private static bool _isInit;
        private static string _root = string.Empty;


        public static string WWW_StreamingAssets;

        public static string WWW_persistentDataPath;

        public static string Sys_StreamingAssets;

        public static string Sys_persistentDataPath;

        public static string DownloadPath;


        public static void Init()
        {
            if (_isInit)
            {
                return;
            }

            switch (Application.platform)
            {
                case RuntimePlatform.OSXEditor:
                case RuntimePlatform.OSXPlayer:
                case RuntimePlatform.WindowsPlayer:
                case RuntimePlatform.WindowsEditor:
                case RuntimePlatform.IPhonePlayer:
                    WWW_StreamingAssets = "file:///" + Application.streamingAssetsPath + "/";
                    WWW_persistentDataPath = "file:///" + Application.persistentDataPath + "/";
                    Sys_StreamingAssets = Application.streamingAssetsPath + "/";
                    Sys_persistentDataPath = Application.persistentDataPath + "/";
                    break;
                case RuntimePlatform.Android:
                    WWW_StreamingAssets = Application.streamingAssetsPath + "/";
                    WWW_persistentDataPath = "file:///" + Application.persistentDataPath + "/";
                    Sys_StreamingAssets = Application.streamingAssetsPath + "/";
                    Sys_persistentDataPath = Application.persistentDataPath + "/";
                    break;
                default:
                    WWW_StreamingAssets = Application.streamingAssetsPath + "/";
                    WWW_persistentDataPath = Application.persistentDataPath + "/";
                    Sys_StreamingAssets = Application.streamingAssetsPath + "/";
                    Sys_persistentDataPath = Application.persistentDataPath + "/";
                    break;
            }

            // Download staging folder, e.g. <persistent>/Temp/; the folder itself is not created
            // here.
            DownloadPath = Sys_persistentDataPath + "Temp/";
            _isInit = true;
        }


        /// <summary>
        /// Init must run first. Before it the Sys_ fields are null, and C# concatenation treats
        /// null as empty, so the checked and returned path stays relative to the working directory.
        /// </summary>
        public static string GetDataPath(string relativePath)
        {
            string dataPath = string.Empty;
            if (File.Exists(Sys_persistentDataPath + relativePath))
            {
                dataPath = Sys_persistentDataPath + relativePath;
            }
            else
            {
                dataPath = Sys_StreamingAssets + relativePath;
            }
            return dataPath;
        }

        public static string GetWWWPath(string relativePath)
        {
            string dataPath = string.Empty;
            // Existence is checked with the file system path, but the value returned is the
            // matching URL form.
            if (File.Exists(Sys_persistentDataPath + relativePath))
            {
                dataPath = WWW_persistentDataPath + relativePath;
            }
            else
            {
                dataPath = WWW_StreamingAssets + relativePath;
            }
            return dataPath;
        }

        /// <summary>
        /// With isDir true, path is a folder to create. Otherwise it names a file, and only its
        /// parent folder is created; the file itself is never made. Directory.CreateDirectory also
        /// builds any missing intermediate folders.
        /// </summary>
        public static void CreateDirectory(string path, bool isDir)
        {
            if (isDir)
            {
                if (Directory.Exists(path))
                {
                    return;
                }
                Directory.CreateDirectory(path);
            }
            else
            {
                // An existing file means its folder already exists, so nothing is done.
                if (File.Exists(path))
                {
                    return;
                }
                Directory.CreateDirectory(Directory.GetParent(path).FullName);
            }
        }
    }

}
