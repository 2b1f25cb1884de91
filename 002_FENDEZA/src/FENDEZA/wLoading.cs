/*
 * Shows the loading window and loads a scene from its asset bundle in the background.
 * LoadingWithNone loads the bundle named after the scene, then starts the scene load with
 * activation held off and keeps the operation in the static loadScene. OnUpdate allows activation
 * once progress reaches 0.9, and the other lifecycle hooks are empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


namespace FENDEZA
{
    public class wLoading : Presenter<wLoadingView>
    {
        static AsyncOperation loadScene;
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
            
        }
        public override void OnUpdate()
        {
            // There is nothing to do until a load has been started.
            if (loadScene == null) return;
            // While allowSceneActivation is false, Unity holds progress at 0.9, so reaching 0.9
            // means the load is finished and waiting to activate.
            if (loadScene.progress >= 0.9f)
            {
                loadScene.allowSceneActivation = true;
            }
        }

        public static void LoadingWithNone(string sceneName, Action<AsyncOperation> onLoadCompleted = null)
        {
            WindowsController.ShowWin("wLoading");
            // A scene named "Main" uses the bundle "sc_main.ab". The completion callback unloads
            // that same bundle and then calls the caller's callback, if one was given.
            LoadAB("sc_" + sceneName.ToLower() + ".ab");
            LoadingScene(sceneName, false, e =>
            {
                TAssetBundle.UnLoadAB("sc_" + sceneName.ToLower() + ".ab", false);
                if (onLoadCompleted != null)
                {
                    onLoadCompleted(e);
                }
            });
        }
        public static void LoadAB(string abName, Action<AsyncOperation> onLoadCompleted = null)
        {
            List<string> abList = new List<string>();
            abList.Add(abName);
            TAssetBundle.LoadAssetBundles(abList, null);
        }

        public static void LoadingScene(string sceneName, bool allowSceneActivation = false, Action<AsyncOperation> onLoadCompleted = null)
        {
            // Each call overwrites loadScene, so OnUpdate watches only the latest load.
            loadScene = ScenesManager.LoadSceneAsync(sceneName, allowSceneActivation, onLoadCompleted);
        }
    }
}
