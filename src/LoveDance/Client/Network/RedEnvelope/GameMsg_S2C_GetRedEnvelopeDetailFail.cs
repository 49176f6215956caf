/*
 * Server reply when envelope details cannot be given, carrying a single error code byte; CreateMsg
 * yields a blank instance to decode into.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.RedEnvelope
{
    public class GameMsg_S2C_GetRedEnvelopeDetailFail : GameMsgBase
    {
        public byte m_ErrorCode = 0;

        public GameMsg_S2C_GetRedEnvelopeDetailFail()
            : base((int)GameMsgType.MSG_S2C_GetRedEnvelopeDetailFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorCode = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetRedEnvelopeDetailFail();
        }
    }
}
