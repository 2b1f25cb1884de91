/*
 * Opens the share panel for a mini-program link and keeps the album window Busy, with game refresh
 * off, until the share counts as complete. ShareStart sets a completion count of 2. ShareCompleted
 * takes from that count and, once it reaches zero or less, gives back the album and refresh.
 * ShareResultHandler receives the SDK's result.
 */
using cn.sharesdk.unity3d;
using System.Collections;
using UnityEngine;

namespace FENDEZA
{
    internal class Share
    {
        public static bool isSharing = false;
        /// <summary>
        /// Completion units still needed before the album is given back.
        /// </summary>
        static int refreshTimes = 0;
        public static void SetMiniProgram(string para)
        {
            ShareStart();
            // On each call, the ShareSDK component is taken from the game controller's object and
            // connected to ShareResultHandler.
            ssdk = QMonoSingleton<GameController>.I.gameObject.GetComponent<ShareSDK>();
            ssdk.shareHandler = ShareResultHandler;
            // 分享按钮被点击开始分享
            ShareContent content = new ShareContent();
            content.SetText("this is a test string.");
            content.SetImageUrl("https://share-assets.example/app-api/9.png");
            content.SetTitle("test title");
            content.SetMiniProgramWithShareTicket(true);
            content.SetUrl("http://www.mob.com");
            // para becomes the id query; e.g. para 42 gives pages/index/index?id=42.
            content.SetMiniProgramPath("pages/index/index?id=" + para);
            content.SetMiniProgramType(0);
            content.SetShareType((int)ContentType.MiniProgram);
            content.SetShareContentCustomize(PlatformType.WeChat, content);
            ssdk.ShowPlatformList(null, content, 100, 100);
        }
        static ShareSDK ssdk = null;
        private static void ShareResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
        {
            // Only the Fail branch calls ShareCompleted. After Success or Cancel the album stays
            // Busy until ShareCompleted is called with counts adding up to 2.
            switch (state)
            {
                case ResponseState.Success:
                    {
                        Debug.Log("分享成功");
                        Debug.Log("share result :");
                        Debug.Log(MiniJSON.jsonEncode(result));
                    }
                    break;
                case ResponseState.Fail:
                    {
                        Debug.Log("分享失败");
                        // Failures are reported under different keys on the two platforms.
                        if (Application.platform == RuntimePlatform.Android)
                            Debug.Log("fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
                        else
                            Debug.Log("fail! error code = " + result["error_code"] + "; error msg = " + result["error_msg"]);
                        Debug.Log(MiniJSON.jsonEncode(result));
                        ShareCompleted(2);
                    }
                    break;
                case ResponseState.Cancel:
                    {
                        Debug.Log("分享取消");
                        Debug.Log("cancel !");
                    }
                    break;
            }
        }
        public static void ShareStart()
        {
            // A repeat call while a share is running keeps the current count.
            if (isSharing)
                return;
            refreshTimes = 2;
            isSharing = true;
            QMonoSingleton<GameController>.I.isCanRefresh = false;
            Presenter<wAlbumView>._view.WinState = WindowsState.Busy;
        }
        public static void ShareCompleted(int times)
        {
            Debug.Log("分享结束");
            if (!isSharing)
                return;
            refreshTimes -= times;
            if (refreshTimes > 0)
                return;
            isSharing = false;
            QMonoSingleton<GameController>.I.isCanRefresh = true;
            Presenter<wAlbumView>._view.WinState = WindowsState.Show;
        }
    }
}
