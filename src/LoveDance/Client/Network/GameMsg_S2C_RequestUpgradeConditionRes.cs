namespace LoveDance.Client.Network
{
    /// <summary>
    /// What upgrading the pet costs: a count of one item and an amount of money; m_nUpgradeMagicID
    /// is the item that raises the success rate, of which at most m_nUpgradeMagicCount can be
    /// added, and m_nUpgradeSucRate the rate without it.
    /// </summary>
    public class GameMsg_S2C_RequestUpgradeConditionRes : GameMsgBase
    {
        public uint m_nUpgradeItemID = 0;
        public ushort m_nUpgradeItemCount = 0;
        public uint m_nUpgradeMagicID = 0;
        public ushort m_nUpgradeMagicCount = 0;
        public byte m_nUpgradeMoneyType = 0;
        public uint m_nUpgradeMoneyCount = 0;
        public ushort m_nUpgradeSucRate = 0;

        public GameMsg_S2C_RequestUpgradeConditionRes()
            : base((int)GameMsgType.MSG_S2C_RequestUpgradeConditionRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nUpgradeItemID = DataIn.GetUInt();
            m_nUpgradeItemCount = DataIn.GetUShort();
            m_nUpgradeMagicID = DataIn.GetUInt();
            m_nUpgradeMagicCount = DataIn.GetUShort();
            m_nUpgradeMoneyType = DataIn.GetByte();
            m_nUpgradeMoneyCount = DataIn.GetUInt();
            m_nUpgradeSucRate = DataIn.GetUShort();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestUpgradeConditionRes();
        }
    }
}
