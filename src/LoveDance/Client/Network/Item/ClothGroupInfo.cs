using System.Collections.Generic;
using LoveDance.Client.Logic.ClothGroup;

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
    }
}
