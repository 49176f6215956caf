using System.Collections.Generic;

namespace LoveDance.Client.Network.Activity
{
    /// <summary>
    /// Time-slot online rewards: each period (its text, items and money) rewards the time online in
    /// it; the reward itself arrives as GameMsg_S2C_InTimeOnlineReward.
    /// </summary>
    public class HourlyOnlineActivityInfo : CActivityCommonInfo
    {
        public string m_Title = string.Empty;
        public string m_Content = string.Empty;
        public List<PlainTextInfo> m_ListPeriod = new List<PlainTextInfo>();

        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);
            if (this.CheckSelfActivityType())
            {
                m_Title = DataIn.GetPerfixString();
                m_Content = DataIn.GetPerfixString();
                m_ListPeriod.Clear();
                ushort length = DataIn.GetUShort();
                for (int n = 0; n < length; n++)
                {
                    PlainTextInfo item = new PlainTextInfo();
                    item.doDecode(DataIn);
                    m_ListPeriod.Add(item);
                }
            }
        }

        public override bool CheckSelfActivityType()
        {
            return (m_ActivityType == LoveDance.Client.Logic.Activity.ActivityType.HourlyOnline);
        }
    }
}
