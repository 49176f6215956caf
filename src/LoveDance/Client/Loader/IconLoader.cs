/*
 * Loads, returns and releases texture bundles by name through one lazily created IconLoader, whose
 * AssetLoader uses the ".texture" extension (the lowercased Texture enum name). Every public
 * method is static and forwards to that instance, so InitIconLoader must run first. A texture is
 * loaded either by LoadTextureAsync with a callback or by stepping LoadTextureSync in a coroutine,
 * and is then read with GetTexture.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using LoveDance.Client.Network;
using LoveDance.Client.Common;

namespace LoveDance.Client.Loader
{
    public class IconLoader
    {
        public static void InitIconLoader(string assetDir, string assetWWWDir, string inAssetDir, string inAssetWWWDir,string assetNetDir)
        {
            // The WWW directory is passed ahead of the local one, so this order differs from the
            // order of this method's parameters.
            iconLoader.m_IconLoader.InitLoader("IconLoader", assetWWWDir, assetDir, inAssetWWWDir, inAssetDir, assetNetDir, "." + AssetBundleType.Texture.ToString().ToLower());
        }

        public static Texture GetTexture(string textureName)
        {
           return iconLoader.GetPosterTextureAsset(textureName);
        }

        public static void LoadTextureAsync(string textureName, Callback <string> callBack)
        { 
             iconLoader.LoadTextureAssetAsync(textureName, callBack);
        }

        public static IEnumerator LoadTextureSync(string textureName)
        {
            IEnumerator itor = iconLoader.LoadTextureAssetSync(textureName);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        /// <summary>
        /// The callback is handed on to AssetLoader.ReleaseAsset and may be left null.
        /// </summary>
        public static void ReleaseTexture(string textureName, Callback<string> callBack = null)
        { 
             iconLoader.ReleaseTextureAsset(textureName,callBack);
        }

        #region static

        private AssetLoader m_IconLoader = new AssetLoader();
        private static IconLoader s_IconLoader = null;

        private static IconLoader iconLoader
        {
            get
            {
                if (s_IconLoader == null)
                {
                    s_IconLoader = new IconLoader();
                }
                return s_IconLoader;
            }
        }
       
        /// <summary>
        /// A direct cast, so a null result stays null, while any asset that is not a Texture throws
        /// InvalidCastException.
        /// </summary>
        private Texture GetPosterTextureAsset(string textureName)
        {
            return (Texture)m_IconLoader.GetMainAsset(textureName);
        }

        private void LoadTextureAssetAsync(string textureName, Callback<string> callBack)
        { 
             m_IconLoader.LoadAssetAsync(textureName, false, callBack);
        }

        private IEnumerator LoadTextureAssetSync(string textureName)
        {
            IEnumerator itor = LoadTextureAsset(textureName, false);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        private IEnumerator LoadTextureAsset(string textureName, bool isMainCoroutine)
        {
            // Loads with the resident flag false, and yields null once per inner step so the
            // driving coroutine advances one frame each time.
            IEnumerator itor = m_IconLoader.LoadAssetSync(textureName, false);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        private void ReleaseTextureAsset(string textureName, Callback<string> callBack)
        {
            m_IconLoader.ReleaseAsset(textureName, callBack);
        }
        #endregion
    }
}
