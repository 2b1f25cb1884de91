/*
 * Runs a hot update as chained coroutines when the presenter is shown. It reads the local version
 * file and the server version, fetches a list of files, downloads each file into a fresh staging
 * folder, copies the staged files into the persistent data path, writes the new version and
 * restarts the game. The isOver flag carries each stage's outcome back to UpdateLogic. When the
 * flag is true after a stage, UpdateLogic logs, calls ScenesManager.RefreshGame and stops.
 * Coroutines run on GameController.I because this presenter is not a MonoBehaviour.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Networking;

namespace FENDEZA
{
    public class wUpdate : Presenter<wUpdateView>
    {
        //是否完成
        private bool isOver = false;

        //本地与服务器版本
        private double localVersion;
        /// <summary>
        /// After a successful update, this value is written out as the new local version.
        /// </summary>
        private double serverVersion;

        /// <summary>
        /// Used both as the name read through TPath.GetWWWPath and as the file name written under
        /// the persistent data path when the update completes.
        /// </summary>
        private const string LOCAL_VERSION_PATH = "ver";                                                                //本地版本信息
        private const string SERVER_VERSION_URL = "http://files.example:41401/LSWJJFileServer/ver/ver";      //服务器版本信息
        private const string SERVER_LIST_URL = "http://files.example:41401/LSWJJFileServer/ver/List.txt";   //服务器需要更新资源列表
        //需要下载的资源列表
        private List<string> downloadList = new List<string>();

        public wUpdate( ) {
        }

        public override void Init( ) {
        }
        public override void OnClose( ) {
        }
        public override void OnDestory( ) {
            base.OnDestory( );
        }
        public override void OnExit( ) {
        }
        public override void OnHide( ) {
        }
        public override void OnRefresh( ) {
        }
        public override void OnShow( ) {

            GameController.I.StartCoroutine( UpdateLogic( ) );
        }
        public override void OnUpdate( ) {
        }

        IEnumerator UpdateLogic( ) {
            //检查版本信息
            yield return GameController.I.StartCoroutine( CheckVersionWebRequest( ) );
            // isOver is also true when the versions match, so an up-to-date client takes the same
            // RefreshGame path as a failed check.
            if(isOver) {
                Debug.Log( "版本检查失败或已是最新版本" );
                ScenesManager.RefreshGame( );
                yield break;
            }
            //下载列表文件
            yield return GameController.I.StartCoroutine( DownLoadListWebRequest( ) );
            if(isOver) {
                Debug.Log( "更新列表下载失败" );
                ScenesManager.RefreshGame( );
                yield break;
            }
            //开始下载更新
            yield return GameController.I.StartCoroutine( DownLoadAssetsWebRequest( ) );
            if(isOver) {
                Debug.Log( "更新资源下载失败" );
                ScenesManager.RefreshGame( );
                yield break;
            }
            //下载完成拷贝到相应目录
            yield return GameController.I.StartCoroutine( CopyAssets( ) );
            //更新完成
            yield return GameController.I.StartCoroutine( UpdateComplete( ) );
        }
        IEnumerator CheckVersionWebRequest( ) {
            Debug.Log( "版本检查" );

            //获取本地版本号
            UnityWebRequest request = UnityWebRequest.Get( TPath.GetWWWPath( LOCAL_VERSION_PATH ) );
            // Each request gives up after 3 seconds.
            request.timeout = 3;
            yield return request.SendWebRequest( );
            if(!string.IsNullOrEmpty( request.error )) {
                Debuger.Log( request.error );
                isOver = true;
                request.Dispose( );
                yield break;
            }
            // The text is parsed with the invariant culture, so "1.2" reads as 1.2 whatever the
            // device locale is.
            localVersion = Convert.ToDouble( request.downloadHandler.text, CultureInfo.InvariantCulture );
            request.Dispose( );
            Debug.Log( "本地版本：" + localVersion );

            //获取服务器版本号
            request = UnityWebRequest.Get( SERVER_VERSION_URL );
            request.timeout = 3;
            yield return request.SendWebRequest( );
            if(!string.IsNullOrEmpty( request.error ) || !double.TryParse( request.downloadHandler.text, NumberStyles.Float, CultureInfo.InvariantCulture, out serverVersion )) {
                Debuger.Log( request.error );
                isOver = true;
                request.Dispose( );
                yield break;
            }
            request.Dispose( );
            Debug.Log( "服务器版本：" + serverVersion );

            //比对版本号
            isOver = serverVersion == localVersion ? true : false;
        }
        IEnumerator DownLoadListWebRequest( ) {
            UnityWebRequest request = UnityWebRequest.Get( SERVER_LIST_URL );
            request.timeout = 3;
            yield return request.SendWebRequest( );
            if(!string.IsNullOrEmpty( request.error )) {
                Debuger.Log( request.error );
                isOver = true;
                request.Dispose( );
                yield break;
            }

            //获取文件并解析
            string file = request.downloadHandler.text;
            request.Dispose( );
            // Each character of Environment.NewLine acts as a separator, and empty pieces are
            // dropped, so blank lines never reach the list.
            string[] lines = file.Split( Environment.NewLine.ToCharArray( ), StringSplitOptions.RemoveEmptyEntries );
            downloadList = new List<string>( lines );
            // An empty list leaves isOver false. UpdateLogic then downloads nothing, copies
            // nothing, and still writes the new version and restarts.
            if(downloadList.Count == 0) {
                isOver = false;
                yield break;
            }
            //为了比较下面的步骤解析是否正确
            if(downloadList.Exists( line => line.Split( '|' ).Length != 3 )) {
                isOver = true;
                yield break;
            }
        }
        IEnumerator DownLoadAssetsWebRequest( ) {
            string url = string.Empty;
            string downloadPath = string.Empty;
            string fileName = string.Empty;

            // The staging folder is rebuilt from empty so that leftovers from an earlier run are
            // not copied later.
            if(System.IO.Directory.Exists( TPath.DownloadPath )) {
                System.IO.Directory.Delete( TPath.DownloadPath, true );
            }
            TPath.CreateDirectory( TPath.DownloadPath, true );
            UnityWebRequest request = null;
            for(int i = 0 ; i < downloadList.Count ; i++) {
                url = downloadList[i].Split( '|' )[0];
                // The folder and file name are joined by plain concatenation here and in
                // CreateFile, so the folder field needs its own trailing separator. For example,
                // "sub/" plus "a.bin" gives sub/a.bin.
                downloadPath = TPath.DownloadPath + downloadList[i].Split( '|' )[1];
                fileName = downloadList[i].Split( '|' )[2];
                // Both the folder and the full file path must resolve under the staging root. A
                // field such as "../" stops the whole update.
                if(!IsInsideDownloadPath( downloadPath ) || !IsInsideDownloadPath( downloadPath + fileName )) {
                    Debuger.Log( "invalid download path: " + downloadList[i] );
                    if(request != null) {
                        request.Dispose( );
                    }
                    isOver = true;
                    yield break;
                }
                // Each request is disposed only when the next one is about to be created, and the
                // last one after the loop.
                if(request != null) {
                    request.Dispose( );
                }
                request = UnityWebRequest.Get( url + fileName );
                yield return request.SendWebRequest( );
                if(!string.IsNullOrEmpty( request.error )) {
                    Debuger.Log( request.error );
                    request.Dispose( );
                    isOver = true;
                    yield break;
                }
                byte[] bytes = request.downloadHandler.data;
                CreateFile( bytes, downloadPath, fileName );
                yield return new WaitForEndOfFrame( );
            }
            if(request != null) {
                request.Dispose( );
            }
        }
        IEnumerator CopyAssets( ) {
            var files = System.IO.Directory.GetFiles( TPath.DownloadPath, "*", System.IO.SearchOption.AllDirectories );
            for(int i = 0 ; i < files.Length ; i++) {
                string oldPath = files[i].Replace( '\\', '/' );
                // Swapping the staging root for the persistent root keeps the relative layout, so
                // staging/sub/a.bin becomes persistent/sub/a.bin.
                string newPath = oldPath.Replace( TPath.DownloadPath, TPath.Sys_persistentDataPath );

                TPath.CreateDirectory( newPath, false );
                // Existing files are overwritten.
                System.IO.File.Copy( oldPath, newPath, true );
            }
            //清理文件
            System.IO.Directory.Delete( TPath.DownloadPath, true );
            yield return null;
        }


        IEnumerator UpdateComplete( ) {
            Debug.Log( "更新完成" );
            //更新版本
            CreateFile( serverVersion.ToString( CultureInfo.InvariantCulture ), TPath.Sys_persistentDataPath, LOCAL_VERSION_PATH );
            yield return new WaitForEndOfFrame( );
            //重启游戏
            GameController.I.RestartGame( );
        }
        private static bool IsInsideDownloadPath( string path ) {
            char[] separators = { System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar };
            // Both paths are normalized with GetFullPath and trimmed of trailing separators before
            // they are compared.
            string root = System.IO.Path.GetFullPath( TPath.DownloadPath ).TrimEnd( separators );
            string full = System.IO.Path.GetFullPath( path ).TrimEnd( separators );
            // Requiring the root plus a separator stops a sibling such as "DownloadX" from
            // counting as inside "Download".
            return full == root || full.StartsWith( root + System.IO.Path.DirectorySeparatorChar, StringComparison.Ordinal );
        }
        void CreateFile( byte[] bytes, string savePath, string fileName ) {
            TPath.CreateDirectory( savePath, true );
            // File.Create replaces any existing file with the same name.
            var file = System.IO.File.Create( savePath + fileName );
            file.Write( bytes, 0, bytes.Length );
            file.Close( );
            file.Dispose( );
        }
        void CreateFile( string text, string savePath, string fileName ) {
            // FileMode.Create replaces an existing version file.
            System.IO.FileStream file = new System.IO.FileStream( savePath + fileName, System.IO.FileMode.Create );
            System.IO.StreamWriter writer = new System.IO.StreamWriter( file );
            writer.Write( text );
            writer.Flush( );
            writer.Close( );
            file.Close( );
        }
    }
}
