namespace LoveDance.Client.Network
{
    /// <summary>
    /// Asks what upgrading the pet costs; answered by GameMsg_S2C_RequestUpgradeConditionRes.
    /// </summary>
    public class GameMsg_C2S_RequestUpgradeCondition : GameMsgBase
    {
        public uint m_nUpgradePetID = 0;

        public GameMsg_C2S_RequestUpgradeCondition()
            : base((int)GameMsgType.MSG_C2S_RequestUpgradeCondition)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nUpgradePetID);

            return true;
        }
    }
}
