/*
 * Holds why divorce chat failed. doDecode reads one byte into m_ErrorType and always returns true,
 * and CreateMsg returns an undecoded instance.
 */
namespace LoveDance.Client.Network.Divorce
{
    /// <summary>
    /// Each m_ErrorType has its tip "Divorce_ChatError_<n>".
    /// </summary>
    public class GameMsg_S2C_DivorceChatFail : GameMsgBase
    {
        public byte m_ErrorType = 0;

        public GameMsg_S2C_DivorceChatFail()
            : base((int)GameMsgType.MSG_S2C_DivorceChatFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DivorceChatFail();
        }
    }
}
