/*
 * Loads scenes through Unity's SceneManager and sets up their windows once loading completes.
 * LoadSceneAsync records the target in NowLoadingScene and subscribes a default handler that
 * builds that scene's window controller and shows its default windows. LoadingScene goes through
 * the Loading scene first and hands the real target to wLoading. Loads are refused while any scene
 * is still loading.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace FENDEZA
{
    public class ScenesManager
    {
        public static string NowLoadingScene = null;
        public static string NowScene
        {
            get
            {
                return SceneManager.GetActiveScene().name;
            }
        }
        public static AsyncOperation LoadSceneAsync(string name, bool allowSceneActivation = false, Action<AsyncOperation> onLoadCompleted = null)
        {
            // Returns null instead of an operation when some scene is not yet loaded, so callers
            // must check for null.
            if (HasSceneNotLoaded()) return null;
            NowLoadingScene = name;
            AsyncOperation op = SceneManager.LoadSceneAsync(name, LoadSceneMode.Single);
            // With false, the scene is not activated and completed does not fire until the caller
            // sets allowSceneActivation on the returned operation.
            op.allowSceneActivation = allowSceneActivation;
            // The default handler is subscribed first, so the caller's callback runs with windows
            // already set up.
            op.completed += onLoadCompleted_Default;
            if (onLoadCompleted != null)
            {
                op.completed += onLoadCompleted;
            }
            return op;
        }
        public static void LoadingScene(string name, bool stopEffect = true, Action<AsyncOperation> onLoadCompleted = null)
        {
            if (HasSceneNotLoaded()) return;

            if (stopEffect && AudioController.I != null)
            {
                AudioManager.StopEffect();
            }
            GameController.I.StartCoroutine(LoadSceneAsyncNone(name, onLoadCompleted));
        }
        private static IEnumerator LoadSceneAsyncNone(string name, Action<AsyncOperation> onLoadCompleted = null)
        {
            AsyncOperation loadScene = LoadSceneAsync("Loading", true, null);
            yield return new WaitUntil(() =>
            {
                return loadScene.isDone;
            });
            WindowsController.InitController("Loading");
            wLoading.LoadingWithNone(name, onLoadCompleted);
        }
        private static void onLoadCompleted_Default(AsyncOperation e)
        {
            WindowsController.InitController(NowLoadingScene);
            // Reads the shared NowLoadingScene, so each loaded scene needs an entry in
            // WindowsInfo.DefaultWindows or the lookup throws.
            List<string> list = WindowsInfo.DefaultWindows[NowLoadingScene];
            for (int i = 0; i < list.Count; i++)
            {
                WindowsController.ShowWin(list[i]);
            }
        }
        public static void LoadMainScene()
        {
            LoadingScene("Courtyard",true);
        }
        public static void RefreshGame()
        {
            Debug.Log("刷新");
            Behaviour.CalculateBehaviour();
            Partner.CalculatePartner();
            LoadMainScene();
        }
        public static bool HasSceneNotLoaded()
        {
            for (int i = 0; i < SceneManager.sceneCount; i++)
            {
                Scene scene = SceneManager.GetSceneAt(i);
                if (!scene.isLoaded)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
