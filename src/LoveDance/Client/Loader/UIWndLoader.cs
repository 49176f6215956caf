using System.Collections;
using UnityEngine;

namespace LoveDance.Client.Loader
{
    /// <summary>
    /// Loads what the windows are made of: their views (UI/&lt;name&gt;.view: the window of a UIFlag is
    /// named after the flag, e.g. UI/UI_OwnLogin.view; the prefabs of DynamicPrefabMgr after their
    /// PrefabName) and the large textures they show (UI/Texture/&lt;name&gt;.texture).
    /// </summary>
    public static class UIWndLoader
    {
        private static AssetLoader s_WndLoader = new AssetLoader();
        private static AssetLoader s_TextureLoader = new AssetLoader();

        public static void InitUIWndLoader(string assetDir, string assetWWWDir, string inAssetDir, string inAssetWWWDir, string netAssetDir)
        {
            s_WndLoader.InitLoader("UIWndLoader", assetWWWDir, assetDir, inAssetWWWDir, inAssetDir, netAssetDir, ".view");
            s_TextureLoader.InitLoader("UIWndLoader_Texture", assetWWWDir + "Texture/", assetDir + "Texture/", inAssetWWWDir + "Texture/", inAssetDir + "Texture/", netAssetDir + "Texture/", "." + AssetBundleType.Texture.ToString().ToLower());
        }

        /// <summary>
        /// Loads the view of a window or prefab; GetUIWnd then gives it until ReleaseUIWnd.
        /// </summary>
        public static IEnumerator LoadUIWnd(string wndName)
        {
            IEnumerator itor = s_WndLoader.LoadAssetSync(wndName, false);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        public static GameObject GetUIWnd(string wndName)
        {
            return s_WndLoader.GetMainAsset(wndName) as GameObject;
        }

        public static void ReleaseUIWnd(string wndName)
        {
            s_WndLoader.ReleaseAsset(wndName, null);
        }

        public static IEnumerator LoadTexture(string textureName)
        {
            IEnumerator itor = s_TextureLoader.LoadAssetSync(textureName, false);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        /// <summary>
        /// The loaded texture; null before LoadTexture has ended or after its release.
        /// </summary>
        public static Texture GetTexture(string textureName)
        {
            return s_TextureLoader.GetMainAsset(textureName) as Texture;
        }

        public static void ReleaseTexture(string textureName)
        {
            s_TextureLoader.ReleaseAsset(textureName, null);
        }
    }
}
