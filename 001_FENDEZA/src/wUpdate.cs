/*
 * Runs a hot update when the window is shown: a coroutine chain on the GameController singleton
 * compares a local version number with the server's, fetches a file list, downloads each listed
 * file into a staging folder, copies the staged files over persistent data, saves the new version
 * and restarts the game. The steps share the isOver flag. Each step sets it to stop the chain, and
 * UpdateLogic checks it after every step and starts the game normally instead. downloadList and
 * serverVersion carry data from earlier steps to later ones, so the steps must run in this order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Networking;

namespace FENDEZA
{
    /// <summary>
    /// Only OnShow does any work; the other lifecycle overrides are empty.
    /// </summary>
    public class wUpdate : Presenter<wUpdateView>
    {
        /// <summary>
        /// Read from the local ver file, while serverVersion comes from the server; any difference
        /// between the two triggers an update.
        /// </summary>
        private double localVersion;
        private double serverVersion;

        //本地版本地址
        private const string LOCAL_VERSION_PATH = "ver";
        //服务器版本地址
        private const string SERVER_VERSION_URL = "http://fileserver.example:41401/LSWJJFileServer/ver/ver";
        //服务器列表文件
        private const string SERVER_LIST_URL = "http://fileserver.example:41401/LSWJJFileServer/ver/List.txt";
        //列表是否下载完成
        bool isOver = false;
        //更新下载列表
        List<string> downloadList = new List<string>();

        /// <summary>
        /// 界面初始化对象
        /// </summary>
        public override void Init()
        {

        }

        public override void OnClose()
        {

        }

        public override void OnDestory()
        {
            base.OnDestory();
        }

        public override void OnExit()
        {

        }

        public override void OnHide()
        {

        }


        public override void OnRefresh()
        {

        }

        public override void OnShow()
        {
            // The chain runs as a coroutine on the GameController singleton, not on this
            // presenter.
            QMonoSingleton<GameController>.I.StartCoroutine(UpdateLogic());
        }


        public override void OnUpdate()
        {

        }

        //更新逻辑
        IEnumerator UpdateLogic()
        {
            //检查版本
            yield return QMonoSingleton<GameController>.I.StartCoroutine(CheckVersionWebRequest());

            //判断是否需要更新
            if (isOver)
            {
                // isOver is true here either after a failed check or when both versions are equal;
                // in both cases no file is touched.
                Debug.Log("版本检查失败或已是最新版本");
                //启动游戏
                ScenesManager.RefreshGame();
                yield break;
            }
            //下载更新列表文件
            yield return QMonoSingleton<GameController>.I.StartCoroutine(DownLoadListWebRequest());

            // Set on a request error or on a malformed line. An empty list leaves it false, so the
            // download step fetches nothing, but the copy step, the version write and the restart
            // still run.
            if (isOver)
            {
                Debug.Log("更新列表下载失败");
                //启动游戏
                ScenesManager.RefreshGame();
                yield break;
            }
            //从服务器下载，替换本地文件
            yield return QMonoSingleton<GameController>.I.StartCoroutine(DownLoadAssetsWebRequest());

            // Files already staged before a failure stay in the download folder until the next run
            // wipes it.
            if (isOver)
            {
                Debug.Log("更新资源下载失败");
                //启动游戏
                ScenesManager.RefreshGame();
                yield break;
            }

            //文件替换
            yield return QMonoSingleton<GameController>.I.StartCoroutine(CopyAssets());
            //更新完成
            yield return QMonoSingleton<GameController>.I.StartCoroutine(UpdateComplete());
        }

        //版本检查
        IEnumerator CheckVersionWebRequest()
        {
            Debug.Log("版本检查");
            //读取本地版本
            UnityWebRequest request = UnityWebRequest.Get(TPath.GetWWWPath(LOCAL_VERSION_PATH));
            // The local version is read through TPath.GetWWWPath with a three-second timeout; any
            // error, such as a missing file, skips the whole update.
            request.timeout = 3;
            yield return request.SendWebRequest();
            if (!string.IsNullOrEmpty(request.error))//有错误，直接过审
            {
                Debuger.Log(request.error);
                isOver = true;
                request.Dispose();
                yield break;
            }
            //解析返回值
            localVersion = System.Convert.ToDouble(request.downloadHandler.text, CultureInfo.InvariantCulture);
            request.Dispose();

            Debug.Log("本地版本：" + localVersion);
            //获取服务器版本
            request = UnityWebRequest.Get(SERVER_VERSION_URL);
            request.timeout = 3;
            yield return request.SendWebRequest();
            // Fails on a transport error or on a body that is not an invariant-culture number. For
            // example, "1.2" parses to 1.2, while "1,2" is rejected because NumberStyles.Float
            // allows no group separators.
            if (!string.IsNullOrEmpty(request.error) || !double.TryParse(request.downloadHandler.text, NumberStyles.Float, CultureInfo.InvariantCulture, out serverVersion))//有错误，直接过审
            {
                Debuger.Log(request.error);
                isOver = true;
                request.Dispose();
                yield break;
            }
            request.Dispose();
            Debug.Log("服务器版本：" + serverVersion);

            // Exact equality, so a lower server version also triggers an update: local 1.1 against
            // server 1.0 still updates.
            isOver = serverVersion == localVersion;
        }

        //更新列表下载
        IEnumerator DownLoadListWebRequest()
        {
            UnityWebRequest request = UnityWebRequest.Get(SERVER_LIST_URL);
            request.timeout = 3;
            yield return request.SendWebRequest();
            if (!string.IsNullOrEmpty(request.error))//有错误，直接过审
            {
                Debuger.Log(request.error);
                isOver = true;
                request.Dispose();
                yield break;
            }
            //解析更新列表
            string file = request.downloadHandler.text;
            request.Dispose();

            // Splits on each character of the platform's newline and drops empty pieces, so blank
            // lines never become entries.
            string[] lines = file.Split(System.Environment.NewLine.ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            downloadList = new List<string>(lines);
            if (downloadList.Count == 0)
            {
                //列表为空 直接启动游戏
                isOver = false;
                yield break;
            }
            //更新列表异常
            for (int i = 0; i < downloadList.Count; i++)
            {
                // Every line must hold exactly three '|' fields; a single bad line cancels the
                // whole update before anything is downloaded.
                if (downloadList[i].Split('|').Length != 3)
                {
                    isOver = true;
                    yield break;
                }
            }
        }

        //资源下载
        IEnumerator DownLoadAssetsWebRequest()
        {
            //每个文件的url
            string url = "";
            //下载到指定目录
            string downloadPath = "";
            //文件名
            string fileName = "";
            //创建下载文件
            if (System.IO.Directory.Exists(TPath.DownloadPath)) System.IO.Directory.Delete(TPath.DownloadPath, true);
            // Wiping and recreating the staging folder means CopyAssets only sees files from this
            // run.
            TPath.CreateDirectory(TPath.DownloadPath, true);
            UnityWebRequest request = null;
            for (int i = 0; i < downloadList.Count; i++)
            {
                // For a line "A|B|C", the request goes to A + C and the file is saved as
                // DownloadPath + B + C. A and B are concatenated as they are, so they need their
                // own trailing separators.
                url = downloadList[i].Split('|')[0];
                //手机读取目录
                downloadPath = TPath.DownloadPath + downloadList[i].Split('|')[1];
                fileName = downloadList[i].Split('|')[2];
                //目标文件必须位于下载目录内
                if (!IsInsideFolder(TPath.DownloadPath, downloadPath + fileName))
                {
                    // Rejects entries whose folder or name, for example one containing "../",
                    // resolves outside DownloadPath; nothing from such a list is copied.
                    Debuger.Log("更新列表路径无效：" + downloadList[i]);
                    if (request != null) request.Dispose();
                    isOver = true;
                    yield break;
                }
                //远端连接获取文件
                if (request != null) request.Dispose();
                // The previous request is disposed first, so only one request is alive at a time.
                request = UnityWebRequest.Get(url + fileName);
                yield return request.SendWebRequest();
                if (!string.IsNullOrEmpty(request.error))//有错误，直接过审
                {
                    Debuger.Log(request.error);
                    request.Dispose();
                    isOver = true;
                    yield break;
                }
                //写入下载文件
                byte[] bytes = request.downloadHandler.data;
                // Each file is written as soon as it arrives, so only one file's bytes are held in
                // memory.
                CreateFile(bytes, downloadPath, fileName);
                //等待下一帧
                yield return new WaitForEndOfFrame();
            }
            if (request != null) request.Dispose();
        }

        //文件替换
        IEnumerator CopyAssets()
        {
            //将DownLoad目录下的所有文件拷贝到本地目录，并覆盖原有文件
            string[] files = System.IO.Directory.GetFiles(TPath.DownloadPath, "*", System.IO.SearchOption.AllDirectories);
            for (int i = 0; i < files.Length; i++)
            {
                // Backslashes are turned into forward slashes before the string Replace, which
                // maps a staged file to the same relative path under persistent data. For example,
                // DownloadPath + "ui/a.ab" becomes Sys_persistentDataPath + "ui/a.ab".
                string sourcePath = files[i].Replace('\\', '/');
                string filePath = sourcePath.Replace(TPath.DownloadPath, TPath.Sys_persistentDataPath);
                //判断文件夹是否存在
                TPath.CreateDirectory(filePath, false);
                //拷贝文件到本地（覆盖）
                System.IO.File.Copy(sourcePath, filePath, true);
            }
            //清理下载目录
            System.IO.Directory.Delete(TPath.DownloadPath, true);
            yield return null;
        }

        //更新完成
        IEnumerator UpdateComplete()
        {
            // The server version is saved as invariant-culture text, the same format the version
            // check parses, and then the game restarts.
            Debug.Log("更新完成");
            //更新本地版本号
            CreateFile(serverVersion.ToString(CultureInfo.InvariantCulture), TPath.Sys_persistentDataPath, LOCAL_VERSION_PATH);
            yield return new WaitForEndOfFrame();
            QMonoSingleton<GameController>.I.RestartGame();
        }

        private static bool IsInsideFolder(string baseFolder, string path)
        {
            // An empty base falls back to the current working directory.
            string basePath = string.IsNullOrEmpty(baseFolder) ? System.IO.Directory.GetCurrentDirectory() : baseFolder;
            // The root gets exactly one trailing slash, so a base "dl" does not match a sibling
            // path such as "dl2/x".
            string root = System.IO.Path.GetFullPath(basePath).Replace('\\', '/').TrimEnd('/') + "/";
            string full = System.IO.Path.GetFullPath(path).Replace('\\', '/');
            // Ordinal comparison is case-sensitive; both paths are fully resolved first, so
            // "a/../b" forms are normalized before the check.
            return full.StartsWith(root, System.StringComparison.Ordinal);
        }

        private void CreateFile(byte[] bytes, string savePath, string fileName)
        {
            //判断目录是否存在
            TPath.CreateDirectory(savePath, true);
            // The directory is created first, and savePath and fileName are joined without a
            // separator.
            System.IO.FileStream stream = System.IO.File.Create(savePath + fileName);
            stream.Write(bytes, 0, bytes.Length);
            stream.Close();
            stream.Dispose();
        }

        /// <summary>
        /// Unlike the byte overload, this one creates no directory, so savePath must already exist.
        /// </summary>
        private void CreateFile(string text, string savePath, string fileName)
        {
            //创建文件
            System.IO.FileStream stream = new System.IO.FileStream(savePath + fileName, System.IO.FileMode.Create);
            System.IO.StreamWriter sw = new System.IO.StreamWriter(stream);
            //开始写入
            sw.Write(text);
            //清空缓冲区
            sw.Flush();
            //关闭流
            sw.Close();
            stream.Close();
        }
    }

}
