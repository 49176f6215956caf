using System.Collections.Generic;
using System.IO;
using System.Text;
using LoveDance.Client.Common;
using UnityEngine;

namespace LoveDance.Client.Loader
{
    /// <summary>
    /// Which resources must be downloaded: the resource server's list (CommonDef.SD_ASSETBUNDLECONFIGS,
    /// fetched by DownLoadControl) against the list of what this client has downloaded (the same
    /// file in CommonValue.StorageDir). Both are tables with the columns Name (the resource's path
    /// under the server, e.g. Data/SystemTips.txt), MD5 and Size, and an optional URL. A resource
    /// needs an update when downloading is on and the server's MD5 differs from the downloaded one.
    /// </summary>
    public static class WWWDownLoaderConfig
    {
        private static bool s_IsDownLoadOpen = false;
        private static bool s_HasParseClientConfig = false;
        private static bool s_HasParseServerConfig = false;

        private static readonly Dictionary<string, DownLoadInfo> s_ServerRes = new Dictionary<string, DownLoadInfo>();
        private static readonly Dictionary<string, DownLoadInfo> s_ClientRes = new Dictionary<string, DownLoadInfo>();
        private static readonly HashSet<string> s_NeedUpdate = new HashSet<string>();

        /// <summary>
        /// Downloading from the resource server is allowed (SystemSetting.IsWWWDownLoadOpen).
        /// </summary>
        public static bool IsDownLoadOpen
        {
            get { return s_IsDownLoadOpen; }
            set { s_IsDownLoadOpen = value; }
        }

        public static bool HasParseClientConfig
        {
            get { return s_HasParseClientConfig; }
        }

        public static bool HasParseServerConfig
        {
            get { return s_HasParseServerConfig; }
            set { s_HasParseServerConfig = value; }
        }

        private static string ClientConfigPath
        {
            get { return CommonValue.StorageDir + CommonDef.SD_ASSETBUNDLECONFIGS[0]; }
        }

        /// <summary>
        /// Adds the rows of a config of the resource server.
        /// </summary>
        public static void ParseServerResourcesConfig(string strConfig)
        {
            Parse(strConfig, s_ServerRes);
        }

        /// <summary>
        /// Reads the list of what this client has downloaded; when the server's list is already
        /// read, the versions are compared at once.
        /// </summary>
        internal static void ParseClientResourcesConfig()
        {
            s_ClientRes.Clear();
            if (File.Exists(ClientConfigPath))
            {
                Parse(File.ReadAllText(ClientConfigPath, Encoding.UTF8), s_ClientRes);
            }
            s_HasParseClientConfig = true;
            if (s_HasParseServerConfig)
            {
                CheckResVersion();
            }
        }

        /// <summary>
        /// Marks the resources whose downloaded copy is missing or differs from the server's.
        /// </summary>
        public static void CheckResVersion()
        {
            s_NeedUpdate.Clear();
            foreach (KeyValuePair<string, DownLoadInfo> kvp in s_ServerRes)
            {
                DownLoadInfo local;
                if (!s_ClientRes.TryGetValue(kvp.Key, out local) || local.m_strMD5 != kvp.Value.m_strMD5
                    || !File.Exists(CommonValue.StorageDir + kvp.Key))
                {
                    s_NeedUpdate.Add(kvp.Key);
                }
            }
        }

        /// <summary>
        /// True when the resource (its path under the server) must be downloaded before use.
        /// </summary>
        public static bool CheckResNeedUpdate(string strResPath)
        {
            return s_IsDownLoadOpen && strResPath != null && s_NeedUpdate.Contains(strResPath);
        }

        /// <summary>
        /// The server's entry of the resource, null when it lists none.
        /// </summary>
        internal static DownLoadInfo GetServerResInfo(string strResPath)
        {
            DownLoadInfo info;
            s_ServerRes.TryGetValue(strResPath, out info);
            return info;
        }

        /// <summary>
        /// Records a finished download: the copy in StorageDir now has the server's version.
        /// </summary>
        internal static void OnResDownLoaded(string strResPath)
        {
            s_NeedUpdate.Remove(strResPath);
            DownLoadInfo server;
            if (!s_ServerRes.TryGetValue(strResPath, out server))
            {
                return;
            }
            s_ClientRes[strResPath] = server;
            StringBuilder text = new StringBuilder("Name\tMD5\tSize\n");
            foreach (DownLoadInfo info in s_ClientRes.Values)
            {
                text.Append(info.m_strName).Append('\t').Append(info.m_strMD5).Append('\t').Append(info.m_nSize).Append('\n');
            }
            File.WriteAllText(ClientConfigPath, text.ToString(), new UTF8Encoding(false));
        }

        private static void Parse(string strConfig, Dictionary<string, DownLoadInfo> into)
        {
            using (XQFileStream file = new XQFileStream(new MemoryStream(Encoding.UTF8.GetBytes(strConfig))))
            {
                while (file.ReadRow())
                {
                    DownLoadInfo info = new DownLoadInfo();
                    info.m_strName = file.ReadString("Name").Trim();
                    if (info.m_strName.Length == 0)
                    {
                        continue;
                    }
                    info.m_strMD5 = file.ReadString("MD5").Trim();
                    info.m_strURL = file.ReadString("URL").Trim();
                    long size;
                    long.TryParse(file.ReadString("Size"), out size);
                    info.m_nSize = size;
                    into[info.m_strName] = info;
                }
            }
        }
    }
}
