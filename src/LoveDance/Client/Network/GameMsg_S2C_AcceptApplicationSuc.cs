/*
 * Decoding is handed to FriendMsgInfo.doDecode, which fills m_FriendInfo from the buffer. The
 * field is created up front, so it is not null when decoding starts. doDecode returns true without
 * checking anything from that call.
 */
using LoveDance.Client.Network.Friend;

namespace LoveDance.Client.Network
{
    /// <summary>
    /// The player accepted a friend request: the new friend.
    /// </summary>
    public class GameMsg_S2C_AcceptApplicationSuc : GameMsgBase
    {
        public FriendMsgInfo m_FriendInfo = new FriendMsgInfo();

        public GameMsg_S2C_AcceptApplicationSuc()
            : base((int)GameMsgType.MSG_S2C_ACCEPTAPPLICATIONSUC)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_FriendInfo.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AcceptApplicationSuc();
        }
    }
}
