/*
 * Loads pet materials and textures through two AssetLoader instances held by a lazily created
 * singleton. InitPetLoader must run first so the static directory fields hold real roots. Each
 * load coroutine builds a per-model child path, re-initialises the matching loader with every root
 * plus that path, and steps the loader's LoadAssetSync to its end. Loaded assets are then fetched
 * by name and released one at a time or all together.
 */
namespace LoveDance.Client.Loader
{
    using LoveDance.Client.Common;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class PetLoader
    {
        private static PetLoader s_PetLoader;
        /// <summary>
        /// Materials and textures use separate loaders, so each kind is initialised, queried and
        /// released on its own loader.
        /// </summary>
        private AssetLoader m_MatAssetLoader = new AssetLoader();
        private AssetLoader m_TextureAssetLoader = new AssetLoader();

        public static void InitPetLoader(string assetDir, string assetWWWDir, string inAssetDir, string inAssetWWWDir, string childDir, string assetNetDir)
        {
            mAssetDir = assetDir;
            mAssetWWWDir = assetWWWDir;
            mInAssetDir = inAssetDir;
            mInAssetWWWDir = inAssetWWWDir;
            mChildDir = childDir;
            m_assetNetDir = assetNetDir;
        }

        public static IEnumerator LoadAssetMaterial(string modelName, string assetName, bool bResident)
        {
            // For mChildDir "pets/" and modelName "cat" this gives "pets/cat/" plus the Material
            // type's text plus "/". The same child path is appended to all five roots, and the
            // extension is a dot plus that type name in lower case.
            string matChildPath = mChildDir + modelName + "/" + AssetBundleType.Material + "/";
            // The shared loader is re-initialised on every call, so its roots follow the model of
            // the most recent load.
            petloader.m_MatAssetLoader.InitLoader("PetMatLoader", mAssetWWWDir + matChildPath, mAssetDir + matChildPath, mInAssetWWWDir + matChildPath, mInAssetDir + matChildPath, m_assetNetDir + matChildPath, "." + AssetBundleType.Material.ToString().ToLower());
            IEnumerator itor = petloader.m_MatAssetLoader.LoadAssetSync(assetName, bResident);
            // Each step of the inner load becomes one yield of null, so a Unity coroutine waits a
            // frame per step and finishes only when the load enumerator is exhausted.
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        public static IEnumerator LoadAssetTexture(string modelName, string assetName, bool bResident)
        {
            string tChildPath = mChildDir + modelName + "/" + AssetBundleType.Texture + "/";
            petloader.m_TextureAssetLoader.InitLoader("PetTexLoader", mAssetWWWDir + tChildPath, mAssetDir + tChildPath, mInAssetWWWDir + tChildPath, mInAssetDir + tChildPath, m_assetNetDir + tChildPath, "." + AssetBundleType.Texture.ToString().ToLower());
            IEnumerator itor = petloader.m_TextureAssetLoader.LoadAssetSync(assetName, bResident);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        public static Material GetMainAssetMaterial(string assetName)
        {
            // The as-cast turns a result that is not a Material into null instead of throwing.
            return (petloader.m_MatAssetLoader.GetMainAsset(assetName) as Material);
        }

        public static Texture GetMainAssetTexture(string assetName)
        {
            return (petloader.m_TextureAssetLoader.GetMainAsset(assetName) as Texture);
        }

        public static void ReleaseMaterialAsset(string assetName)
        {
            petloader.m_MatAssetLoader.ReleaseAsset(assetName, null);
        }

        public static void ReleaseTextureAsset(string assetName)
        {
            petloader.m_TextureAssetLoader.ReleaseAsset(assetName, null);
        }

        public static void ReleaseAllAsset()
        {
            petloader.m_TextureAssetLoader.ReleaseAllAsset();
            petloader.m_MatAssetLoader.ReleaseAllAsset();
        }

        private static string mAssetWWWDir = string.Empty;

        private static string mAssetDir = string.Empty;

        private static string mInAssetWWWDir = string.Empty;

        private static string mInAssetDir = string.Empty;

        private static string mChildDir = string.Empty;

        private static string m_assetNetDir = string.Empty;

        private static PetLoader petloader
        {
            get
            {
                // The instance is created on first access and then reused; every static method
                // reaches its loaders through here.
                if (s_PetLoader == null)
                {
                    s_PetLoader = new PetLoader();
                }
                return s_PetLoader;
            }
        }
    }
}
