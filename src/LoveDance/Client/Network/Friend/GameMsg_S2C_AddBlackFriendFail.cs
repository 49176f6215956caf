/*
 * Carries a failed black-list add. doDecode reads one prefixed string into m_strError and always
 * returns true, and CreateMsg returns an undecoded instance.
 */
namespace LoveDance.Client.Network.Friend
{
    public class GameMsg_S2C_AddBlackFriendFail : GameMsgBase
    {
        public string m_strError = string.Empty;    // tips key

        public GameMsg_S2C_AddBlackFriendFail()
            : base((int)GameMsgType.MSG_S2C_AddBlackFriendFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AddBlackFriendFail();
        }
    }
}
