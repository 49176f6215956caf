using System.Collections.Generic;
using System.IO;
using LoveDance.Client.Common;
using UnityEngine;

namespace LoveDance.Client.Loader
{
    /// <summary>
    /// Downloads resources from the resource server (the URL given to InitWWWDownLoader, which may be
    /// a file:// folder), one at a time in queue order, advanced once a frame by
    /// UpdateWWWDownLoader. A resource is named by its path under the server (the key); when it is
    /// done its finish callbacks are called with the key, and it stays readable (GetBytes,
    /// GetTextAsset, GetAudioAsset) until RemoveDownLoad. A downloaded resource is also written to
    /// the same path under CommonValue.StorageDir, where the loaders look first.
    /// </summary>
    public static class WWWDownLoader
    {
        private class DownLoadTask
        {
            public string m_Key;
            public DownLoadAssetType m_Type;
            public Callback<string> m_Finish;
            public object m_ExData;
            public WWW m_WWW;
            public bool m_Done;
        }

        private static string s_Url = string.Empty;
        private static readonly List<DownLoadTask> s_Queue = new List<DownLoadTask>();
        private static readonly Dictionary<string, DownLoadTask> s_Tasks = new Dictionary<string, DownLoadTask>();
        private static DownLoadTask s_Current = null;

        /// <summary>
        /// Sets the server and reads the list of what was downloaded before.
        /// </summary>
        public static void InitWWWDownLoader(string url)
        {
            s_Url = url == null ? string.Empty : url;
            if (s_Url.Length > 0 && !s_Url.EndsWith("/"))
            {
                s_Url += "/";
            }
            WWWDownLoaderConfig.ParseClientResourcesConfig();
        }

        /// <summary>
        /// Queues the resource at the end; a resource queued already only gains the callback.
        /// </summary>
        public static void AddDownLoad(string strKey, DownLoadAssetType type, Callback<string> finish, object exData)
        {
            Queue(strKey, type, finish, exData, false);
        }

        /// <summary>
        /// Queues the resource first (it is needed now).
        /// </summary>
        public static void InsertDownLoad(string strKey, DownLoadAssetType type, Callback<string> finish, object exData)
        {
            Queue(strKey, type, finish, exData, true);
        }

        /// <summary>
        /// Takes the callback off the resource; with no callback given or none left, the resource is
        /// dropped (its download stopped if it runs).
        /// </summary>
        public static void RemoveDownLoad(string strKey, Callback<string> finish)
        {
            DownLoadTask task;
            if (strKey == null || !s_Tasks.TryGetValue(strKey, out task))
            {
                return;
            }
            if (finish != null)
            {
                task.m_Finish -= finish;
            }
            if (finish == null || task.m_Finish == null)
            {
                s_Tasks.Remove(strKey);
                s_Queue.Remove(task);
                if (s_Current == task)
                {
                    s_Current = null;
                }
                if (task.m_WWW != null)
                {
                    task.m_WWW.Dispose();
                    task.m_WWW = null;
                }
            }
        }

        /// <summary>
        /// True once the resource's download has ended (failed downloads included).
        /// </summary>
        public static bool CheckAssetIsAlready(string strKey)
        {
            DownLoadTask task;
            return strKey != null && s_Tasks.TryGetValue(strKey, out task) && task.m_Done;
        }

        /// <summary>
        /// The downloaded bytes; null while it downloads, when it failed or is not queued.
        /// </summary>
        public static byte[] GetBytes(string strKey)
        {
            WWW www = GetDoneWWW(strKey);
            return www != null ? www.bytes : null;
        }

        public static string GetTextAsset(string strKey)
        {
            WWW www = GetDoneWWW(strKey);
            return www != null ? www.text : null;
        }

        /// <summary>
        /// The downloaded sound, made as the DownLoadAudioExData it was queued with says.
        /// </summary>
        public static AudioClip GetAudioAsset(string strKey)
        {
            WWW www = GetDoneWWW(strKey);
            if (www == null)
            {
                return null;
            }
            DownLoadAudioExData exData = s_Tasks[strKey].m_ExData as DownLoadAudioExData;
            if (exData != null)
            {
                return www.GetAudioClip(exData.m_threeD, false, exData.m_audioType);
            }
            return www.GetAudioClip(false);
        }

        /// <summary>
        /// Called once a frame: ends the running download and starts the next.
        /// </summary>
        public static void UpdateWWWDownLoader()
        {
            if (s_Current != null && s_Current.m_WWW != null && s_Current.m_WWW.isDone)
            {
                DownLoadTask task = s_Current;
                s_Current = null;
                Finish(task);
            }
            if (s_Current == null && s_Queue.Count > 0)
            {
                s_Current = s_Queue[0];
                s_Queue.RemoveAt(0);
                DownLoadInfo info = WWWDownLoaderConfig.GetServerResInfo(s_Current.m_Key);
                string url = (info != null && info.m_strURL.Length > 0) ? info.m_strURL : s_Url + s_Current.m_Key;
                s_Current.m_WWW = new WWW(url);
            }
        }

        private static void Queue(string strKey, DownLoadAssetType type, Callback<string> finish, object exData, bool first)
        {
            DownLoadTask task;
            if (s_Tasks.TryGetValue(strKey, out task))
            {
                task.m_Finish += finish;
                if (first && s_Queue.Remove(task))
                {
                    s_Queue.Insert(0, task);
                }
                return;
            }
            task = new DownLoadTask();
            task.m_Key = strKey;
            task.m_Type = type;
            task.m_Finish = finish;
            task.m_ExData = exData;
            s_Tasks.Add(strKey, task);
            if (first)
            {
                s_Queue.Insert(0, task);
            }
            else
            {
                s_Queue.Add(task);
            }
        }

        private static void Finish(DownLoadTask task)
        {
            task.m_Done = true;
            if (task.m_WWW.error != null)
            {
                Debug.LogError("WWWDownLoader: " + task.m_Key + ": " + task.m_WWW.error);
            }
            else if (task.m_Type != DownLoadAssetType.AssetConfig)
            {
                // the server's lists are read only; everything else is kept for the next start
                string path = CommonValue.StorageDir + task.m_Key;
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllBytes(path, task.m_WWW.bytes);
                WWWDownLoaderConfig.OnResDownLoaded(task.m_Key);
            }
            if (task.m_Finish != null)
            {
                task.m_Finish(task.m_Key);
            }
        }

        private static WWW GetDoneWWW(string strKey)
        {
            DownLoadTask task;
            if (strKey != null && s_Tasks.TryGetValue(strKey, out task) && task.m_Done && task.m_WWW != null && task.m_WWW.error == null)
            {
                return task.m_WWW;
            }
            return null;
        }
    }
}
