using System.Collections.Generic;
using LoveDance.Client.Network;

namespace LoveDance.Client.Logic.MagicArray
{
    /// <summary>
    /// A magic array: what one and ten calls cost (m_nMoneyType 1 jewels, 2 gold, 3 bound jewels,
    /// or the items of m_ListCallItemInfo), whether money was ever used on it, and the seconds to
    /// its next free call (0: free now), which MagicArrayData counts down.
    /// </summary>
    public class MagicArrayInfo
    {
        public ushort m_nIndex = 0;
        public byte m_nMoneyType = 0;
        public int m_nMoneyCount = 0;
        public int m_nMoneyCountTen = 0;
        public bool m_bHasMoneyCall = false;
        public float m_nFreeChanceCD = 0;
        public List<MagicArrayCallItemInfo> m_ListCallItemInfo = new List<MagicArrayCallItemInfo>();

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nIndex = DataIn.GetUShort();
            m_nMoneyType = DataIn.GetByte();
            m_nMoneyCount = DataIn.GetInt();
            m_nMoneyCountTen = DataIn.GetInt();
            m_bHasMoneyCall = DataIn.GetBool();
            m_nFreeChanceCD = DataIn.GetUInt();
            m_ListCallItemInfo.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                MagicArrayCallItemInfo item = new MagicArrayCallItemInfo();
                item.doDecode(DataIn);
                m_ListCallItemInfo.Add(item);
            }
        }
    }
}
