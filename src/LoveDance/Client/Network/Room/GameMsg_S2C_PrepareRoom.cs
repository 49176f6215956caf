namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// The room's match begins: scene, music, mode (a SongMode), level (a SongLevel), the key the
    /// match result is checked with, the stage data, and the seconds of the countdown.
    /// </summary>
    public class GameMsg_S2C_PrepareRoom : GameMsgBase
    {
        public byte m_nScene = 0;
        public ushort m_nMusic = 0;
        public byte m_nMode = 0;
        public byte m_nLevel = 0;
        public string m_strCheckKey = string.Empty;
        public byte[] m_szStage = new byte[0];
        public ushort m_CountDownTime = 0;

        public GameMsg_S2C_PrepareRoom()
            : base((int)GameMsgType.MSG_S2C_PrepareRoom)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nScene = DataIn.GetByte();
            m_nMusic = DataIn.GetUShort();
            m_nMode = DataIn.GetByte();
            m_nLevel = DataIn.GetByte();
            m_strCheckKey = DataIn.GetPerfixString();
            m_szStage = DataIn.GetBytes(DataIn.GetUShort());
            m_CountDownTime = DataIn.GetUShort();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PrepareRoom();
        }
    }
}
