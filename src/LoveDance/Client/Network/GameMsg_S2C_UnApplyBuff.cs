namespace LoveDance.Client.Network
{
    /// <summary>
    /// An empty m_strError: the gene's buff m_GeneId was removed; else the tips key of the failure.
    /// </summary>
    public class GameMsg_S2C_UnApplyBuff : GameMsgBase
    {
        public string m_strError = string.Empty;
        public ushort m_GeneId = 0;

        public GameMsg_S2C_UnApplyBuff()
            : base((int)GameMsgType.MSG_S2C_UnApplyBuff)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            m_GeneId = DataIn.GetUShort();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UnApplyBuff();
        }
    }
}
