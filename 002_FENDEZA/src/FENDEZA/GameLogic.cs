/*
 * Drives app startup and focus handling. GameLogicStart loads the saved profile, resets asset
 * bundles, then runs a coroutine that waits for all game data, creates the controllers and
 * initialises the registries, preloads bundles and loads the Update scene. OnFocus decides whether
 * regaining focus reports a share or reloads the main scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FENDEZA
{
    public class GameLogic
    {
        public GameLogic() { }
        /// <summary>
        /// 游戏逻辑开始
        /// </summary>
        public static void GameLogicStart()
        {
            GameProfile.LoadGameProfile();
            ABManager.Init();
            GameController.I.StartCoroutine(GameLogics());
        }
        /// <summary>
        /// 游戏功能初始化
        /// </summary>
        private static void GameInit()
        {
            SDKController.CreateSDKController();
            AudioController.CreateAudioController();
            WindowsInfo.Init();
            ScenesInfo.Init();
            AudioManager.Init();
            TImage.Init();
            TResource.Init();
            Trip.Init();
            Record.Init();
        }
        /// <summary>
        /// 加载内容
        /// </summary>
        private static IEnumerator GameLogics()
        {
            yield return GameController.I.StartCoroutine(GameData.Data.LoadAll());
            GameInit();
            yield return new WaitForEndOfFrame();
            ABManager.PreLoadAB();
            yield return new WaitForEndOfFrame();
            ScenesManager.LoadSceneAsync("Update", true, null);
        }
        public static void OnFocus()
        {
            // When refresh is not allowed, a return of focus is handled by calling
            // Share.ShareCompleted(1), and no refresh happens.
            if (!GameController.I.isCanRefresh)
            {
                Share.ShareCompleted(1);
                return;
            }
            // Only the Courtyard and House scenes are refreshed; in any other scene regaining
            // focus does nothing.
            if (ScenesManager.NowScene != "Courtyard" && ScenesManager.NowScene != "House")
            {
                return;
            }
            ScenesManager.RefreshGame();
        }
        public static void OnUnfocus()
        {
        }
        public static void OnQuit()
        {
        }

    }
}
