/*
 * Loads one audio clip per instance. When WWWDownLoaderConfig says the network copy needs
 * updating, the clip is queued with WWWDownLoader; otherwise it is read with WWW from a local
 * music folder. LoadMusicAsync reports completion through a callback, LoadMusicSync is driven as a
 * coroutine, and both leave the clip in audioClip. Realease destroys the clip and sets
 * m_IsReleased. A load that finishes after that destroys its new clip at once, so a release made
 * during loading still takes effect.
 */
using System.Collections;
using System.IO;

using UnityEngine;

using LoveDance.Client.Network;
using LoveDance.Client.Common;

namespace LoveDance.Client.Loader
{
    public class MusicLoader
    {
        private string m_strFileName;
        private AudioClip m_ac;
        private string m_extensionFmt;
        private AudioType m_extensionType;
    
        /// <summary>
        /// Set by Realease and cleared when a new load starts. It is checked when a load finishes
        /// so that a clip nobody wants any more is dropped.
        /// </summary>
        private bool m_IsReleased;
        /// <summary>
        /// Cleared before LoadMusicSync queues a download, and set by DownLoadFinish.
        /// </summary>
        private bool m_DownLoadDone;
        #region properties
        public AudioClip audioClip
        {
            get { return m_ac; }
            set { m_ac = value; }
        }

        public string FileName 
        {
            get { return m_strFileName; }
            set { m_strFileName = value; }
        }
        #endregion

        public MusicLoader(string strFileName, string extensionType, AudioType audioType)
        {
            FileName = strFileName;
            m_extensionFmt = extensionType;
            m_extensionType = audioType;
        }

        private string GetMusicResPath(string strResName)
        {
            return CommonValue.NetMusicDir + strResName + m_extensionFmt;
        }

        /// <summary>
        /// strKey is the resource path used when the download was queued, so it serves as the
        /// lookup key both for the clip and for removing the handler.
        /// </summary>
        private void DownLoadFinish(string strKey)
        {
            string strResPath = strKey;
            m_ac = WWWDownLoader.GetAudioAsset(strResPath);
            WWWDownLoader.RemoveDownLoad(strResPath, DownLoadFinish);
            m_DownLoadDone = true;

            if (m_IsReleased)
            {
                Realease();
                m_IsReleased = false;
            }
        }

        public void LoadMusicAsync(bool threeD, Callback<string> callBack)
        {
            m_IsReleased = false;
            string strResPath = CommonValue.NetMusicDir + FileName + m_extensionFmt;
            if (WWWDownLoaderConfig.CheckResNeedUpdate(strResPath))
            {
                DownLoadAudioExData daed = new DownLoadAudioExData(threeD, m_extensionType);
                // Combining DownLoadFinish with callBack stores the clip before the caller is
                // notified, and a null callBack leaves only DownLoadFinish. On this branch the
                // callback receives the full resource path, while the local branch passes
                // FileName.
                WWWDownLoader.InsertDownLoad(strResPath, DownLoadAssetType.Audio, DownLoadFinish + callBack, daed);
            }
            else
            {
                // On this branch the clip loads on the shared coroutine host, and callBack runs
                // once it finishes.
                MainCoroutine.mainCoroutine.StartCoroutine(LoadMusicAndNotify(threeD, callBack));
            }
        }

        private IEnumerator LoadMusicAndNotify(bool threeD, Callback<string> callBack)
        {
            IEnumerator itor = LoadMusic(threeD);
            while (itor.MoveNext())
            {
                yield return null;
            }
            if (callBack != null)
            {
                callBack(FileName);
            }
        }

        public IEnumerator LoadMusicSync(bool threeD)
        {
            m_IsReleased = false;
            string strResPath = CommonValue.NetMusicDir + FileName + m_extensionFmt;
            if (WWWDownLoaderConfig.CheckResNeedUpdate(strResPath))
            {
                DownLoadAudioExData daed = new DownLoadAudioExData(threeD, m_extensionType);
                m_DownLoadDone = false;
                WWWDownLoader.InsertDownLoad(strResPath, DownLoadAssetType.Audio, DownLoadFinish, daed);
                // Completion is detected by DownLoadFinish having run.
                while (!m_DownLoadDone)
                {
                    yield return null;
                }
            }
            else
            {
                IEnumerator itor = LoadMusic(threeD);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }

        private IEnumerator LoadMusic(bool threeD)
        {
            // A null or empty FileName loads nothing and finishes at once, leaving m_ac as it was.
            if (!string.IsNullOrEmpty(FileName))
            {
                string strMusicPath = CommonValue.MusicWWWDir + FileName + m_extensionFmt;
                string assetPath = CommonValue.MusicDir + FileName + m_extensionFmt;
                // The local music folder is preferred. The existence check uses the plain file
                // path, but the read goes through the matching WWW URL. If the file is missing,
                // the in-package folder is read instead.
                if (!File.Exists(assetPath))
                {
                    strMusicPath = CommonValue.InMusicWWWDir + FileName + m_extensionFmt;
                }
                WWW www = null;                
                using (www = new WWW(strMusicPath))
                {
                    while (!www.isDone)
                    {
                        yield return null;
                    }
                    if (string.IsNullOrEmpty(www.error))
                    {
                        m_ac = www.GetAudioClip(threeD, true, m_extensionType);
                    }
                    else
                    {
                        // On error only a log line is written, and m_ac is left unchanged.
                        Debug.LogError(" Load Music failed:" + strMusicPath);
                    }
                    if (m_IsReleased)
                    {
                        Realease();
                        m_IsReleased = false;
                    }
                    //释放www
                    www.Dispose();
                    www = null;
                }
            }
        }

        public void Realease()
        {
            if (m_ac != null)
            {
                GameObject.Destroy(m_ac);
                m_ac = null;
            }
            m_IsReleased = true;
        }
    }
}
