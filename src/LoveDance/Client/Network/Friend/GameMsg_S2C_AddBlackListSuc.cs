/*
 * Confirms a black-list add. doDecode hands the buffer to the FriendMsgInfo made with the message,
 * which reads id, name, sex, level, VIP data and relation type.
 */
namespace LoveDance.Client.Network.Friend
{
    /// <summary>
    /// The role now in the player's black list.
    /// </summary>
    public class GameMsg_S2C_AddBlackListSuc : GameMsgBase
    {
        public FriendMsgInfo m_FriendInfo = new FriendMsgInfo();

        public GameMsg_S2C_AddBlackListSuc()
            : base((int)GameMsgType.MSG_S2C_ADDBLACKLISTSUCC)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_FriendInfo.doDecode(DataIn);

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AddBlackListSuc();
        }
    }
}
