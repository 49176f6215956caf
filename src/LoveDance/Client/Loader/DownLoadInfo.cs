/*
 * Plain data record for one download entry: its name, MD5 string, URL and size, defaulting to
 * empty strings and zero.
 */
using LoveDance.Client.Logic;
using LoveDance.Client.Common;
using UnityEngine;

namespace LoveDance.Client.Loader
{
    public class DownLoadInfo
    {
        public string m_strName = string.Empty;
        public string m_strMD5 = string.Empty;
        public string m_strURL = string.Empty;
        public long m_nSize = 0;
    }
}
