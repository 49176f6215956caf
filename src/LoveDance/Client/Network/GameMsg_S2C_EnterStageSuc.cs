namespace LoveDance.Client.Network
{
    /// <summary>
    /// The player entered a lantern stage: its crystals and star dust now, the stage's room, the key
    /// the result is checked with, and the stage data.
    /// </summary>
    public class GameMsg_S2C_EnterStageSuc : GameMsgBase
    {
        public int m_CurCrystalCount = 0;
        public int m_StarDustCount = 0;
        public LanternRoomInfo m_RoomInfo = new LanternRoomInfo();
        public string m_strCheckKey = string.Empty;
        public byte[] m_szStage = new byte[0];

        public GameMsg_S2C_EnterStageSuc()
            : base((int)GameMsgType.MSG_S2C_EnterStageSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_CurCrystalCount = DataIn.GetInt();
            m_StarDustCount = DataIn.GetInt();
            m_RoomInfo.doDecode(DataIn);
            m_strCheckKey = DataIn.GetPerfixString();
            m_szStage = DataIn.GetBytes(DataIn.GetUShort());

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EnterStageSuc();
        }
    }
}
