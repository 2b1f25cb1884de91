/*
 * Loads prefabs from per-prefab "go_" bundles, caches each prefab asset by name in _goDic and
 * instantiates copies under a given parent. The first request for a name loads its bundle, takes
 * the prefab, caches it and schedules a delayed bundle unload on GameController.I. Later requests
 * instantiate straight from the cached prefab. Init forgets the cached prefabs without unloading
 * them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FENDEZA
{
    public class TResource
    {
        public static Dictionary<string, GameObject> _goDic = new Dictionary<string, GameObject>();

        /// <summary>
        /// 初始化
        /// </summary>
        public static void Init()
        {
            _goDic.Clear();
        }

        /// <summary>
        /// 加载并实例化预制体
        /// </summary>
        /// <param name="Parent">预制体的父对象</param>
        /// <param name="prefabName">预制体名</param>
        /// <param name="gameobjectName">实例化出来的对象名</param>
        public static GameObject LoadAndInstantiate(Transform Parent, string prefabName, string gameobjectName)
        {
            System.DateTime start = System.DateTime.Now;
            AssetBundle ab;
            GameObject gameobject;
            if (!_goDic.ContainsKey(prefabName))
            {
                // "Enemy" becomes "go_enemy.ab", while the asset itself is loaded by prefabName in
                // its original case.
                string abName = "go_" + prefabName.ToLower() + ".ab";
                List<string> abNames = new List<string>();
                abNames.Add(abName);
                TAssetBundle.LoadAssetBundles(abNames);
                ab = TAssetBundle.LoadedAssetBundle[abName];

                GameObject goInAsset = ab.LoadAsset<GameObject>(prefabName);
                _goDic.Add(prefabName, goInAsset);
                gameobject = GameObject.Instantiate(_goDic[prefabName], Parent);
                // The unload is scheduled after instantiating, and the cached prefab serves every
                // later call.
                GameController.I.StartCoroutine(TAssetBundle.DelayUnloadAB(abName, false));

            }
            else
            {

                gameobject = GameObject.Instantiate(_goDic[prefabName], Parent);
            }

            System.DateTime end = System.DateTime.Now;

            // Each copy is renamed, so instances of one prefab can carry different names.
            gameobject.name = gameobjectName;
            return gameobject;
        }

        /// <summary>
        /// 销毁不需要的游戏物体
        /// </summary>
        /// <param name="go">待销毁的物体</param>
        public static void Destory(GameObject go)
        {
            // Unity destroys the object at the end of the frame; _goDic is not touched.
            GameObject.Destroy(go);
        }




    }
}
