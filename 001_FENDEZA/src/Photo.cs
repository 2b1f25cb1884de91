using FENDEZA;
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace FENDEZA
{
    public class Photo
    {
        private static string Path_save;
        private static string destination;

        /// <summary>
        /// Coroutine that copies a bundled CG picture into the phone album. It puts the album view
        /// into Busy, and SaveCompleted, or a failed load, returns it to Show.
        /// </summary>
        public static IEnumerator SavePhoto(string imageName)
        {
            //回调到wAlbumView中
            QMonoSingleton<GameController>.I.isCanRefresh = false;
            Presenter<wAlbumView>._view.WinState = WindowsState.Busy;

            string path = TPath.GetWWWPath("CG/" + imageName);
            byte[] bytes;
            using (WWW www = new WWW(path))
            {
                yield return www;
                // A load error writes nothing and gives the album back.
                if (!string.IsNullOrEmpty(www.error))
                {
                    Debuger.LogError(www.error);
                    QMonoSingleton<GameController>.I.isCanRefresh = true;
                    Presenter<wAlbumView>._view.WinState = WindowsState.Show;
                    yield break;
                }
                bytes = www.bytes;
                // Bundled pictures are stored encrypted and must be decrypted before being written
                // out as a jpg.
                bytes = Encrypt.DecryptData(bytes);
                www.Dispose();
            }

            string filename;
            {
                DateTime now = System.DateTime.Now;
                // Names the file from a two-digit year, then month, day, hour, minute, second and
                // millisecond, zero-padded. A time at 2:05:07.3 gives parts "02","05","07","003",
                // so different times give different names.
                filename = string.Format("photo{0}{1:D2}{2:D2}{3:D2}{4:D2}{5:D2}{6:D3}.jpg", now.Year.ToString().Substring(2, 2), now.Month, now.Day, now.Hour, now.Minute, now.Second, now.Millisecond);
            }

            if (Application.platform == RuntimePlatform.Android)
            {
                //写路径 
                destination = "/storage/emulated/0/DCIM/小小看世界";
                TPath.CreateDirectory(destination, true);
                destination = destination + "/" + filename;
                Path_save = destination;
                Debug.Log("路径：" + Path_save);
                File.WriteAllBytes(Path_save, bytes);
                //启动图片通告媒体中心
                PhotoTool.ScanMedia(Path_save);
                Resources.UnloadUnusedAssets();
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                destination = TPath.Sys_persistentDataPath;
                TPath.CreateDirectory(destination, true);
                // The filename is appended with no separator, so Sys_persistentDataPath must
                // already end in a slash.
                destination += filename;
                Path_save = destination;
                Debug.Log("路径：" + Path_save);
                File.WriteAllBytes(Path_save, bytes);
                //启动图片通告媒体中心
                PhotoTool.SavePhoto(Path_save);
                Resources.UnloadUnusedAssets();
            }
        }

        public static void SaveCompleted()
        {
            //回调到wAlbumView中
            QMonoSingleton<GameController>.I.isCanRefresh = true;
            Presenter<wAlbumView>._view.WinState = WindowsState.Show;

            wMsg.ShowMsg("保存成功", "已将图片保存到本地相册");
        }
    }
}
