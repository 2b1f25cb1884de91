/*
 * Presenter for the loading window. It fetches a scene's asset bundle, starts an async load of
 * that scene with activation held back, and lets the scene activate once loading has progressed
 * far enough. loadScene is static, so the latest LoadingScene call decides what OnUpdate watches.
 * The completion callback unloads the bundle before handing the operation on.
 */
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

namespace FENDEZA
{
    public class wLoading : Presenter<wLoadingView>
    {
        //加载场景的进度
        private static AsyncOperation loadScene;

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

        // Update is called once per frame
        public override void OnUpdate()
        {
            if (loadScene == null) 
                return;
            // Unity holds an async scene load at 0.9 progress while allowSceneActivation is false,
            // so reaching 0.9 means the scene is ready to switch in.
            if (loadScene.progress >= 0.9f)
            {
                loadScene.allowSceneActivation = true;
            }
        }

        /// <summary>
        /// 正在加载动画取消
        /// </summary>
        /// <param name="sceneName"></param>
        /// <param name="onLoadCompleted"></param>
        public static void LoadingWithNone(string sceneName, Action<AsyncOperation> onLoadCompleted = null)
        {
            WindowsController.ShowWin("wLoading");
            // The bundle name is built from the scene name, so Level1 gives sc_level1.ab.
            LoadAB("sc_" + sceneName.ToLower() + ".ab", null);
            LoadingScene(sceneName, false, e =>
            {
                // Once loading ends, the bundle is unloaded with false, and then the caller's
                // callback runs if one was given.
                TAssetBundle.UnLoadAB("sc_" + sceneName.ToLower() + ".ab", false);
                if (onLoadCompleted != null)
                {
                    onLoadCompleted(e);
                }
            });
        }

        // 资源动态更新，加载该场景
        public static void LoadAB(string abName, Action<AsyncOperation> onLoadCompleted = null)
        {
            List<string> abNames = new List<string>();
            abNames.Add(abName);
            TAssetBundle.LoadAssetBundles(abNames);
        }

        public static void LoadingScene(string sceneName, bool allowSceneActivation = false,
            Action<AsyncOperation> onLoadCompleted = null)
        {
            loadScene = ScenesManager.LoadSceneAsync(sceneName, allowSceneActivation, onLoadCompleted);
        }
    }
}
