using LoveDance.Client.Network;

namespace LoveDance.Client.Network.DanceGroupCeremony
{
    /// <summary>
    /// The answer to leaving the ceremony (error 0: left; else the tips key "Ceremony_QuitRes_" and
    /// the number): how the player left (m_nQuitType; a kick names the kicker) and where to.
    /// </summary>
    public class GameMsg_S2C_QuitCeremonyRes : GameMsgBase
    {
        public byte m_nErrorType = 0;
        public byte m_nQuitType = 0;
        public uint m_nKickerID = 0;
        public ECeremonyRoomQuitTo m_QuitTo = ECeremonyRoomQuitTo.QuitTo_World;

        public GameMsg_S2C_QuitCeremonyRes()
            : base((int)GameMsgType.MSG_S2C_QuitCeremonyRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            m_nQuitType = DataIn.GetByte();
            m_nKickerID = DataIn.GetUInt();
            m_QuitTo = (ECeremonyRoomQuitTo)DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitCeremonyRes();
        }
    }
}
