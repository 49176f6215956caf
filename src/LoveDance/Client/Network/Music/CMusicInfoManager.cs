using System.Collections.Generic;
using UnityEngine;

namespace LoveDance.Client.Network.Music
{
    /// <summary>
    /// The music board the server sends with the role ("MusicBoard": a ushort count, then each
    /// song as CMusicInfo reads it), looked up by song id.
    /// </summary>
    public class CMusicInfoManager
    {
        private static CMusicInfoManager s_MusicDataMgr = new CMusicInfoManager();

        private Dictionary<ushort, CMusicInfo> m_MusicInfos = new Dictionary<ushort, CMusicInfo>();

        public static CMusicInfoManager MusicDataMgr
        {
            get { return s_MusicDataMgr; }
        }

        public void LoadBoard(NetReadBuffer DataIn)
        {
            DestoryBoard();
            if (DataIn == null)
            {
                Debug.LogError("CMusicInfoManager LoadBoard, buffer can not be null.");
                return;
            }
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                CMusicInfo info = new CMusicInfo();
                info.doDecode(DataIn);
                m_MusicInfos[info.m_nMusicID] = info;
            }
        }

        public void DestoryBoard()
        {
            m_MusicInfos.Clear();
        }

        /// <summary>
        /// The board's songs by id.
        /// </summary>
        public List<CMusicInfo> GetAllMusic()
        {
            List<CMusicInfo> list = new List<CMusicInfo>(m_MusicInfos.Values);
            list.Sort((a, b) => a.m_nMusicID.CompareTo(b.m_nMusicID));
            return list;
        }

        /// <summary>
        /// Null for an id the board does not have.
        /// </summary>
        public CMusicInfo GetMusicByID(ushort musicID)
        {
            CMusicInfo info;
            m_MusicInfos.TryGetValue(musicID, out info);
            return info;
        }
    }
}
