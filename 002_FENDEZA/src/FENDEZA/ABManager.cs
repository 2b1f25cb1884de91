/*
 * Prepares asset bundles for startup in two steps that must run in order. Init unloads every
 * bundle TAssetBundle holds, adds the lowercased names of the House, Courtyard and Loading scene
 * bundles to its resident list, and clears the cached manifest. PreLoadAB then loads the manifest
 * named AssetBundles and loads bundles one list at a time with no callbacks, logging the total
 * time taken in milliseconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace FENDEZA
{
    public class ABManager
    {
        private ABManager() { }
        public static void Init()
        {
            TAssetBundle.UnloadAll();
            TAssetBundle.ResidentAssetBundle.Add("sc_" + "House".ToLower() + ".ab");
            TAssetBundle.ResidentAssetBundle.Add("sc_" + "Courtyard".ToLower() + ".ab");
            TAssetBundle.ResidentAssetBundle.Add("sc_" + "Loading".ToLower() + ".ab");
            // With the manifest cleared here, the LoadManifest call in PreLoadAB is what supplies
            // one again.
            TAssetBundle.manifest = null;
        }

        public static void PreLoadAB()
        {
            DateTime dt = DateTime.Now;
            Debug.Log("PreLoadAB");
            TAssetBundle.LoadManifest("AssetBundles");
            List<string> abs = new List<string>();
            // Scene bundle names are built as "sc_" plus the lowercased scene name plus ".ab", so
            // "Update" gives sc_update.ab.
            abs.Add("sc_" + "Update".ToLower() + ".ab");
            TAssetBundle.LoadAssetBundles(abs, null);

            abs = new List<string>();
            abs.Add("sc_" + "Loading".ToLower() + ".ab");
            TAssetBundle.LoadAssetBundles(abs, null);

            abs = new List<string>();
            abs.Add("a_item.ab");
            TAssetBundle.LoadAssetBundles(abs, null);

            abs = new List<string>();
            abs.Add("a_menu.ab");
            TAssetBundle.LoadAssetBundles(abs, null);

            abs = new List<string>();
            abs.Add("a_crop.ab");
            TAssetBundle.LoadAssetBundles(abs, null);

            abs = new List<string>();
            abs.Add("a_photo.ab");
            TAssetBundle.LoadAssetBundles(abs, null);

            abs = new List<string>();
            abs.Add("a_thumbnail.ab");
            TAssetBundle.LoadAssetBundles(abs, null);


            abs = new List<string>();
            abs.Add("a_imgnotice.ab");
            TAssetBundle.LoadAssetBundles(abs, null);

            abs = new List<string>();
            abs.Add("a_imgframe.ab");
            TAssetBundle.LoadAssetBundles(abs, null);

            abs = new List<string>();
            abs.Add("a_starlv.ab");
            TAssetBundle.LoadAssetBundles(abs, null);
            Debug.Log((DateTime.Now - dt).TotalMilliseconds);
        }
    }
}
