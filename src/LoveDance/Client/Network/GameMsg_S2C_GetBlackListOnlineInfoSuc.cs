using System.Collections.Generic;
using LoveDance.Client.Network.Friend;

namespace LoveDance.Client.Network
{
    /// <summary>
    /// The roles of the player's black list with their state now; m_Count is the number of entries
    /// in list.
    /// </summary>
    public class GameMsg_S2C_GetBlackListOnlineInfoSuc : GameMsgBase
    {
        public ushort m_Count = 0;
        public List<FriendMsgOnlineInfo> list = new List<FriendMsgOnlineInfo>();

        public GameMsg_S2C_GetBlackListOnlineInfoSuc()
            : base((int)GameMsgType.MSG_S2C_GetBlackListOnlineInfoSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            list.Clear();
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
            return new GameMsg_S2C_GetBlackListOnlineInfoSuc();
        }
    }
}
