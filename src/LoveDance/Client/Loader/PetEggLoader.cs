/*
 * Wraps a single lazily created AssetLoader for pet egg models stored with the ".clh" extension,
 * and exposes static load, lookup and release by asset name. InitPetEggLoader configures it and
 * must run first. LoadAsset is stepped in a coroutine, after which GetMainAsset returns the loaded
 * object.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using LoveDance.Client.Network;
using LoveDance.Client.Common;

namespace LoveDance.Client.Loader
{
    public class PetEggLoader
    {
        private AssetLoader m_ModelLoader = new AssetLoader();

        private static PetEggLoader m_petEggLoader = null;
        /// <summary>
        /// Set by InitPetEggLoader at the same time as the loader is configured.
        /// </summary>
        private static string m_assetNetDir = string.Empty;

        private static PetEggLoader petEggLoader
        {
            get
            {
                if (m_petEggLoader == null)
                {
                    m_petEggLoader = new PetEggLoader();
                }
                return m_petEggLoader;
            }
        }

        public static void InitPetEggLoader(string assetDir,string assetWWWDir, string inAssetDir, string inAssetWWWDir,string assetNetDir)
        {
            m_assetNetDir = assetNetDir;
            petEggLoader.m_ModelLoader.InitLoader("PetEggLoader",assetWWWDir, assetDir, inAssetWWWDir, inAssetDir, assetNetDir, ".clh");
        }

        private static string GetPetEggResPath(string strName)
        {
            return m_assetNetDir + strName + ".clh";
        }

        /// <summary>
        /// bResident is passed straight to AssetLoader.LoadAssetSync, and each inner step costs the
        /// driving coroutine one frame.
        /// </summary>
        public static IEnumerator LoadAsset(string assetName, bool bResident)
        {
            IEnumerator itor = petEggLoader.m_ModelLoader.LoadAssetSync(assetName, bResident);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        public static UnityEngine.Object GetMainAsset(string assetName)
        {
            return petEggLoader.m_ModelLoader.GetMainAsset(assetName);
        }

        public static void ReleaseAsset(string assetName)
        {
            petEggLoader.m_ModelLoader.ReleaseAsset(assetName, null);
        }

        /// <summary>
        /// Drops every asset this loader holds, not just one name.
        /// </summary>
        public static void ReleaseAllAsset()
        {
            petEggLoader.m_ModelLoader.ReleaseAllAsset();
        }
    }
}
