/*
 * Server reply to a signature change carrying a single result byte. doDecode reads it into m_nRes,
 * and CreateMsg returns a new instance.
 */
namespace LoveDance.Client.Network
{
    /// <summary>
    /// m_nRes 0 is success.
    /// </summary>
    public class GameMsg_S2C_ChangeSignature : GameMsgBase
    {
        public byte m_nRes = 0;

        public GameMsg_S2C_ChangeSignature()
            : base((int)GameMsgType.MSG_S2C_ChangeSignature)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRes = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeSignature();
        }
    }
}
