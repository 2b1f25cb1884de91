/*
 * Loads sprites and textures from asset bundles and applies them to UI Image, RawImage and
 * SpriteRenderer components. Loaded bundles, sprites and textures are kept in static dictionaries,
 * so later calls with the same names reuse them. The Image and SpriteRenderer paths take their
 * bundle from TAssetBundle.LoadedAssetBundle, so that bundle must already be there.
 * LoadAndSetTexture asks TAssetBundle to load its "t2d_" bundle itself. LoadStreamingTexture is a
 * coroutine that downloads a file under "CG/", decrypts it and decodes it into a new texture.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FENDEZA
{
    /// <summary>
    /// Static caches shared by every caller. Asset bundles are keyed by name, and sprites and
    /// textures by bundle and image name, so two bundles holding an image with the same name keep
    /// two cache entries.
    /// </summary>
    public class TImage
    {
        /// <summary>
        /// Entries are added on first use and removed only by Init, so later lookups never go back
        /// to TAssetBundle.LoadedAssetBundle.
        /// </summary>
        public static Dictionary<string, AssetBundle> _abDic = new();

        /// <summary>
        /// Keys have the form "&lt;bundle&gt;/&lt;image&gt;", for example "a_shop.ab/coin".
        /// </summary>
        public static Dictionary<string, Sprite> _spDic = new();

        /// <summary>
        /// Keys use abName as passed, not the "t2d_" bundle name, so abName "Bg" and image "sky"
        /// give "Bg/sky".
        /// </summary>
        public static Dictionary<string, Texture2D> _t2dDic = new();

        /// <summary>
        /// Clearing only drops the references; nothing is unloaded here, and the next request for a
        /// name loads it again.
        /// </summary>
        public static void Init()
        {
            _abDic.Clear();
            _spDic.Clear();
            _t2dDic.Clear();
        }

        /// <summary>
        /// Image.Type.Simple draws the sprite unsliced, and SetNativeSize sizes the RectTransform
        /// to the sprite's pixel size. The white tint leaves the sprite's colours unchanged and
        /// sets only the alpha.
        /// </summary>
        private static void SetSprite(Image image, Sprite sprite, float alpha = 1f, bool isSetNativeSize = true)
        {
            image.sprite = sprite;
            image.type = Image.Type.Simple;

            if (isSetNativeSize)
                image.SetNativeSize();

            image.color = new Color(1f, 1f, 1f, alpha);
        }

        public static void SetTexture(RawImage image, Texture2D texture, float alpha = 1f, int width = 1080, int height = 1920)
        {
            // A white tint shows the texture's own colours, and alpha sets its opacity.
            image.texture = texture;
            image.color = new Color(1f, 1f, 1f, alpha);
        }

        public static void SetSprite(Image image, string imageName, string atlasName, float alpha = 1f, bool isSetNativeSize = true)
        {
            AssetBundle ab;
            // The atlas name is lowercased and wrapped, so "Shop" becomes "a_shop.ab".
            string bundleName = "a_" + atlasName.ToLower() + ".ab";

            if (!_abDic.ContainsKey(bundleName))
            {
                ab = TAssetBundle.LoadedAssetBundle[bundleName];
                _abDic.Add(bundleName, ab);
            }
            else
            {
                ab = _abDic[bundleName];
            }

            Sprite sprite;

            // The sprite cache is keyed by atlas and name, so each atlas supplies its own sprite.
            string spriteKey = bundleName + "/" + imageName;
            if (!_spDic.ContainsKey(spriteKey))
            {
                // AssetBundle.LoadAsset returns null when the bundle has no sprite of that name.
                // That null is cached, so later calls get null again without trying the bundle.
                sprite = ab.LoadAsset<Sprite>(imageName);
                _spDic.Add(spriteKey, sprite);
            }
            else
            {
                sprite = _spDic[spriteKey];
            }

            SetSprite(image, sprite, alpha, isSetNativeSize);
        }

        /// <summary>
        /// 设置SpriteRenderer的图片
        /// </summary>
        /// <param name="image"></param>
        /// <param name="imageName"></param>
        /// <param name="abName"></param>
        public static void SetSprite(SpriteRenderer image, string imageName, string abName)
        {
            AssetBundle ab;

            // abName is used as the bundle key exactly as given, with no prefix or lowercasing.
            // This path shares its caches with the Image overload, so passing "a_shop.ab" here
            // reuses the same entries.
            if (!_abDic.ContainsKey(abName))
            {
                ab = TAssetBundle.LoadedAssetBundle[abName];
                _abDic.Add(abName, ab);
            }
            else
            {
                ab = _abDic[abName];
            }

            Sprite sprite;

            string spriteKey = abName + "/" + imageName;
            if (!_spDic.ContainsKey(spriteKey))
            {
                sprite = ab.LoadAsset<Sprite>(imageName);
                _spDic.Add(spriteKey, sprite);
            }
            else
            {
                sprite = _spDic[spriteKey];
            }

            image.sprite = sprite;
            // Resets the renderer to opaque white, so an earlier tint or fade does not carry over.
            image.color = new Color(1f, 1f, 1f, 1f);
        }

        public static void LoadAndSetTexture(RawImage image, string imageName, string abName, float alpha = 1f)
        {
            // The time taken is logged in milliseconds at the end, on cache hits as well as
            // misses.
            DateTime dtStart = DateTime.Now;

            AssetBundle ab;
            Texture2D texture;

            string textureKey = abName + "/" + imageName;
            if (!_t2dDic.ContainsKey(textureKey))
            {
                // For example, abName "Bg" gives the bundle "t2d_bg.ab".
                string bundleName = "t2d_" + abName.ToLower() + ".ab";

                List<string> names = new List<string>() { bundleName };
                // No callback is passed, and the next line reads the bundle straight from
                // LoadedAssetBundle, so this call must have registered the bundle by the time it
                // returns.
                TAssetBundle.LoadAssetBundles(names, null);

                ab = TAssetBundle.LoadedAssetBundle[bundleName];

                texture = ab.LoadAsset<Texture2D>(imageName);
                _t2dDic.Add(textureKey, texture);

                // TImage is not a MonoBehaviour and cannot start coroutines itself, so it runs
                // this one on the GameController singleton. The texture stays in _t2dDic, so later
                // calls never need the bundle again.
                QMonoSingleton<GameController>.I.StartCoroutine(TAssetBundle.DelayUnloadAB(bundleName, false));
            }
            else
            {
                texture = _t2dDic[textureKey];
            }
            TImage.SetTexture(image, texture, alpha);

            DateTime dtEnd = DateTime.Now;
            Debug.Log((dtEnd - dtStart).TotalMilliseconds);
        }

        /// <summary>
        /// 加载Texture2d图集里的一张图 并且设置RawImage  Texture二进制图片加载
        /// </summary>
        /// <param name="image"></param>
        /// <param name="imageName"></param>
        public static IEnumerator LoadStreamingTexture(RawImage image, string imageName, int width = 1, int height = 1, float alpha = 1f)
        {
            var start = DateTime.Now;
            // A coroutine: the caller must run it with StartCoroutine. The file path is built by
            // TPath.GetWWWPath from "CG/" plus the image name.
            var path = TPath.GetWWWPath("CG/" + imageName);
            WWW www = new WWW(path);
            // Polls once per frame until the request finishes.
            while (!www.isDone)
                yield return null;
            // On an error nothing is decoded or set; the image keeps what it showed.
            if (!string.IsNullOrEmpty(www.error))
            {
                Debuger.LogError(www.error);
                yield break;
            }
            byte[] bytes = www.bytes;
            // The downloaded bytes are decrypted before decoding, since LoadImage expects plain
            // PNG or JPG data.
            bytes = Encrypt.DecryptData(bytes);
            www.Dispose();

            // LoadImage resizes the texture to the decoded image, so width and height only set its
            // starting size. Each call creates a new texture, which is not put in _t2dDic.
            Texture2D texture = new Texture2D(width, height);
            texture.LoadImage(bytes);
            SetTexture(image, texture, alpha);
            Debug.Log((DateTime.Now - start).TotalMilliseconds);
        }

        public static void ResetSprite(Image image)
        {
            image.sprite = null;
            image.type = Image.Type.Simple;
            // Alpha 0 hides the Image while it stays active.
            image.color = new Color(1f, 1f, 1f, 0f);
        }

        public static void ResetRawImage(RawImage image)
        {
            image.texture = null;
            image.color = new Color(1f, 1f, 1f, 0f);
            // Starts unloading assets that nothing references any more. Textures still held in
            // _t2dDic stay referenced.
            Resources.UnloadUnusedAssets();
        }
    }
}
