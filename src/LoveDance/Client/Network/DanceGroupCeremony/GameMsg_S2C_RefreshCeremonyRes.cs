using LoveDance.Client.Network;

namespace LoveDance.Client.Network.DanceGroupCeremony
{
    /// <summary>
    /// The answer to refreshing the ceremony room: error 0 and the room, or the error (tips key
    /// "Ceremony_RefreshRes_" and the number) without it.
    /// </summary>
    public class GameMsg_S2C_RefreshCeremonyRes : GameMsgBase
    {
        public byte m_nErrorType = 0;
        public CeremonyRoomInfo m_CeremonyRoomInfo = new CeremonyRoomInfo();

        public GameMsg_S2C_RefreshCeremonyRes()
            : base((int)GameMsgType.MSG_S2C_RefreshCeremonyRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            if (m_nErrorType == 0)
            {
                m_CeremonyRoomInfo.doDecode(DataIn);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshCeremonyRes();
        }
    }
}
