/*
 * Decodes the failed sign-in answer, whose payload is one byte read into m_ErrorId; doDecode
 * always returns true, and CreateMsg returns a fresh instance for it.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.SignIn
{
    public class GameMsg_S2C_CheckInFail : GameMsgBase
    {
        public byte m_ErrorId = 0;

        public GameMsg_S2C_CheckInFail()
            : base((int)GameMsgType.MSG_S2C_CheckInFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorId = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CheckInFail();
        }
    }
}
