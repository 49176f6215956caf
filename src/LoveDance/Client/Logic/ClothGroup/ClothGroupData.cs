using System.Collections.Generic;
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

        public static void ClearClothGroupCache()
        {
            m_listClothGroup.Clear();
            m_nCurrentGroupID = 0;
        }
    }
}
