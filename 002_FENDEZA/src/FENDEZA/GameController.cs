/*
 * Boots the app and forwards its lifecycle to game logic held in a hot-update DLL. Awake makes the
 * object persistent, sets the singleton and frame rate and calls TPath.Init. Start then picks a
 * path by the static Mode: IOS loads the DLL into an ILRuntime interpreter, Android loads it with
 * Assembly.Load, and Editor uses the compiled code directly. Every path ends in
 * GameLogic.GameLogicStart, and focus, unfocus and quit reach GameLogic the same way through
 * TCross, which reads Mode and the Appdomain or Assembly stored here.
 */
using CloudVoiceVideoTroops;
using cn.sharesdk.unity3d;
using DG.Tweening;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Enviorment;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using AppDomain = ILRuntime.Runtime.Enviorment.AppDomain;

namespace FENDEZA
{
    public class GameController : QMonoSingleton<GameController>
    {
        /// <summary>
        /// Must agree with how the logic was loaded, since TCross uses it to choose between
        /// Type.GetType, Assembly and Appdomain.
        /// </summary>
        public static AppMode Mode = AppMode.Editor;
        public AppDomain Appdomain;
        public Assembly Assembly;
        [NonSerialized]
        public bool isCanRefresh = false;

        void Awake()
        {
            gameObject.AddComponent<DontDestroyOnLoad>();
            AppInit();
        }

        void Start()
        {
            if (Mode == AppMode.IOS)
            {
                Debug.unityLogger.logEnabled = true;
                StartCoroutine(LoadILRunTime("HotFix_Project"));
            }
            else if (Mode == AppMode.Android)
            {
                Debug.unityLogger.logEnabled = true;
                StartCoroutine(LoadAssembly("HotFix_Project"));
            }
            else if (Mode == AppMode.Editor)
            {
                Debug.unityLogger.logEnabled = true;
                StartGameLogic();
            }
        }

        void Update()
        {

        }

        /// <summary>
        /// In Android and IOS modes TCross needs the loaded Assembly or Appdomain, so these
        /// forwards only reach game logic once loading has finished.
        /// </summary>
        private void OnApplicationFocus(bool focus)
        {
            if (focus)
            {
                OnFocus();
            }
            else
            {
                OnUnfocus();
            }
        }
        private void OnApplicationQuit()
        {
            OnQuit();
        }






        void AppInit()
        {
            Debug.Log("Init");
            I = this;
            Application.targetFrameRate = 60;//帧率
            TPath.Init();
        }

        /// <summary>
        /// 脚本初始化
        /// </summary>
        void ScriptInit()
        {
            // Registers generated CLR bindings so interpreted calls into System.Random and
            // System.Single use them instead of reflection.
            ILRuntime.Runtime.Generated.System_Random_Binding.Register(Appdomain);
            ILRuntime.Runtime.Generated.System_Single_Binding.Register(Appdomain);
        }
        /// <summary>
        /// 加载热更新dll
        /// </summary>
        IEnumerator LoadILRunTime(string dllName)
        {
            // A fresh interpreter domain for each call; TCross reads this field on every call in
            // IOS mode.
            Appdomain = new AppDomain();
            string path = TPath.GetWWWPath("Dll/" + dllName);
            WWW www = new WWW(path + ".dll");
            while (!www.isDone)
                yield return null;
            // A download error is only logged; the bytes are still passed on.
            if (!string.IsNullOrEmpty(www.error))
                Debuger.LogError(www.error);
            byte[] dll = www.bytes;
            www.Dispose();

            using (System.IO.MemoryStream fs = new MemoryStream(dll))
            {
                Appdomain.LoadAssembly(fs);
            }
            // Delegate and binding registration runs before GameLogicStart, so interpreted code
            // can rely on it from its first line.
            OnLoadedDll();
            StartGameLogic();
        }

        /// <summary>
        /// 安卓加载dll
        /// </summary>
        IEnumerator LoadAssembly(string dllName)
        {
            string path = TPath.GetWWWPath("Dll/" + dllName);
            WWW www = new WWW(path + ".dll");
            while (!www.isDone)
                yield return null;
            if (!string.IsNullOrEmpty(www.error))
                Debuger.LogError(www.error);
            byte[] dll = www.bytes;
            www.Dispose();
            // Types in this assembly are then reached by TCross through Assembly.GetType.
            Assembly = Assembly.Load(dll);
            StartGameLogic();
        }

        /// <summary>
        /// Prepares the interpreter for delegates that cross between interpreted and compiled code.
        /// RegisterMethodDelegate and RegisterFunctionDelegate declare the Action and Func shapes
        /// interpreted code may create; each RegisterDelegateConvertor turns such an Action into a
        /// UnityAction, TweenCallback or ShareSDK.EventHandler by wrapping it in a lambda that
        /// calls it. The convertors rely on the matching float, bool and four-argument Action
        /// shapes registered above them.
        /// </summary>
        void Register()
        {
            //Litjson解析
            LitJson.JsonMapper.RegisterILRuntimeCLRRedirection(Appdomain);
            Appdomain.DelegateManager.RegisterMethodDelegate<bool>();
            Appdomain.RegisterCrossBindingAdaptor(new CoroutineAdapter());
            Appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.AsyncOperation>();
            Appdomain.DelegateManager.RegisterFunctionDelegate<bool>();
            Appdomain.DelegateManager.RegisterMethodDelegate<float>();
            Appdomain.DelegateManager.RegisterMethodDelegate<String>();
            Appdomain.DelegateManager.RegisterMethodDelegate<int, ResponseState, PlatformType, Hashtable>();
            Appdomain.DelegateManager.RegisterDelegateConvertor<UnityAction>(act =>
            {
                //将invoke方法投影到动态类型的Adapter上
                return new UnityAction(() =>
                {
                    ((Action)act)();
                });
            });
            Appdomain.DelegateManager.RegisterDelegateConvertor<UnityAction<float>>(act =>
            {
                return new UnityAction<float>((float arg0) =>
                {
                    ((Action<float>)act)(arg0);
                });
            });
            Appdomain.DelegateManager.RegisterDelegateConvertor<UnityAction<bool>>(act =>
            {
                return new UnityAction<bool>((bool arg0) =>
                {
                    ((Action<bool>)act)(arg0);
                });
            });
            Appdomain.DelegateManager.RegisterDelegateConvertor<TweenCallback>(act =>
            {
                //将invoke方法投影到动态类型的Adapter上
                return new TweenCallback(() =>
                {
                    ((Action)act)();
                });
            });
            Appdomain.DelegateManager.RegisterDelegateConvertor<ShareSDK.EventHandler>(act =>
            {
                return new ShareSDK.EventHandler((int reqID, ResponseState state, PlatformType type, Hashtable data) =>
                {
                    ((Action<int, ResponseState, PlatformType, Hashtable>)act)(reqID, state, type, data);
                });
            });
        }

        /// <summary>
        /// 已加载Dll
        /// </summary>
        void OnLoadedDll()
        {
            Register();
            ScriptInit();
        }

        /// <summary>
        /// 开始游戏逻辑
        /// </summary>
        void StartGameLogic()
        {
            TCross.RunStaticMethod("FENDEZA.GameLogic", "GameLogicStart");
        }
        /// <summary>
        /// 回到游戏
        /// </summary>
        void OnFocus()
        {
            TCross.RunStaticMethod("FENDEZA.GameLogic", "OnFocus");
        }

        /// <summary>
        /// 失去焦点
        /// </summary>
        void OnUnfocus()
        {
            TCross.RunStaticMethod("FENDEZA.GameLogic", "OnUnfocus");
        }
        /// <summary>
        /// 游戏退出
        /// </summary>
        void OnQuit()
        {
            TCross.RunStaticMethod("FENDEZA.GameLogic", "OnQuit");
        }
        /// <summary>
        /// 重启游戏
        /// </summary>
        public void RestartGame()
        {
            // DestroyImmediate runs OnDestroy at once, so both singleton references are cleared
            // before the Start scene is loaded.
            DestroyImmediate(I.gameObject);
            DestroyImmediate(AudioController.I.gameObject);
            isCanRefresh = false;
            SceneManager.LoadScene("Start");
        }
    }

}
