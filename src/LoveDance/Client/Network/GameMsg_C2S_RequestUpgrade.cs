namespace LoveDance.Client.Network
{
    /// <summary>
    /// m_nMagicUsedCount is how many of the rate-raising items the role adds to the upgrade.
    /// </summary>
    public class GameMsg_C2S_RequestUpgrade : GameMsgBase
    {
        public uint m_nUpgradePetID = 0;
        public int m_nMagicUsedCount = 0;

        public GameMsg_C2S_RequestUpgrade()
            : base((int)GameMsgType.MSG_C2S_RequestUpgrade)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nUpgradePetID);
            DataOut.PutInt(m_nMagicUsedCount);

            return true;
        }
    }
}
