/*
 * Loads Unity asset bundles through TAssetBundle at startup. Init clears every loaded bundle,
 * registers the house, courtyard and loading scene bundles as resident and drops the cached
 * manifest. PreLoadAB then loads the manifest and a fixed set of scene and asset bundles one call
 * at a time. GameLogic calls Init before its startup coroutine and PreLoadAB after game data is
 * loaded, so Init always comes first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace FENDEZA
{
    public class ABManager
    {
        /// <summary>
        /// The constructor is private, so the class cannot be instantiated from outside and is used
        /// only through its static methods.
        /// </summary>
        private ABManager()
        {
        }

        public static void Init()
        {
            // Bundles are unloaded before the resident names are added. Scene bundle names are
            // built as "sc_" plus the lowercased scene name plus ".ab", so "House" becomes
            // "sc_house.ab".
            TAssetBundle.UnloadAll();
            TAssetBundle.ResidentAssetBundle.Add("sc_" + "House".ToLower() + ".ab");
            TAssetBundle.ResidentAssetBundle.Add("sc_" + "Courtyard".ToLower() + ".ab");
            TAssetBundle.ResidentAssetBundle.Add("sc_" + "Loading".ToLower() + ".ab");
            // The manifest reference is cleared here, and PreLoadAB calls LoadManifest again
            // before it loads any bundle.
            TAssetBundle.manifest = null;
        }
        

        
        
        /// <summary>
        /// Loads the manifest first, because the bundle loads below come after it. Each bundle is
        /// loaded in its own call, in the listed order: update and loading scenes, then the item, menu,
        /// crop, photo, thumbnail, notice, frame and star-level asset bundles.
        /// </summary>
        public static void PreLoadAB()
        {
            // Wall-clock start time; the final log prints the elapsed milliseconds for the whole
            // preload.
            DateTime time = DateTime.Now;
            
            Debug.Log("PreLoadAB");
            
            TAssetBundle.LoadManifest("AssetBundles");
            
            List<string> updateList = new List<string>();
            updateList.Add("sc_" + "Update".ToLower() + ".ab");
            TAssetBundle.LoadAssetBundles(updateList);
            
            List<string> loadingList = new List<string>();
            loadingList.Add("sc_" + "Loading".ToLower() + ".ab");
            TAssetBundle.LoadAssetBundles(loadingList);
            
            List<string> itemList = new List<string>();
            itemList.Add("a_item.ab");
            TAssetBundle.LoadAssetBundles(itemList);
            
            List<string> menuList = new List<string>();
            menuList.Add("a_menu.ab");
            TAssetBundle.LoadAssetBundles(menuList);
            
            List<string> cropList = new List<string>();
            cropList.Add("a_crop.ab");
            TAssetBundle.LoadAssetBundles(cropList);
            
            List<string> photoList = new List<string>();
            photoList.Add("a_photo.ab");
            TAssetBundle.LoadAssetBundles(photoList);
            
            List<string> thumbnailList = new List<string>();
            thumbnailList.Add("a_thumbnail.ab");
            TAssetBundle.LoadAssetBundles(thumbnailList);
            
            List<string> noticeList = new List<string>();
            noticeList.Add("a_imgnotice.ab");
            TAssetBundle.LoadAssetBundles(noticeList);
            
            List<string> frameList = new List<string>();
            frameList.Add("a_imgframe.ab");
            TAssetBundle.LoadAssetBundles(frameList);
            
            List<string> starLvList = new List<string>();
            starLvList.Add("a_starlv.ab");
            TAssetBundle.LoadAssetBundles(starLvList);

            Debug.Log((DateTime.Now - time).TotalMilliseconds);
        }
    }
}
