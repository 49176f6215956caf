/*
 * Holds the server's answer to setting a ceremony rookie. doDecode reads one byte into
 * m_nErrorType, and CreateMsg returns an undecoded instance.
 */
namespace LoveDance.Client.Network.DanceGroupCeremony
{
    /// <summary>
    /// m_nErrorType 0 is success; each value has its tip "Ceremony_SetRookieRes_<n>".
    /// </summary>
    public class GameMsg_S2C_SetCeremonyRookieRes : GameMsgBase
    {
        public byte m_nErrorType = 0;

        public GameMsg_S2C_SetCeremonyRookieRes()
            : base((int)GameMsgType.MSG_S2C_SetCeremonyRookieRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The code is one byte, 0 to 255, and doDecode always returns true.
            m_nErrorType = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SetCeremonyRookieRes();
        }
    }
}
