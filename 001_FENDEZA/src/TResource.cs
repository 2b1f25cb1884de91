/*
 * Instantiates prefabs from asset bundles under a given parent and names the new object. Each
 * loaded prefab is cached by name in a static dictionary, so only the first request for a name
 * loads its bundle. Init empties the cache.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace FENDEZA
{
    public class TResource
    {
        public static Dictionary<string, GameObject> _goDic = new Dictionary<string, GameObject>();

        public static void Init()
        {
            _goDic.Clear();
        }

        /// <summary>
        /// 加载AB GameObject  实例化 GameObject
        /// </summary>
        /// <returns>The and instantiate.</returns>
        /// <param name="Parent">Parent.</param>
        /// <param name="prefabName">Prefab name.</param>
        /// <param name="gameobjectName">Gameobject name.</param>
        public static GameObject LoadAndInstantiate(Transform Parent, string prefabName, string gameobjectName)
        {
            DateTime dtStart = DateTime.Now;
            GameObject go;

            if (!_goDic.ContainsKey(prefabName))
            {
                // The prefab name both picks the bundle and names the asset, so "Enemy" loads
                // asset "Enemy" from "go_enemy.ab".
                string bundleName = "go_" + prefabName.ToLower() + ".ab";
                List<string> names = new List<string>() { bundleName };
                TAssetBundle.LoadAssetBundles(names, null);
                AssetBundle ab = TAssetBundle.LoadedAssetBundle[bundleName];
                GameObject prefab = ab.LoadAsset<GameObject>(prefabName);
                _goDic.Add(prefabName, prefab);
                go = Object.Instantiate(_goDic[prefabName], Parent);

                // Started on the GameController singleton because TResource cannot run coroutines
                // itself. The prefab stays cached after this.
                QMonoSingleton<GameController>.I.StartCoroutine(TAssetBundle.DelayUnloadAB(bundleName, false));
            }
            else
            {
                go = Object.Instantiate(_goDic[prefabName], Parent);
            }
            DateTime dtEnd = DateTime.Now;
            // Replaces the "(Clone)" name that Instantiate gives the new object.
            go.name = gameobjectName;
            return go;
        }

        public static void Destory(GameObject go)
        {
            // Object.Destroy takes effect at the end of the current frame, not at once.
            Object.Destroy(go);
        }
    }
}
