/*
 * Holds the server's answer to a ceremony application. doDecode reads one byte into m_nErrorType,
 * and CreateMsg returns an undecoded instance.
 */
namespace LoveDance.Client.Network.DanceGroupCeremony
{
    /// <summary>
    /// m_nErrorType 0 is success; each other value has its tip "Ceremony_ApplyRes_<n>".
    /// </summary>
    public class GameMsg_S2C_RequestApplyCeremonyRes : GameMsgBase
    {
        public byte m_nErrorType = 0;

        public GameMsg_S2C_RequestApplyCeremonyRes()
            : base((int)GameMsgType.MSG_S2C_RequestApplyCeremonyRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A single byte, so the code is 0 to 255. doDecode always returns true.
            m_nErrorType = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestApplyCeremonyRes();
        }
    }
}
