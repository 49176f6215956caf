using LoveDance.Client.Network;

namespace LoveDance.Client.Logic.ClothGroup
{
    /// <summary>
    /// A cloth of a cloth group: the slot it is worn in (an ItemCloth_Type) and its item type.
    /// </summary>
    public class ClothGroupItemInfo
    {
        public byte m_nType = 0;
        public uint m_nItemID = 0;

        public void doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nType);
            DataOut.PutUInt(m_nItemID);
        }
    }
}
