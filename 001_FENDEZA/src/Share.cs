/*
 * Shares a mini-program card through the share SDK and locks the album view while a share runs.
 * SetMiniProgram calls ShareStart, which sets isSharing and puts the album into Busy, then sends
 * content whose path carries para as the id query value. ShareResultHandler receives the outcome,
 * and ShareCompleted undoes the lock.
 */
using cn.sharesdk.unity3d;
using FENDEZA;
using System.Collections;
using UnityEngine;

namespace FENDEZA
{
    internal class Share
    {
        private static ShareSDK ssdk;
        public static bool isSharing = false;
        public static void SetMiniProgram(string para)
        {
            ShareStart();
            // The ShareSDK component is looked up on the GameController object on every call, and
            // its result handler is set again before sending.
            ssdk = QMonoSingleton<GameController>.I.gameObject.GetComponent<ShareSDK>();
            ssdk.shareHandler = ShareResultHandler;
            ShareContent content = new ShareContent();
            content.SetText("this is a test string.");
            content.SetImageUrl("https://images.example/9.png");
            content.SetTitle("test title");
            content.SetMiniProgramWithShareTicket(true);
            content.SetUrl("http://www.mob.com");
            // para is appended as it is, so para 42 gives the path pages/index/index?id=42.
            content.SetMiniProgramPath("pages/index/index?id=" + para);
            content.SetMiniProgramType(0);//0：正式版 1：测试版 2：体验版
            // The mini-program share type is paired with the mini-program settings above.
            content.SetShareType((int)ContentType.MiniProgram);
            ssdk.ShareContent(PlatformType.WeChat, content);
        }
        private static void ShareResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
        {
            if (state == ResponseState.Success)
            {
                UnityEngine.Debug.Log("share result :");
                UnityEngine.Debug.Log(MiniJSON.jsonEncode(result));
            }
            else if (state == ResponseState.Fail)
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    // Android and other platforms report a failure under different result keys.
                    UnityEngine.Debug.Log("fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
                }
                else
                {
                    UnityEngine.Debug.Log("fail! error code = " + result["error_code"] + "; error msg = " + result["error_msg"]);
                }

                UnityEngine.Debug.Log(MiniJSON.jsonEncode(result));
                // Only the failure branch calls ShareCompleted. After success or cancel,
                // isSharing stays true and the album view stays Busy until something else calls
                // it.
                ShareCompleted();
            }
            else if (state == ResponseState.Cancel)
            {
                UnityEngine.Debug.Log("cancel !");
            }
        }


        public static void ShareStart()
        {
            // isSharing makes ShareStart and ShareCompleted each act once per share; a second
            // start before completion changes nothing.
            if (isSharing)
                return;

            isSharing = true;

            QMonoSingleton<GameController>.I.isCanRefresh = false;

            Presenter<wAlbumView>._view.WinState = WindowsState.Busy;
        }

        public static void ShareCompleted()
        {
            if (!isSharing)
                return;

            isSharing = false;
            //回调到wAlbumView中
            QMonoSingleton<GameController>.I.isCanRefresh = true;
            Presenter<wAlbumView>._view.WinState = WindowsState.Show;
        }
    }
}
