/*
 * Carries the one-byte error the server sends when starting the ceremony fails. doDecode fills
 * m_nErrorType and always returns true, and CreateMsg returns an undecoded instance.
 */
namespace LoveDance.Client.Network.DanceGroupCeremony
{
    public class GameMsg_S2C_StartCeremonyFail : GameMsgBase
    {
        public byte m_nErrorType = 0;

        public GameMsg_S2C_StartCeremonyFail()
            : base((int)GameMsgType.MSG_S2C_StartCeremonyFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StartCeremonyFail();
        }
    }
}
