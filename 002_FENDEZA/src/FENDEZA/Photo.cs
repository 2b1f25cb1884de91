/*
 * Copies an encrypted CG image into the device photo album. SavePhoto runs as a coroutine. It
 * locks the album window and game refresh, loads and decrypts the image bytes, and writes them
 * under a timestamped name in a folder that depends on the platform. SaveCompleted later unlocks
 * both and shows a message.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

namespace FENDEZA
{
    public class Photo
    {
        /// <summary>
        /// Both of these end up holding the full path of the last photo written.
        /// </summary>
        static string Path_save;//储存路径
        static string destination;
        /// <summary>
        /// Loads an encrypted CG picture, decrypts it and writes it to the device album; the album
        /// window stays Busy and refresh stays off until SaveCompleted runs or the load fails.
        /// </summary>
        public static IEnumerator SavePhoto(string imageName)
        {
            QMonoSingleton<GameController>.I.isCanRefresh = false;
            Presenter<wAlbumView>._view.WinState = WindowsState.Busy;
            string path = TPath.GetWWWPath("CG/" + imageName);
            WWW www = new WWW(path);
            // Yields one frame at a time until the load is done.
            while (!www.isDone)
            {
                yield return null;
            }
            // A load error writes nothing and gives the album back.
            if (!string.IsNullOrEmpty(www.error))
            {
                Debuger.LogError(www.error);
                QMonoSingleton<GameController>.I.isCanRefresh = true;
                Presenter<wAlbumView>._view.WinState = WindowsState.Show;
                yield break;
            }
            byte[] bytes = www.bytes;
            bytes = Encrypt.DecryptData(bytes);
            www.Dispose();
            www = null;

            DateTime date = DateTime.Now;
            // Name parts are zero-padded, e.g. 2024-03-05 07:08:09.010 gives photo240305070809010.
            string filename = string.Format("photo{0}{1:D2}{2:D2}{3:D2}{4:D2}{5:D2}{6:D3}.jpg", date.Year.ToString().Substring(2, 2), date.Month, date.Day, date.Hour, date.Minute, date.Second, date.Millisecond);

            // On platforms other than Android and iOS, nothing is written.
            if (Application.platform == RuntimePlatform.Android)
            {
                // The Android branch writes into a fixed shared folder and creates it first.
                destination = "/storage/emulated/0/DCIM/小小看世界";
                TPath.CreateDirectory(destination, true);
                destination = destination + "/" + filename;
                Path_save = destination;
                Debug.Log("路径：" + Path_save);
                File.WriteAllBytes(Path_save, bytes);
                PhotoTool.ScanMedia(Path_save);
                Resources.UnloadUnusedAssets();
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                destination = TPath.Sys_persistentDataPath;
                TPath.CreateDirectory(destination, true);
                // The file name is added with no separator here, unlike the Android branch.
                destination += filename;
                Path_save = destination;
                Debug.Log("路径：" + Path_save);
                File.WriteAllBytes(Path_save, bytes);
                PhotoTool.SavePhoto(Path_save);
                Resources.UnloadUnusedAssets();
            }
        }
        /// <summary>
        /// Undoes the lock that SavePhoto set: refresh is turned back on and the album window is
        /// shown again.
        /// </summary>
        public static void SaveCompleted()
        {
            QMonoSingleton<GameController>.I.isCanRefresh = true;
            Presenter<wAlbumView>._view.WinState = WindowsState.Show;
            wMsg.ShowMsg("保存成功", "已将图片保存到本地相册");
        }
    }
}
