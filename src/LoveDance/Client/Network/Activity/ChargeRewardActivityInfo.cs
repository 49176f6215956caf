/*
 * Decodes the cumulative recharge activity: the common header through the base class, then, only
 * for the Charge type, the times, the texts, the running total and the reward steps.
 */
using System.Collections.Generic;
using LoveDance.Client.Network.Charge;

namespace LoveDance.Client.Network.Activity
{
    /// <summary>
    /// Cumulative recharge: the steps and how much the player has recharged so far.
    /// </summary>
    public class ChargeRewardActivityInfo : CActivityCommonInfo
    {
        public uint m_nStartTime = 0;
        public uint m_nEndTime = 0;
        public string m_strTitle = string.Empty;
        public string m_strContent = string.Empty;
        public int m_nChargeGrandTotal = 0;
        public List<ChargeRewardInfo> m_ListRewardInfo = new List<ChargeRewardInfo>();

        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);
            // For any other activity type, only the header is consumed and every field here keeps
            // its earlier value.
            if (this.CheckSelfActivityType())
            {
                m_nStartTime = DataIn.GetUInt();
                m_nEndTime = DataIn.GetUInt();
                m_strTitle = DataIn.GetPerfixString();
                m_strContent = DataIn.GetPerfixString();
                // A signed int that sits between the content string and the list count. It must be
                // read at exactly this point for the list to decode correctly.
                m_nChargeGrandTotal = DataIn.GetInt();

                m_ListRewardInfo.Clear();
                // The ushort count is followed by that many ChargeRewardInfo entries, each of
                // which decodes itself. A count of zero leaves the list empty.
                ushort length = DataIn.GetUShort();
                for (int n = 0; n < length; n++)
                {
                    ChargeRewardInfo item = new ChargeRewardInfo();
                    item.doDecode(DataIn);
                    m_ListRewardInfo.Add(item);
                }
            }
        }

        public override bool CheckSelfActivityType()
        {
            return (m_ActivityType == LoveDance.Client.Logic.Activity.ActivityType.Charge);
        }
    }
}
