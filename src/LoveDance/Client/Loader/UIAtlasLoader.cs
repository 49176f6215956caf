using System.Collections;
using UnityEngine;

namespace LoveDance.Client.Loader
{
    /// <summary>
    /// Loads the atlases of icons and pictures that the windows show besides their own
    /// (UI/Atlas/&lt;name&gt;.atlas, a view with a UIAtlas on its root).
    /// </summary>
    public static class UIAtlasLoader
    {
        private static AssetLoader s_AtlasLoader = new AssetLoader();

        public static void InitUIAtlasLoader(string assetDir, string assetWWWDir, string inAssetDir, string inAssetWWWDir, string netAssetDir)
        {
            s_AtlasLoader.InitLoader("UIAtlasLoader", assetWWWDir, assetDir, inAssetWWWDir, inAssetDir, netAssetDir, ".atlas");
        }

        public static IEnumerator LoadUIAtlasAsync(string atlasName)
        {
            IEnumerator itor = s_AtlasLoader.LoadAssetSync(atlasName, false);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        /// <summary>
        /// The loaded atlas; null before LoadUIAtlasAsync has ended or after its release.
        /// </summary>
        public static UIAtlas GetUIAtlas(string atlasName)
        {
            Object asset = s_AtlasLoader.GetMainAsset(atlasName);
            GameObject go = asset as GameObject;
            return go != null ? go.GetComponent<UIAtlas>() : asset as UIAtlas;
        }

        public static void ReleaseUIAtlas(string atlasName)
        {
            s_AtlasLoader.ReleaseAsset(atlasName, null);
        }
    }
}
