/*
 * Loads one text config file's bytes as a coroutine. If the downloader config says the remote copy
 * needs updating, it queues a network download and polls until it is ready. Otherwise it reads a
 * local file through WWW, trying the first asset directory and then the second. TxtBytes holds the
 * result once LoadTxtConfig has run to completion, and ReleaseTxtLoader clears it.
 * DownLoadAudioExData holds a 3D flag and an AudioType.
 */
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Common;

namespace LoveDance.Client.Loader
{
    public class TxtLoader
    {
        /// <summary>
        /// Stays null until a load branch assigns it, and also when the file exists in neither
        /// local directory.
        /// </summary>
        private byte[] m_txtBytes = null;

        private string m_AssetDir = string.Empty;
        private string m_AssetWWWDir = string.Empty;
        private string m_inAssetDir = string.Empty;
        private string m_inAssetWWWDir = string.Empty;
        private string m_netAssetDir = string.Empty;
        private string m_FileName = string.Empty;

        /// <summary>
        /// Paths are built by plain string concatenation, so each directory string must already end
        /// with its separator.
        /// </summary>
        public TxtLoader(string assetDir, string assetWWWDir, string inAssetDir, string inAssetWWWDir, string netAssetDir, string fileName)
        {
            m_AssetDir    = assetDir;
            m_AssetWWWDir = assetWWWDir;
            m_inAssetDir = inAssetDir;
            m_inAssetWWWDir = inAssetWWWDir;
            m_netAssetDir = netAssetDir;
            m_FileName    = fileName;
        }

        public byte[] TxtBytes
        {
            get { return m_txtBytes; }
        }

        public IEnumerator LoadTxtConfig()
        {
            // The network key is netAssetDir plus fileName, and the same string is used to insert,
            // poll, read and remove the download.
            if (WWWDownLoaderConfig.CheckResNeedUpdate(m_netAssetDir + m_FileName))
            {
                //从服务器加载
                WWWDownLoader.InsertDownLoad(m_netAssetDir + m_FileName, DownLoadAssetType.Text, null, null);
                // Yields one frame per check, with no timeout, so the coroutine waits for as long
                // as the asset is not ready.
                while (!WWWDownLoader.CheckAssetIsAlready(m_netAssetDir + m_FileName))
                {
                    yield return null;
                }
                m_txtBytes = WWWDownLoader.GetBytes(m_netAssetDir + m_FileName);
                // The bytes are taken before the download entry is removed.
                WWWDownLoader.RemoveDownLoad(m_netAssetDir + m_FileName, null);
            }
            else
            {
                string assetWWWPath = m_AssetWWWDir + m_FileName;
				string assetPath = m_AssetDir +  m_FileName;
                // Existence is checked on the file-system path, but the load uses the matching
                // WWW-style path.
                if( ! File.Exists(assetPath) )
                {
                    assetWWWPath = m_inAssetWWWDir + m_FileName;
                    assetPath = m_inAssetDir + m_FileName;
                }
				
                if ( File.Exists( assetPath ) )
                {
                    WWW www = null;
                    using(www = new WWW(assetWWWPath))
                    {
                        while (!www.isDone)
                        {
                            yield return null;
                        }

                        if (www.error != null)
                        {
                            Debug.LogError(www.error);
                            Debug.LogError("StaticData Load Error! AssetName : " + m_FileName);
                        }

                        m_txtBytes = www.bytes;
                        www.Dispose();
                        www = null;
                    }
                }
                else
                {
                    // Only logged, and m_txtBytes keeps whatever value it had before.
                    Debug.Log(m_FileName + " is not exist !");
                }
            }
        }

        public void ReleaseTxtLoader()
        {
            m_txtBytes = null;
        }
    }

    public class DownLoadAudioExData
    {
        public bool m_threeD;
        public AudioType m_audioType;

        public DownLoadAudioExData(bool threeD, AudioType audioType)
        {
            m_threeD    = threeD;
            m_audioType = audioType;
        }
    }
}
