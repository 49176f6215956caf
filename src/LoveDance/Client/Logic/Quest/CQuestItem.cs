using LoveDance.Client.Network;

namespace LoveDance.Client.Logic.Quest
{
    /// <summary>
    /// An item reward of a quest; m_nSex 0 is for both, 1 for boys, 2 for girls.
    /// </summary>
    public class CQuestItem
    {
        public uint m_nItemID = 0;
        public ushort m_nCount = 0;
        public int m_nValidTime = 0;
        public byte m_nSex = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nItemID = DataIn.GetUInt();
            m_nCount = DataIn.GetUShort();
            m_nValidTime = DataIn.GetInt();
            m_nSex = DataIn.GetByte();
        }
    }
}
