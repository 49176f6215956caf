namespace LoveDance.Client.Network.Mall
{
    /// <summary>
    /// Buys the goods at m_Index of the group buying or the limited edition sale (m_Type, a
    /// MallSpecialSearchType), which is the item m_ItemID.
    /// </summary>
    public class GameMsg_C2S_MallSpecialBuyItem : GameMsgBase
    {
        public byte m_Type = 0;
        public ushort m_Index = 0;
        public uint m_ItemID = 0;

        public GameMsg_C2S_MallSpecialBuyItem()
            : base((int)GameMsgType.MSG_C2S_MallSpecialBuyItem)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_Type);
            DataOut.PutUShort(m_Index);
            DataOut.PutUInt(m_ItemID);

            return true;
        }
    }
}
