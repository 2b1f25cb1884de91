/*
 * Keeps a static cache of loaded AssetBundles keyed by lower-case name and loads dependencies
 * first. LoadManifest must run before LoadAssetBundles, since dependency lookup goes through
 * manifest. Names in ResidentAssetBundle are kept by UnLoadAB and DelayUnloadAB, while UnloadAll
 * unloads every bundle and empties both collections but keeps the manifest.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FENDEZA
{
    public class TAssetBundle
    {
        public static AssetBundleManifest manifest = null;
        public static Dictionary<string, AssetBundle> LoadedAssetBundle = new Dictionary<string, AssetBundle>();
        /// <summary>
        /// 特殊处理的资源ab名字
        /// </summary>
        public static List<string> ResidentAssetBundle = new List<string>();

        /// <summary>
        /// 卸载所有AB包
        /// </summary>
        public static void UnloadAll()
        {
            foreach (var str in LoadedAssetBundle)
            {
                str.Value.Unload(true);
            }
            Resources.UnloadUnusedAssets();
            Debug.Log("卸载所有AB");
            LoadedAssetBundle.Clear();
            ResidentAssetBundle.Clear();
        }

        /// <summary>
        /// 加载AssetBundleManifest文件
        /// </summary>
        public static void LoadManifest(string name)
        {
            if (manifest != null)
            {
                return;
            }

            string path = TPath.GetDataPath("AssetBundles/" + name);
            AssetBundle _ab = AssetBundle.LoadFromFile(path);
            // Only the manifest asset is kept; Unload(false) frees the bundle but leaves loaded
            // assets alive.
            manifest = _ab.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
            _ab.Unload(false);
        }

        /// <summary>
        /// 加载指定AssetBunde包
        /// </summary>
        public static void LoadAssetBundles(List<string> abNames, System.Action onLoadCompleted = null)
        {
            LoadAssetBundlesDeep(abNames, onLoadCompleted);
        }

        /// <summary>
        /// 递归判断加载AB包
        /// </summary>
        static void LoadAssetBundlesDeep(List<string> abNames, System.Action onLoadCompleted = null)
        {

            for (int i = 0; i < abNames.Count; i++)
            {
                string abname = abNames[i].ToLower();
                if (LoadedAssetBundle.ContainsKey(abname))
                { continue; }
                // GetAllDependencies lists direct and indirect dependencies, and the recursion
                // loads each one before the bundle that needs it, skipping those already cached.
                string[] dependence = manifest.GetAllDependencies(abname);

                if (dependence.Length > 0)//存在依赖项
                {
                    LoadAssetBundlesDeep(new List<string>(dependence), null);
                }

                string path = TPath.GetDataPath("AssetBundles/" + abname);
                AssetBundle _ab = AssetBundle.LoadFromFile(path);
                LoadedAssetBundle.Add(abname, _ab);
                // The callback runs once per newly loaded requested bundle, never for dependencies
                // or skipped names. Example: requesting UI and Hero, with UI depending on common
                // and nothing cached, loads common, then UI and calls back, then Hero and calls
                // back again; if both were cached it never runs.
                if (onLoadCompleted != null)
                {
                    onLoadCompleted();
                }
            }

        }

        /// <summary>
        /// 卸载指定AB包
        /// </summary>
        public static void UnLoadAB(string abName, bool isDestroy)
        {
            // Resident bundles are kept and unknown names are ignored. isDestroy true also
            // destroys assets loaded from the bundle.
            if (ResidentAssetBundle.Contains(abName))
                return;
            // abName is not lower-cased here, so it must match the lower-case key used when
            // loading.
            if (!LoadedAssetBundle.ContainsKey(abName))
                return;
            LoadedAssetBundle[abName].Unload(isDestroy);
            LoadedAssetBundle.Remove(abName);
            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// 延迟卸载指定AB包
        /// </summary>
        public static IEnumerator DelayUnloadAB(string abName, bool isDestroy)
        {
            if (ResidentAssetBundle.Contains(abName))
                yield break;
            if (!LoadedAssetBundle.ContainsKey(abName))
                yield break;
            // The checks run before this wait, so the bundle must still be in the cache at the end
            // of the frame; the coroutine only runs when started with StartCoroutine.
            yield return new WaitForEndOfFrame();
            LoadedAssetBundle[abName].Unload(isDestroy);
            LoadedAssetBundle.Remove(abName);
            Resources.UnloadUnusedAssets();
        }

    }
}
