using System.Collections;
using LoveDance.Client.Common;
using UnityEngine;

namespace LoveDance.Client.Loader
{
    /// <summary>
    /// Loads the pictures that are not part of any window (activity posters, backgrounds:
    /// Extra/&lt;name&gt;.texture).
    /// </summary>
    public static class ExtraLoader
    {
        private static AssetLoader s_TextureLoader = new AssetLoader();

        public static void InitExtraLoader(string assetDir, string assetWWWDir, string inAssetDir, string inAssetWWWDir, string netAssetDir)
        {
            s_TextureLoader.InitLoader("ExtraLoader", assetWWWDir, assetDir, inAssetWWWDir, inAssetDir, netAssetDir, "." + AssetBundleType.Texture.ToString().ToLower());
        }

        public static IEnumerator LoadExtraTextureSync(string textureName)
        {
            IEnumerator itor = s_TextureLoader.LoadAssetSync(textureName, false);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        public static Texture GetExtraTexture(string textureName)
        {
            return s_TextureLoader.GetMainAsset(textureName) as Texture;
        }

        /// <summary>
        /// One user less of the texture; a callback given stops waiting for it.
        /// </summary>
        public static void ReleaseExtraTexture(string textureName, Callback<string> callBack = null)
        {
            s_TextureLoader.ReleaseAsset(textureName, callBack);
        }
    }
}
