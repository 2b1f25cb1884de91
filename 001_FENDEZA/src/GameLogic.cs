/*
 * Runs game startup and reacts to the app gaining focus. GameLogicStart loads the saved profile,
 * resets the asset bundle state and starts a coroutine. That coroutine waits for all game data to
 * load, creates the SDK and audio controllers and initializes the managers. It then preloads
 * bundles and opens the Update scene. Each step waits a frame before the next one.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

namespace FENDEZA
{
    public class GameLogic
    {
        public static void GameLogicStart()
        {
            GameProfile.LoadGameProfile();
            ABManager.Init();
            // The coroutine runs on the GameController.I MonoBehaviour, so that instance must
            // exist before startup.
            GameController.I.StartCoroutine(GameLogics());
        }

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

        private static IEnumerator GameLogics()
        {
            
            // GameInit runs only after GameData.Data.LoadAll has finished, and the bundle preload
            // runs only after GameInit.
            yield return GameController.I.StartCoroutine(GameData.Data.LoadAll());
            GameInit();
            yield return new WaitForEndOfFrame();
            ABManager.PreLoadAB();
            yield return new WaitForEndOfFrame();
            // Passing true lets the Update scene activate as soon as it has loaded.
            ScenesManager.LoadSceneAsync("Update", true);
        }

        public static void OnFocus()
        {
            // While refresh is disabled, gaining focus only completes a pending share and skips
            // the refresh.
            if (!GameController.I.isCanRefresh)
            {
                Share.ShareCompleted();
                return;
            }
            // Refresh happens only in the Courtyard or House scene; any other scene ignores focus
            // changes.
            if(ScenesManager.NowScene!= "Courtyard" && ScenesManager.NowScene!= "House")
                return;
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
