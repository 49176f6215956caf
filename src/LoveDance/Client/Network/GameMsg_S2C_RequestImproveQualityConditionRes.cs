namespace LoveDance.Client.Network
{
    /// <summary>
    /// What improving the quality of m_nImprovePetID costs: a count of one item and an amount of
    /// one kind of money.
    /// </summary>
    public class GameMsg_S2C_RequestImproveQualityConditionRes : GameMsgBase
    {
        public uint m_nImprovePetID = 0;
        public uint m_nImproveItemID = 0;
        public ushort m_nImproveItemCount = 0;
        public byte m_nImproveMoneyType = 0;
        public uint m_nImproveMoneyCount = 0;

        public GameMsg_S2C_RequestImproveQualityConditionRes()
            : base((int)GameMsgType.MSG_S2C_RequestImproveQualityConditionRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nImprovePetID = DataIn.GetUInt();
            m_nImproveItemID = DataIn.GetUInt();
            m_nImproveItemCount = DataIn.GetUShort();
            m_nImproveMoneyType = DataIn.GetByte();
            m_nImproveMoneyCount = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestImproveQualityConditionRes();
        }
    }
}
