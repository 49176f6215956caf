/*
 * Decodes the spend-for-medal activity: the common header through the base class, then, only when
 * the type is MedalUseMoney, the open and close times, the texts, the amount spent and the medal
 * reward steps.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Activity
{
    /// <summary>
    /// Spend-for-medal: medal rewards by the amount spent in the activity's time.
    /// </summary>
    public class CumulativeSpendForMedalActivityInfo : CActivityCommonInfo
    {
        public uint m_nOpenTime = 0;
        public uint m_nCloseTime = 0;
        public string m_strTitle = string.Empty;
        public string m_strContent = string.Empty;
        public int m_nCumulativeAmount = 0;
        public List<CumulativeSpendForMedalRewardData> m_listReward = new List<CumulativeSpendForMedalRewardData>();

        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);
            // For any other activity type, the body is not read, so the buffer position stays
            // right after the header and the old values stay.
            if (this.CheckSelfActivityType())
            {
                m_nOpenTime = DataIn.GetUInt();
                m_nCloseTime = DataIn.GetUInt();
                m_strTitle = DataIn.GetPerfixString();
                m_strContent = DataIn.GetPerfixString();
                // A signed int read after the two strings and before the list count. The wire
                // order must match exactly.
                m_nCumulativeAmount = DataIn.GetInt();

                m_listReward.Clear();
                // The list was cleared above, so this count alone decides how many entries follow:
                // from 0 to 65535, each decoding its own fields.
                ushort length = DataIn.GetUShort();
                for (int n = 0; n < length; n++)
                {
                    CumulativeSpendForMedalRewardData item = new CumulativeSpendForMedalRewardData();
                    item.doDecode(DataIn);
                    m_listReward.Add(item);
                }
            }
        }

        public override bool CheckSelfActivityType()
        {
            return (m_ActivityType == LoveDance.Client.Logic.Activity.ActivityType.MedalUseMoney);
        }
    }
}
