/*
 * Loads an enchant effect together with the asset bundles it depends on. InitEnchantLoader fills
 * static directory fields and builds one AssetLoader per AssetBundleType on a shared singleton.
 * Per-effect objects come from GetEnchantLoader and keep only their own asset name and dependency
 * config. A caller runs InitLoader to read the config, then Load to fetch the dependencies in key
 * order and then the main effect, then GetMainGameObject, and Release when done. The singleton's
 * one effect AssetLoader is set up again by every Load, so its directories follow whichever
 * enchant loaded last.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using LoveDance.Client.Common;

using UnityEngine;

namespace LoveDance.Client.Loader
{
    public class EnchantLoader
    {
        /// <summary>
        /// Only the singleton's copy of this loader is used, because every instance method reaches
        /// it through enchantLoader.
        /// </summary>
        private AssetLoader m_EffectLoader = new AssetLoader();
        private AssetBundleConfig m_ABConfig = new AssetBundleConfig();
        private string m_AssetName = string.Empty;

        /// <summary>
        /// Filled once by InitEnchantLoader, and likewise read only from the singleton.
        /// </summary>
        private Dictionary<AssetBundleType, AssetLoader> m_AssetLoaderMap = new Dictionary<AssetBundleType, AssetLoader>();

        private static string mAssetWWWDir = string.Empty;
        private static string mAssetDir = string.Empty;
        private static string mInAssetWWWDir = string.Empty;
        private static string mInAssetDir = string.Empty;
        private static string mNetAssetDir = string.Empty;
        private static string mAssetChildDir = string.Empty;

        private static EnchantLoader s_EnchantLoader = null;
        private static EnchantLoader enchantLoader
        {
            get
            {
                if (s_EnchantLoader == null)
                {
                    s_EnchantLoader = new EnchantLoader();
                }
                return s_EnchantLoader;
            }
        }

        public static void InitEnchantLoader(string assetDir, string assetWWWDir, string inAssetDir, string inAssetWWWDir, string netAssetDir, string childDir)
        {
            mAssetDir = assetDir;
            mAssetWWWDir = assetWWWDir;
            mInAssetDir = inAssetDir;
            mInAssetWWWDir = inAssetWWWDir;
            mNetAssetDir = netAssetDir;
            mAssetChildDir = childDir;

            // Covers every enum value from Texture up to, but not including, Max. For Texture the
            // directories become base + childDir + "Texture/" and the extension becomes
            // ".texture". Because Dictionary.Add rejects an existing key, a second call throws.
            for (AssetBundleType assetType = AssetBundleType.Texture; assetType < AssetBundleType.Max; ++assetType)
            {
                AssetLoader assetLoader = new AssetLoader();
                assetLoader.InitLoader("EnchantLoader_" + assetType.ToString(), assetWWWDir + childDir + assetType + "/", assetDir + childDir + assetType + "/", inAssetWWWDir + childDir + assetType + "/", inAssetDir + childDir + assetType + "/", netAssetDir + childDir + assetType + "/", "." + assetType.ToString().ToLower());
                enchantLoader.m_AssetLoaderMap.Add(assetType, assetLoader);
            }
        }

        /// <summary>
        /// Returns a fresh instance, not the singleton, so each enchant keeps its own name and
        /// config while sharing the per-type loaders.
        /// </summary>
        public static EnchantLoader GetEnchantLoader()
        {
            EnchantLoader loader = new EnchantLoader();
            return loader;
        }

        public IEnumerator InitLoader(string assetName)
        {
            IEnumerator itor = InitConfigLoader(assetName);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        public void Release()
        {
            // Shader dependencies go to ShaderExtendLoader. Other types are released only if a
            // loader exists for that type, and the main effect asset is released last.
            SortedDictionary<int, List<DependencyAsset>> dependency = GetDependencyAsset();
            foreach (KeyValuePair<int, List<DependencyAsset>> kvp in dependency)
            {
                foreach (DependencyAsset asset in kvp.Value)
                {
                    if (asset.AssetType == AssetBundleType.Shader)
                    {
                        ShaderExtendLoader.UnLoad(asset.AssetName);
                    }
                    else
                    {
                        if (enchantLoader.m_AssetLoaderMap.ContainsKey(asset.AssetType))
                        {
                            enchantLoader.m_AssetLoaderMap[asset.AssetType].ReleaseAsset(asset.AssetName, null);
                        }
                    }
                }
            }
            enchantLoader.m_EffectLoader.ReleaseAsset(m_AssetName, null);
        }

        public GameObject GetMainGameObject()
        {
            if (enchantLoader.m_EffectLoader != null)
            {
                return enchantLoader.m_EffectLoader.GetMainAsset(m_AssetName) as GameObject;
            }
            return null;
        }

        /// <summary>
        /// Requires InitLoader to have run, since the dependency map and m_AssetName come from it.
        /// SortedDictionary enumerates its int keys in ascending order, so lower-numbered
        /// dependency groups load first, and list order is kept inside a group.
        /// </summary>
        public IEnumerator Load()
        {
            IEnumerator itor = null;
            SortedDictionary<int, List<DependencyAsset>> map = GetDependencyAsset();
            foreach (KeyValuePair<int, List <DependencyAsset>> kvp in map)
            {
                foreach (DependencyAsset dasset in kvp.Value)
                {
                    // A dependency whose type has no loader is skipped, shader or not, because
                    // this map check comes before the shader branch.
                    if (enchantLoader.m_AssetLoaderMap.ContainsKey(dasset.AssetType))
                    {
                        AssetLoader assetLoader = enchantLoader.m_AssetLoaderMap[dasset.AssetType];
                        if (dasset.AssetType == AssetBundleType.Shader)
                        {
                            itor = ShaderExtendLoader.LoadShader(dasset.AssetName);
                            while (itor.MoveNext())
                            {
                                yield return null;
                            }
                        }
                        else
                        {
                            itor = assetLoader.LoadAssetSync(dasset.AssetName, false);
                            while (itor.MoveNext())
                            {
                                yield return null;
                            }
                        }
                    }
                }
            }
            // Points the shared effect loader at this enchant's own folder, such as mAssetDir +
            // mAssetChildDir + name + "/", with the ".enceff" extension, before loading the asset
            // named after that folder.
            enchantLoader.m_EffectLoader.InitLoader("EnchantLoader_Eff", mAssetWWWDir + mAssetChildDir + m_AssetName + "/", mAssetDir + mAssetChildDir + m_AssetName +"/", mInAssetWWWDir + mAssetChildDir + m_AssetName + "/", mInAssetDir + mAssetChildDir + m_AssetName + "/", mNetAssetDir + mAssetChildDir + m_AssetName + "/", ".enceff");
            itor = enchantLoader.m_EffectLoader.LoadAssetSync(m_AssetName, false);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        /// <summary>
        /// Sets m_AssetName and replaces m_ABConfig, so calling it again switches this instance to
        /// another enchant. The WWW directories are not used for the config.
        /// </summary>
        internal IEnumerator InitConfigLoader(string assetName)
        {
            m_AssetName = assetName;

            string outFile = mAssetDir + mAssetChildDir + assetName + "/";
            string inFile = mInAssetDir + mAssetChildDir + assetName + "/";
            string netFile = mNetAssetDir + mAssetChildDir + assetName + "/";

            m_ABConfig = new AssetBundleConfig();

            IEnumerator itor = m_ABConfig.LoadConfigSync(outFile, inFile, netFile, assetName);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        internal SortedDictionary<int, List<DependencyAsset>> GetDependencyAsset()
        {
            if (m_ABConfig != null)
            {
                return m_ABConfig.GetConfig(m_AssetName);
            }
            return null;
        }
    }
}
