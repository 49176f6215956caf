using System.Collections.Generic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Item;

namespace LoveDance.Client.Logic.ClothGroup
{
    /// <summary>
    /// The main role's saved outfits and the one it wears.
    /// </summary>
    public static class ClothGroupData
    {
        public static List<ClothGroupInfo> m_listClothGroup = new List<ClothGroupInfo>();
        public static byte m_nCurrentGroupID = 0;

        /// <summary>
        /// The group worn, then a ushort count of groups, each as ClothGroupInfo.doDecode reads it.
        /// </summary>
        public static void SerializeClothGroup(NetReadBuffer DataIn)
        {
            ClearClothGroupCache();
            if (DataIn == null)
            {
                return;
            }
            m_nCurrentGroupID = DataIn.GetByte();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                ClothGroupInfo info = new ClothGroupInfo();
                info.doDecode(DataIn);
                m_listClothGroup.Add(info);
            }
        }

        /// <summary>
        /// The group is worn now and holds what it was sent with.
        /// </summary>
        public static void SelectClothGroup(ClothGroupInfo group)
        {
            m_nCurrentGroupID = group.m_nGroupID;
            int index = m_listClothGroup.FindIndex(g => g.m_nGroupID == group.m_nGroupID);
            if (index >= 0)
            {
                m_listClothGroup[index] = group;
            }
            else
            {
                m_listClothGroup.Add(group);
            }
        }

        public static void ClearClothGroupCache()
        {
            m_listClothGroup.Clear();
            m_nCurrentGroupID = 0;
        }
    }
}
