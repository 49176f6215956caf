/*
 * Decodes one saved outfit: a byte id, a name, a ushort VIP requirement, and then a ushort count
 * of clothes. Each piece of clothing is read as a type byte followed by a uint item id into a new
 * ClothGroupItemInfo.
 */
using System.Collections.Generic;
using LoveDance.Client.Logic.ClothGroup;
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Item
{
    /// <summary>
    /// A saved outfit: its id, name, the VIP level it needs (0: none) and its clothes.
    /// </summary>
    public class ClothGroupInfo
    {
        public byte m_nGroupID = 0;
        public string m_strGroupName = string.Empty;
        public ushort m_nVipLevReq = 0;
        public List<ClothGroupItemInfo> m_listClothInfo = new List<ClothGroupItemInfo>();

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nGroupID = DataIn.GetByte();
            m_strGroupName = DataIn.GetPerfixString();
            m_nVipLevReq = DataIn.GetUShort();
            // The list is cleared before it is refilled, so decoding into an existing instance
            // replaces the clothes instead of appending to them.
            m_listClothInfo.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                ClothGroupItemInfo cloth = new ClothGroupItemInfo();
                cloth.m_nType = DataIn.GetByte();
                cloth.m_nItemID = DataIn.GetUInt();
                m_listClothInfo.Add(cloth);
            }
        }
    }
}
