/*
 * Loads and hands out effect prefabs through one lazily created EffectLoader instance that wraps
 * an AssetLoader configured for the ".pre" extension. The static methods forward to that instance,
 * so InitEffectLoader has to run before any load, lookup or release. Loaded effects are fetched by
 * name with GetEffectSource and dropped with ReleaseEffect, and the default foot effect goes
 * through the same path.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using LoveDance.Client.Network;
using LoveDance.Client.Common;

namespace LoveDance.Client.Loader
{
    public class EffectLoader
    {
        public static void InitEffectLoader(string assetDir, string assetWWWDir, string inAssetDir, string inAssetWWWDir, string netAssetDir)
        {
            // The public parameters list the local directory first, but InitLoader takes the WWW
            // directory before the local one for both the outer and the inner pair, so the
            // arguments are passed in a different order here.
            effectloader.m_EffectLoader.InitLoader("EffectLoader", assetWWWDir, assetDir, inAssetWWWDir, inAssetDir, netAssetDir, ".pre");
        }

        public void LoadEffectResAsync(string strEffectName, Callback<string> callBack)
        {
            m_EffectLoader.LoadAssetAsync(strEffectName, false, callBack);
        }

        /// <summary>
        /// Steps the AssetLoader enumerator by hand and yields null for each step, so the caller's
        /// coroutine waits one frame per inner step rather than for whatever that step yielded.
        /// </summary>
        public IEnumerator LoadEffectResSync(string strEffectName)
        {
            IEnumerator itor = m_EffectLoader.LoadAssetSync(strEffectName, false);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        public static IEnumerator LoadDefaultEffectAsysnc()
        {
            IEnumerator itor = LoadEffectSync(DefaultFootEffectName);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        public static void LoadEffectAsync(string strEffectName, Callback<string> callBack)
        {
            effectloader.LoadEffectResAsync(strEffectName, callBack);
        }

        public static IEnumerator LoadEffectSync(string strEffectName)
        {
            IEnumerator itor = effectloader.LoadEffectResSync(strEffectName);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        #region static

        private AssetLoader m_EffectLoader = new AssetLoader();
        private static EffectLoader s_EffectLoader = null;

        private static string DefaultFootEffectName { get { return "foot00"; } }

        /// <summary>
        /// Looks up "foot00", the same name LoadDefaultEffectAsysnc loads, so the two must stay in
        /// step.
        /// </summary>
        public static GameObject DefaultFootEffect { get { return GetEffectSource(DefaultFootEffectName); } }

        private static EffectLoader effectloader
        {
            get
            {
                if (s_EffectLoader == null)
                {
                    s_EffectLoader = new EffectLoader();
                }
                return s_EffectLoader;
            }
        }

        public static void ReleaseEffect(string effectName)
        {
            effectloader.ReleaseEffectAsset(effectName);
        }

        public static GameObject GetEffectSource(string effectName)
        {
            return effectloader.GetEffectAsset(effectName);
        }

        private void ReleaseEffectAsset(string effectName)
        {
            m_EffectLoader.ReleaseAsset(effectName, null);
        }

        private GameObject GetEffectAsset(string effectName)
        {
            // A direct cast, so a null result passes through as null, while an asset of another
            // type throws InvalidCastException.
            return (GameObject)m_EffectLoader.GetMainAsset(effectName);
        }

        #endregion
    }
}
