/*
 * Loads Unity scenes and opens each scene's default windows once loading finishes. LoadSceneAsync
 * records the target in NowLoadingScene, which the completion handler then reads. LoadingScene
 * first opens the Loading scene and hands the real target to wLoading. No new load starts while
 * any scene in the SceneManager list is still not loaded.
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
        public static string NowScene => SceneManager.GetActiveScene().name;

        /// <summary>
        /// This holds the scene name passed to the latest LoadSceneAsync call, which is "Loading"
        /// during a LoadingScene transition.
        /// </summary>
        public static string NowLoadingScene;

        public static AsyncOperation LoadSceneAsync(string name, bool allowSceneActivation = false, Action<AsyncOperation> onLoadCompleted = null)
        {
            // The method returns null instead of an operation when another load is still in
            // progress, so callers must handle null.
            if (HasSceneNotLoaded()) return null;
            NowLoadingScene = name;
    		AsyncOperation operation = SceneManager.LoadSceneAsync(name);
    		// With activation off, Unity holds the load near completion until a caller sets
    		// allowSceneActivation to true.
    		operation.allowSceneActivation = allowSceneActivation;
            // The default handler is subscribed first, so window setup for the scene runs before
            // the caller's callback.
            operation.completed += onLoadCompleted_Default;
    		if (onLoadCompleted != null)
    		{
    			operation.completed += onLoadCompleted;
    		}
    		return operation;
    	}

    	public static void LoadingScene(string name, bool stopEffect = true,
            Action<AsyncOperation> onLoadCompleted = null)
        {
            if (HasSceneNotLoaded()) return;
            if (stopEffect && AudioController.I != null)
                AudioManager.StopEffect();
            GameController.I.StartCoroutine(LoadSceneAsyncNone(name,onLoadCompleted));
        }

        private static IEnumerator LoadSceneAsyncNone(string name, Action<AsyncOperation> onLoadCompleted = null)
        {
            // The Loading scene activates immediately; once it is done, its windows are set up and
            // wLoading loads the target scene.
            AsyncOperation loadScene = LoadSceneAsync("Loading", true);
            yield return new WaitUntil(() => loadScene.isDone);
            WindowsController.InitController("Loading");
            wLoading.LoadingWithNone(name, onLoadCompleted);
        }

        private static void onLoadCompleted_Default(AsyncOperation operation)
        {
            WindowsController.InitController(NowLoadingScene);
            // DefaultWindows must have an entry for every scene loaded through this method, or the
            // indexer throws KeyNotFoundException.
            List<string> winInScene = WindowsInfo.DefaultWindows[NowLoadingScene];
            for (int i = 0; i < winInScene.Count; i++)
            {
                WindowsController.ShowWin(winInScene[i]);
            }
        }

        public static void LoadMainScene()
        {
            LoadingScene("Courtyard");
        }

        public static void RefreshGame()
        {
            // Behaviour and partner results are recalculated before the Courtyard is reloaded
            // through the Loading scene.
            Debug.Log("刷新");
            Behaviour.CalculateBehaviour();
            Partner.CalculatePartner();
            LoadMainScene();
        }

        public static bool HasSceneNotLoaded()
        {
            // The method returns true as soon as any scene in the current list is not yet loaded,
            // for example while an async load is still in progress.
            for(int i = 0; i < SceneManager.sceneCount; i++)
            {
                if (!SceneManager.GetSceneAt(i).isLoaded)
                    return true;
            }
            return false;
        }
    }
}
