/*
 * Decodes the buy-items-for-a-medal activity. It first reads the common activity header through
 * the base class, and then reads its own fields only if the header names this activity type.
 */
using System.Collections.Generic;
using LoveDance.Client.Network.Item;

namespace LoveDance.Client.Network.Activity
{
    /// <summary>
    /// Buy-items-for-a-medal: its time, title, text and steps, by index.
    /// </summary>
    public class BuyItemGotMedalActivityInfo : CActivityCommonInfo
    {
        public uint m_nOpenTime = 0;
        public uint m_nCloseTime = 0;
        public string m_strTitle = string.Empty;
        public string m_strContent = string.Empty;
        public List<BuyItemGotMedalRewardData> m_listReward = new List<BuyItemGotMedalRewardData>();

        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);
            // The body is read only when the header's type is MedalBuyPackage. Otherwise the
            // buffer stops after the header and these fields keep their earlier values.
            if (this.CheckSelfActivityType())
            {
                m_nOpenTime = DataIn.GetUInt();
                m_nCloseTime = DataIn.GetUInt();
                m_strTitle = DataIn.GetPerfixString();
                m_strContent = DataIn.GetPerfixString();
                // The list is cleared first, so decoding again replaces the entries. The ushort
                // count allows between 0 and 65535 entries.
                m_listReward.Clear();
                ushort length = DataIn.GetUShort();
                for (int n = 0; n < length; n++)
                {
                    BuyItemGotMedalRewardData item = new BuyItemGotMedalRewardData();
                    item.doDecode(DataIn);
                    m_listReward.Add(item);
                }
            }
        }

        public override bool CheckSelfActivityType()
        {
            return (m_ActivityType == LoveDance.Client.Logic.Activity.ActivityType.MedalBuyPackage);
        }
    }
}
