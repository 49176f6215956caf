using System.Collections.Generic;

namespace LoveDance.Client.Network.Activity
{
    /// <summary>
    /// One level: the amount to spend, the medals it gives and whether they were taken.
    /// </summary>
    public class CumulativeSpendForMedalRewardData
    {
        public byte m_nLevel = 0;
        public int m_nRequiredNum = 0;
        public List<int> m_listReward = new List<int>();
        public bool m_bHasReceived = false;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nLevel = DataIn.GetByte();
            m_nRequiredNum = DataIn.GetInt();
            m_listReward.Clear();
            ushort length = DataIn.GetUShort();
            for (int n = 0; n < length; n++)
            {
                m_listReward.Add(DataIn.GetInt());
            }
            m_bHasReceived = DataIn.GetBool();
        }
    }
}
