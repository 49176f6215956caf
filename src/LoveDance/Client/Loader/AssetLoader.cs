using System.Collections;
using System.Collections.Generic;
using System.IO;
using LoveDance.Client.Common;
using UnityEngine;

namespace LoveDance.Client.Loader
{
    /// <summary>
    /// Loads asset bundles by name from one folder: the file &lt;name&gt;&lt;extension&gt; is read from
    /// the downloaded folder (assetDir) when it is there, else from the folder shipped with the
    /// client (inAssetDir); a file the resource server has newer (WWWDownLoaderConfig) is downloaded
    /// from netAssetDir instead. Each load counts one user of the asset and each release one less;
    /// the bundle is unloaded when none is left, unless it was loaded as resident.
    /// </summary>
    public class AssetLoader
    {
        private enum LoadState
        {
            Loading,
            Loaded,
        }

        private class AssetInfo
        {
            public LoadState m_State = LoadState.Loading;
            public int m_nRefCount = 0;
            public bool m_bResident = false;
            public AssetBundle m_Bundle = null;
            public Object m_MainAsset = null;
        }

        private string m_LoaderName = string.Empty;
        private string m_AssetWWWDir = string.Empty;
        private string m_AssetDir = string.Empty;
        private string m_InAssetWWWDir = string.Empty;
        private string m_InAssetDir = string.Empty;
        private string m_NetAssetDir = string.Empty;
        private string m_Extension = string.Empty;

        private readonly Dictionary<string, AssetInfo> m_Assets = new Dictionary<string, AssetInfo>();

        /// <summary>
        /// The callbacks waiting for an asset to finish loading.
        /// </summary>
        private readonly Dictionary<string, List<Callback<string>>> m_Callbacks = new Dictionary<string, List<Callback<string>>>();

        /// <summary>
        /// Sets the folders and the extension of the next loads (assets already loaded stay).
        /// </summary>
        public void InitLoader(string loaderName, string assetWWWDir, string assetDir, string inAssetWWWDir, string inAssetDir, string netAssetDir, string extension)
        {
            m_LoaderName = loaderName;
            m_AssetWWWDir = assetWWWDir;
            m_AssetDir = assetDir;
            m_InAssetWWWDir = inAssetWWWDir;
            m_InAssetDir = inAssetDir;
            m_NetAssetDir = netAssetDir;
            m_Extension = extension;
        }

        /// <summary>
        /// Loads the asset (once) and counts one user of it; ends when it is loaded or has failed.
        /// </summary>
        public IEnumerator LoadAssetSync(string assetName, bool bResident)
        {
            AssetInfo info;
            if (m_Assets.TryGetValue(assetName, out info))
            {
                info.m_nRefCount++;
                info.m_bResident |= bResident;
                while (info.m_State == LoadState.Loading)
                {
                    yield return null;
                }
                yield break;
            }

            info = new AssetInfo();
            info.m_nRefCount = 1;
            info.m_bResident = bResident;
            m_Assets.Add(assetName, info);

            string fileName = assetName + m_Extension;
            string netKey = m_NetAssetDir + fileName;
            if (WWWDownLoaderConfig.CheckResNeedUpdate(netKey))
            {
                WWWDownLoader.InsertDownLoad(netKey, DownLoadAssetType.AssetBundle, null, null);
                while (!WWWDownLoader.CheckAssetIsAlready(netKey))
                {
                    yield return null;
                }
                byte[] bytes = WWWDownLoader.GetBytes(netKey);
                WWWDownLoader.RemoveDownLoad(netKey, null);
                if (bytes != null && bytes.Length > 0)
                {
                    info.m_Bundle = AssetBundle.CreateFromMemoryImmediate(bytes);
                }
            }
            else
            {
                string wwwPath = File.Exists(m_AssetDir + fileName) ? m_AssetWWWDir + fileName : m_InAssetWWWDir + fileName;
                using (WWW www = new WWW(wwwPath))
                {
                    while (!www.isDone)
                    {
                        yield return null;
                    }
                    if (www.error != null)
                    {
                        Debug.LogError(m_LoaderName + ": cannot load " + fileName + ": " + www.error);
                    }
                    else
                    {
                        info.m_Bundle = www.assetBundle;
                    }
                }
            }
            if (info.m_Bundle != null)
            {
                info.m_MainAsset = info.m_Bundle.mainAsset;
            }
            info.m_State = LoadState.Loaded;

            // every user may have let go while it loaded
            if (info.m_nRefCount <= 0 && !info.m_bResident)
            {
                Unload(assetName, info);
                yield break;
            }

            List<Callback<string>> callbacks;
            if (m_Callbacks.TryGetValue(assetName, out callbacks))
            {
                m_Callbacks.Remove(assetName);
                for (int i = 0; i < callbacks.Count; ++i)
                {
                    callbacks[i](assetName);
                }
            }
        }

        /// <summary>
        /// Loads the asset on the main coroutine and calls back with its name once it is loaded (at
        /// once when it already is).
        /// </summary>
        public void LoadAssetAsync(string assetName, bool bResident, Callback<string> callBack)
        {
            AssetInfo info;
            if (m_Assets.TryGetValue(assetName, out info) && info.m_State == LoadState.Loaded)
            {
                info.m_nRefCount++;
                info.m_bResident |= bResident;
                if (callBack != null)
                {
                    callBack(assetName);
                }
                return;
            }
            if (callBack != null)
            {
                List<Callback<string>> callbacks;
                if (!m_Callbacks.TryGetValue(assetName, out callbacks))
                {
                    callbacks = new List<Callback<string>>();
                    m_Callbacks.Add(assetName, callbacks);
                }
                callbacks.Add(callBack);
            }
            MainCoroutine.mainCoroutine.StartCoroutine(LoadAssetSync(assetName, bResident));
        }

        /// <summary>
        /// The main asset of a loaded bundle; null while it loads, when it failed or was released.
        /// </summary>
        public Object GetMainAsset(string assetName)
        {
            AssetInfo info;
            if (assetName != null && m_Assets.TryGetValue(assetName, out info) && info.m_State == LoadState.Loaded)
            {
                return info.m_MainAsset;
            }
            return null;
        }

        /// <summary>
        /// The asset of a loaded bundle as the type asked for (a clip, a material...); null while it
        /// loads, when it failed or was released.
        /// </summary>
        public Object GetAsset(string assetName, System.Type type)
        {
            AssetInfo info;
            if (assetName != null && m_Assets.TryGetValue(assetName, out info) && info.m_State == LoadState.Loaded && info.m_Bundle != null)
            {
                return info.m_Bundle.Load(Path.GetFileName(assetName), type);
            }
            return null;
        }

        /// <summary>
        /// One user less of the asset; its pending callback (if given) is not called any more. The
        /// bundle is unloaded when no user is left and it is not resident.
        /// </summary>
        public void ReleaseAsset(string assetName, Callback<string> callBack)
        {
            AssetInfo info;
            if (assetName == null || !m_Assets.TryGetValue(assetName, out info))
            {
                return;
            }
            List<Callback<string>> callbacks;
            if (callBack != null && m_Callbacks.TryGetValue(assetName, out callbacks))
            {
                callbacks.Remove(callBack);
            }
            if (info.m_nRefCount > 0)
            {
                info.m_nRefCount--;
            }
            if (info.m_nRefCount == 0 && !info.m_bResident && info.m_State == LoadState.Loaded)
            {
                Unload(assetName, info);
            }
        }

        /// <summary>
        /// Unloads every loaded bundle, resident ones too.
        /// </summary>
        public void ReleaseAllAsset()
        {
            foreach (KeyValuePair<string, AssetInfo> kvp in new List<KeyValuePair<string, AssetInfo>>(m_Assets))
            {
                if (kvp.Value.m_State == LoadState.Loaded)
                {
                    Unload(kvp.Key, kvp.Value);
                }
                else
                {
                    kvp.Value.m_nRefCount = 0;
                    kvp.Value.m_bResident = false;
                }
            }
            m_Callbacks.Clear();
        }

        private void Unload(string assetName, AssetInfo info)
        {
            if (info.m_Bundle != null)
            {
                info.m_Bundle.Unload(true);
                info.m_Bundle = null;
            }
            info.m_MainAsset = null;
            m_Callbacks.Remove(assetName);
            m_Assets.Remove(assetName);
        }
    }
}
