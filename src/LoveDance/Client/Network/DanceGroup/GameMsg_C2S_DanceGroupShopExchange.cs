namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// m_nIndex is the shop entry to exchange for.
    /// </summary>
    public class GameMsg_C2S_DanceGroupShopExchange : GameMsgBase
    {
        public uint m_nIndex = 0;

        public GameMsg_C2S_DanceGroupShopExchange()
            : base((int)GameMsgType.MSG_C2S_DanceGroupShopExchange)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nIndex);

            return true;
        }
    }
}
