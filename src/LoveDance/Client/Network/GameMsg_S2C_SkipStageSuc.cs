namespace LoveDance.Client.Network
{
    /// <summary>
    /// A lantern stage was skipped: all the player's stars, the stars of that stage, and the stage and
    /// zone it opened.
    /// </summary>
    public class GameMsg_S2C_SkipStageSuc : GameMsgBase
    {
        public int m_AllStar = 0;
        public byte m_CurStar = 0;
        public byte m_NewActivedStage = 0;
        public byte m_NewActivedZone = 0;

        public GameMsg_S2C_SkipStageSuc()
            : base((int)GameMsgType.MSG_S2C_SelfDefStrSkipSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_AllStar = DataIn.GetInt();
            m_CurStar = DataIn.GetByte();
            m_NewActivedStage = DataIn.GetByte();
            m_NewActivedZone = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SkipStageSuc();
        }
    }
}
