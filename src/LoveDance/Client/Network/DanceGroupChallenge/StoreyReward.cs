using System.Collections.Generic;

namespace LoveDance.Client.Network.DanceGroupChallenge
{
    /// <summary>
    /// A challenge stage the group has cleared whose rewards the role has not taken yet.
    /// </summary>
    public class StoreyReward
    {
        public int m_nStoreyIndex = 0;
        public List<RewardItemElem> m_ListReward = new List<RewardItemElem>();

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nStoreyIndex = DataIn.GetInt();
            m_ListReward.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_ListReward.Add(item);
            }
        }
    }
}
