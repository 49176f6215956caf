using UnityEngine;

namespace LoveDance.Client.Data.Setting
{
    /// <summary>
    /// Display settings of the running game: vertical sync and the frame counter.
    /// </summary>
    public class GameSetting
    {
        private static readonly GameSetting s_GameSetting = new GameSetting();

        private GameObject m_Owner = null;
        private bool m_bShowFrame = false;
        private int m_nVSyncCount = 0;

        public static GameSetting gameSetting
        {
            get { return s_GameSetting; }
        }

        /// <summary>
        /// The object the settings live on (the main logic's).
        /// </summary>
        public GameObject Owner
        {
            get { return m_Owner; }
        }

        public bool ShowFrame
        {
            get { return m_bShowFrame; }
        }

        /// <summary>
        /// Screen refreshes per frame (0: no vertical sync).
        /// </summary>
        public int VSyncCount
        {
            get { return m_nVSyncCount; }
            set { m_nVSyncCount = value < 0 ? 0 : value; }
        }

        private GameSetting()
        {
        }

        public void InitGameSetting(GameObject owner, bool showFrame, int vSyncCount)
        {
            m_Owner = owner;
            m_bShowFrame = showFrame;
            VSyncCount = vSyncCount;
        }
    }
}
