/*
 * Decodes MSG_S2C_UpdateFriendListNotifyOnline by handing the whole buffer to one
 * FriendMsgOnlineInfo, the same record type GameMsg_S2C_GetTempListPlayerOnlineInfoSuc reads in a
 * list.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Friend
{
    /// <summary>
    /// A friend's new state (online, level, VIP, ...).
    /// </summary>
    public class GameMsg_S2C_UpdateFriendInfo : GameMsgBase
    {
        /// <summary>
        /// Created together with the message; doDecode fills this instance rather than making a new
        /// one.
        /// </summary>
        public FriendMsgOnlineInfo m_FriendInfo = new FriendMsgOnlineInfo();

        public GameMsg_S2C_UpdateFriendInfo()
            : base((int)GameMsgType.MSG_S2C_UpdateFriendListNotifyOnline)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_FriendInfo.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateFriendInfo();
        }
    }
}
