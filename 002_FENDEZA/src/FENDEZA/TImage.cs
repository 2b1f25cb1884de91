/*
 * Caches asset bundles, sprites and textures in static dictionaries and applies them to Unity
 * Image, SpriteRenderer and RawImage components. Sprite calls take an already loaded bundle from
 * TAssetBundle.LoadedAssetBundle, cache it under its bundle name, then load and cache the sprite
 * under a "bundle/sprite" key before assigning it. Texture calls load a "t2d_" bundle on a cache
 * miss, keep the texture and start a delayed unload coroutine on GameController.I. The streaming
 * coroutine instead reads a file under "CG/", decrypts it and decodes it into a new, uncached
 * texture. Init empties all three caches.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FENDEZA
{
    /// <summary>
    /// 图片管理器
    /// </summary>
    public class TImage
    {
        /// <summary>
        /// Bundles keyed by full bundle name such as "a_icons.ab", copied from
        /// TAssetBundle.LoadedAssetBundle on first request and reused afterwards.
        /// </summary>
        public static Dictionary<string, AssetBundle> _abDic = new Dictionary<string, AssetBundle>();
        /// <summary>
        /// Keyed by bundle and sprite name, such as "a_icons.ab/1", so one name in two atlases
        /// keeps two entries.
        /// </summary>
        public static Dictionary<string, Sprite> _spDic = new Dictionary<string, Sprite>();
        /// <summary>
        /// Keyed by bundle and texture name; entries stay here after their bundle is unloaded.
        /// </summary>
        public static Dictionary<string, Texture2D> _t2dDic = new Dictionary<string, Texture2D>();
        /// <summary>
        /// 初始化
        /// </summary>
        public static void Init()
        {
            // Only the cached references are dropped; no bundle or asset is unloaded here.
            _abDic.Clear();
            _spDic.Clear();
            _t2dDic.Clear();
        }

        /// <summary>
        /// 设置Sprite
        /// </summary>
        private static void SetSprite(Image image, Sprite sprite, float alpha = 1, bool isSetNativeSize = true)
        {
            image.sprite = sprite;
            // Simple type draws the whole sprite, so a sliced or tiled setting left from earlier
            // use does not carry over.
            image.type = Image.Type.Simple;
            if (isSetNativeSize)
            {
                // Resizes the rect to the sprite's pixel size; pass false to keep the layout's
                // size.
                image.SetNativeSize();
            }
            // A white tint leaves the sprite's colours as they are; alpha 0 hides it, 1 is fully
            // opaque.
            image.color = new Color(1, 1, 1, alpha);
        }


        /// <summary>
        /// Only the texture and the alpha are applied; the RawImage keeps its current rect size.
        /// </summary>
        public static void SetTexture(RawImage image, Texture2D texture, float alpha = 1, int width = 1080, int height = 1920)
        {
            image.texture = texture;
            image.color = new Color(1, 1, 1, alpha);
        }
        /// <summary>
        /// 设置图片
        /// </summary>
        /// <param name="image">image组件</param>
        /// <param name="imageName">图片名字</param>
        /// <param name="atlasName">所在图集</param>
        public static void SetSprite(Image image, string imageName, string atlasName, float alpha = 1, bool isSetNativeSize = true)
        {
            AssetBundle ab;
            // Only the atlas name is lowercased and wrapped, so "Icons" becomes "a_icons.ab",
            // while imageName is used with its case unchanged.
            string abName = "a_" + atlasName.ToLower() + ".ab";
            if (!_abDic.ContainsKey(abName))
            {
                // On a miss the bundle must already be present in TAssetBundle.LoadedAssetBundle;
                // this method does not load it.
                ab = TAssetBundle.LoadedAssetBundle[abName];
                _abDic.Add(abName, ab);
            }
            else
            {
                ab = _abDic[abName];
            }

            Sprite sp;
            string spriteKey = abName + "/" + imageName;
            if (!_spDic.ContainsKey(spriteKey))
            {
                sp = ab.LoadAsset<Sprite>(imageName);
                _spDic.Add(spriteKey, sp);
            }
            else
            {
                sp = _spDic[spriteKey];
            }

            SetSprite(image, sp, alpha, isSetNativeSize);
        }


       

        /// <summary>
        /// Unlike the Image overload, abName is used as given, with no prefix, lowercasing or
        /// suffix, so callers pass the full bundle name; both overloads share _spDic.
        /// </summary>
        public static void SetSprite(SpriteRenderer image, string imageName, string abName)
        {
            AssetBundle ab;
            if (!_abDic.ContainsKey(abName))
            {
                ab = TAssetBundle.LoadedAssetBundle[abName];
                _abDic.Add(abName, ab);
            }
            else
            {
                ab = _abDic[abName];
            }

            Sprite sp;
            string spriteKey = abName + "/" + imageName;
            if (!_spDic.ContainsKey(spriteKey))
            {
                sp = ab.LoadAsset<Sprite>(imageName);
                _spDic.Add(spriteKey, sp);
            }
            else
            {
                sp = _spDic[spriteKey];
            }

            image.sprite = sp;
            // Always opaque white, since this overload takes no alpha.
            image.color = new Color(1, 1, 1, 1);
        }


        public static void LoadAndSetTexture(RawImage image, string imageName, string abName, float alpha = 1)
        {
            System.DateTime start = System.DateTime.Now;
            Texture2D texture;
            // The key uses abName as passed, while the bundle name below is lowercased.
            string textureKey = abName + "/" + imageName;
            if (!_t2dDic.ContainsKey(textureKey))
            {
                AssetBundle ab;
                // For abName "Bg" the bundle is "t2d_bg.ab".
                string bundleName = "t2d_" + abName.ToLower() + ".ab";

                List<string> abNames = new List<string>();
                abNames.Add(bundleName);
                // Unlike the sprite path, the bundle is loaded here before it is read from
                // LoadedAssetBundle.
                TAssetBundle.LoadAssetBundles(abNames);
                ab = TAssetBundle.LoadedAssetBundle[bundleName];
                texture = ab.LoadAsset<Texture2D>(imageName);
                _t2dDic.Add(textureKey, texture);
                // The unload is scheduled after the texture is cached, so later calls with the
                // same key never reload the bundle.
                GameController.I.StartCoroutine(TAssetBundle.DelayUnloadAB(bundleName, false));
                
            }
            else
            {
                texture = _t2dDic[textureKey];
            }


            SetTexture(image, texture, alpha);

            System.DateTime end = System.DateTime.Now;
            // Logs the elapsed time in milliseconds.
            Debug.Log((end - start).TotalMilliseconds);
           

        }



        /// <summary>
        /// Must be run with StartCoroutine; width and height are only the texture's starting size,
        /// since LoadImage resizes it to the decoded image.
        /// </summary>
        public static IEnumerator LoadStreamingTexture(RawImage image, string imageName, int width = 1, int height = 1, float alpha = 1)
        {
            System.DateTime start = System.DateTime.Now;
            string path = TPath.GetWWWPath("CG/" + imageName);
            WWW www = new WWW(path);

            // Polls once per frame until the download finishes.
            while (!www.isDone)
            {
                yield return null;
            }
            // On an error nothing is decoded or set; the image keeps what it showed.
            if (!string.IsNullOrEmpty(www.error))
            {
                Debuger.LogError(www.error);
                yield break;
            }

            byte[] bytes = www.bytes;

            // The file is stored encrypted and is decrypted before decoding.
            bytes = Encrypt.DecryptData(bytes);

            // Disposed only after its bytes have been read.
            www.Dispose();
            www = null;

            Texture2D texture = new Texture2D(width, height);

            texture.LoadImage(bytes);

            // The texture is not put in _t2dDic, so every call downloads and decodes again.
            SetTexture(image, texture, alpha);
            Debug.Log((System.DateTime.Now - start).TotalMilliseconds);
        }

        /// <summary>
        /// 重置Image
        /// </summary>
        /// <param name="image"></param>
        public static void ResetSprite(Image image)
        {
            // Clears only the component; the caches still hold the sprite.
            image.sprite = null;
            image.type = Image.Type.Simple;
            image.color = new Color(1, 1, 1, 0);
        }


        public static void ResetRawImage(RawImage image)
        {
            image.texture = null;
            image.color = new Color(1, 1, 1, 0);
            // Frees assets nothing references any more; textures still held in _t2dDic stay
            // loaded.
            Resources.UnloadUnusedAssets();
        }
    }
}
