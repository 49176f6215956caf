/*
 * Decodes a list type byte, a ushort count and that many FriendMsgOnlineInfo records, each reading
 * its own fields from the shared buffer so the read position ends after the last record.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Friend
{
    /// <summary>
    /// The roles of a temporary list (m_nListType, a FriendTempType) with their online state.
    /// </summary>
    public class GameMsg_S2C_GetTempListPlayerOnlineInfoSuc : GameMsgBase
    {
        public byte m_nListType = 0;
        public ushort m_Count = 0;
        public List<FriendMsgOnlineInfo> list = new List<FriendMsgOnlineInfo>();

        public GameMsg_S2C_GetTempListPlayerOnlineInfoSuc()
            : base((int)GameMsgType.MSG_S2C_GetTempListPlayerInfoSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nListType = DataIn.GetByte();
            // m_Count is the count as sent, from 0 to 65535; the loop appends one record per step,
            // so list gets them in the order they were sent.
            m_Count = DataIn.GetUShort();
            for (int i = 0; i < m_Count; i++)
            {
                FriendMsgOnlineInfo info = new FriendMsgOnlineInfo();
                info.doDecode(DataIn);
                list.Add(info);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetTempListPlayerOnlineInfoSuc();
        }
    }
}
