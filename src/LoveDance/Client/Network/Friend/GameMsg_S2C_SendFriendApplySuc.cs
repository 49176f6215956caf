/*
 * Decodes the one name string of MSG_S2C_SENDFRIENDAPPLYSUC with GetPerfixString and keeps it in
 * m_strName for the handler.
 */
namespace LoveDance.Client.Network.Friend
{
    /// <summary>
    /// The friend request to m_strName was sent.
    /// </summary>
    public class GameMsg_S2C_SendFriendApplySuc : GameMsgBase
    {
        public string m_strName = string.Empty;

        public GameMsg_S2C_SendFriendApplySuc()
            : base((int)GameMsgType.MSG_S2C_SENDFRIENDAPPLYSUC)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The name is the whole body, so a decode reads exactly one string and always returns
            // true.
            m_strName = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendFriendApplySuc();
        }
    }
}
