namespace LoveDance.Client.Network.DanceGroupCeremony
{
    /// <summary>
    /// The ceremony state of the role's group (an EGroupCeremonyState) and the line it is held on.
    /// </summary>
    public class GameMsg_S2C_SyncCeremonyState : GameMsgBase
    {
        public byte m_nCeremonyState = 0;
        public int m_nLineID = 0;
        public string m_strLineName = string.Empty;

        public GameMsg_S2C_SyncCeremonyState()
            : base((int)GameMsgType.MSG_S2C_SyncCeremonyState)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCeremonyState = DataIn.GetByte();
            m_nLineID = DataIn.GetInt();
            m_strLineName = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncCeremonyState();
        }
    }
}
