using System.Collections.Generic;
using LoveDance.Client.Common;

namespace LoveDance.Client.Network
{
    /// <summary>
    /// One table of a reward: items, diamonds, bound diamonds and numerical values (experience and
    /// the like). m_nRewardType 0 is the common table, 1 the VIP (or lucky) one.
    /// </summary>
    public class RewardItemAndMoney
    {
        public byte m_nRewardType = 0;
        public List<RewardItemElem> m_ListRewardItems = new List<RewardItemElem>();
        public int m_nMoney = 0;
        public int m_nBindMoney = 0;
        public Dictionary<ItemNumerical_Type, int> m_DicNumericalReward = new Dictionary<ItemNumerical_Type, int>();

        public RewardItemAndMoney()
        {
        }

        /// <summary>
        /// A value of a type already present is added to it.
        /// </summary>
        public void AddNumericalReward(ItemNumerical_Type type, int value)
        {
            int old;
            if (m_DicNumericalReward.TryGetValue(type, out old))
            {
                m_DicNumericalReward[type] = old + value;
            }
            else
            {
                m_DicNumericalReward.Add(type, value);
            }
        }

        public bool IsEmpty()
        {
            return m_ListRewardItems.Count == 0 && m_nMoney <= 0 && m_nBindMoney <= 0 && m_DicNumericalReward.Count == 0;
        }

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRewardType = DataIn.GetByte();

            m_ListRewardItems.Clear();
            ushort itemCount = DataIn.GetUShort();
            for (int i = 0; i < itemCount; i++)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_ListRewardItems.Add(item);
            }

            m_nMoney = DataIn.GetInt();
            m_nBindMoney = DataIn.GetInt();

            m_DicNumericalReward.Clear();
            ushort numericalCount = DataIn.GetUShort();
            for (int i = 0; i < numericalCount; i++)
            {
                ItemNumerical_Type type = (ItemNumerical_Type)DataIn.GetByte();
                AddNumericalReward(type, DataIn.GetInt());
            }
        }
    }
}
