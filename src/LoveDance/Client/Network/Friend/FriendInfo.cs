namespace LoveDance.Client.Network.Friend
{
    /// <summary>
    /// A role of the player's friend, black or temporary lists. m_bRelationType is the relation the
    /// server gives (FriendType).
    /// </summary>
    public class FriendInfo
    {
        public uint m_nRoleID = 0;
        public string m_strRoleName = string.Empty;
        public byte m_nSex = 0;
        public ushort m_nLev = 0;
        public bool m_bIsVIP = false;
        public ushort m_nVIPLevel = 0;
        public byte m_bRelationType = 0;
        public byte m_State = 0;
        public bool IsOnLine = false;

        public FriendInfo()
        {
        }

        /// <summary>
        /// Takes over a role as a message carries it; the state only from an online info.
        /// </summary>
        public void SetFriendMsgInfo(FriendMsgInfo info)
        {
            if (info == null)
            {
                return;
            }
            m_nRoleID = info.m_nRoleID;
            m_strRoleName = info.m_strName;
            m_nSex = info.m_nSex;
            m_nLev = info.m_nLevel;
            m_bIsVIP = info.m_bIsVIP;
            m_nVIPLevel = info.m_nVIPLevel;
            m_bRelationType = info.m_nRelationType;

            FriendMsgOnlineInfo onlineInfo = info as FriendMsgOnlineInfo;
            if (onlineInfo != null)
            {
                m_State = onlineInfo.m_nState;
                IsOnLine = onlineInfo.m_bIsOnline;
            }
        }

        /// <summary>
        /// A list entry has the layout of FriendMsgOnlineInfo.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            FriendMsgOnlineInfo info = new FriendMsgOnlineInfo();
            info.doDecode(DataIn);
            SetFriendMsgInfo(info);
        }
    }
}
