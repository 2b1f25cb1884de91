using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace FENDEZA
{
    public class ABManager
    {
        private ABManager()
        {
        }

        /// <summary>
        /// Clears every loaded bundle and then marks the three scene bundles as resident. The
        /// manifest is reset so PreLoadAB has to load it again.
        /// </summary>
        public static void Init()
        {
            TAssetBundle.UnloadAll();
            TAssetBundle.ResidentAssetBundle.Add("sc_" + "House".ToLower() + ".ab");
            TAssetBundle.ResidentAssetBundle.Add("sc_" + "Courtyard".ToLower() + ".ab");
            TAssetBundle.ResidentAssetBundle.Add("sc_" + "Loading".ToLower() + ".ab");
            TAssetBundle.manifest = null;
        }
        

        
        
        /// <summary>
        /// Loads the manifest first, because the bundle loads below come after it. Each bundle is
        /// loaded in its own call, in the listed order: update and loading scenes, then the item, menu,
        /// crop, photo, thumbnail, notice, frame and star-level asset bundles.
        /// </summary>
        public static void PreLoadAB()
        {
            DateTime time = DateTime.Now;
            
            Debug.Log("PreLoadAB");
            
            TAssetBundle.LoadManifest("AssetBundles");
            
            List<string> list1 = new List<string>();
            list1.Add("sc_" + "Update".ToLower() + ".ab");
            TAssetBundle.LoadAssetBundles(list1);
            
            List<string> list077 = new List<string>();
            list077.Add("sc_" + "Loading".ToLower() + ".ab");
            TAssetBundle.LoadAssetBundles(list077);
            
            List<string> list078 = new List<string>();
            list078.Add("a_item.ab");
            TAssetBundle.LoadAssetBundles(list078);
            
            List<string> list079 = new List<string>();
            list079.Add("a_menu.ab");
            TAssetBundle.LoadAssetBundles(list079);
            
            List<string> list045 = new List<string>();
            list045.Add("a_crop.ab");
            TAssetBundle.LoadAssetBundles(list045);
            
            List<string> list046 = new List<string>();
            list046.Add("a_photo.ab");
            TAssetBundle.LoadAssetBundles(list046);
            
            List<string> list0471 = new List<string>();
            list0471.Add("a_thumbnail.ab");
            TAssetBundle.LoadAssetBundles(list0471);
            
            List<string> list0472 = new List<string>();
            list0472.Add("a_imgnotice.ab");
            TAssetBundle.LoadAssetBundles(list0472);
            
            List<string> list0473 = new List<string>();
            list0473.Add("a_imgframe.ab");
            TAssetBundle.LoadAssetBundles(list0473);
            
            List<string> list0474 = new List<string>();
            list0474.Add("a_starlv.ab");
            TAssetBundle.LoadAssetBundles(list0474);

            // Logs how long the whole preload took, in milliseconds.
            Debug.Log((DateTime.Now - time).TotalMilliseconds);
        }
    }
}
