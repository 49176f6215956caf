/*
 * Extends the festival activity decode: the base festival fields come first, then the wish count,
 * the wish cards, the reward items, the money and the mysterious gift flag.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Activity
{
    /// <summary>
    /// The festival wish: wishes left, the wish cards one wish uses, and what a wish gives.
    /// </summary>
    public class FestivalWishInfo : FestivalActivityInfo
    {
        public int m_WishCount = 0;
        public int m_WishCard = 0;
        public List<RewardItemElem> m_WishItemList = new List<RewardItemElem>();
        public int m_WishMoney = 0;
        public bool m_MysteriousGift = false;

        public override void doDecode(NetReadBuffer DataIn)
        {
            // The base fields sit first on the wire, so this call must run before any wish field
            // is read.
            base.doDecode(DataIn);
            m_WishCount = DataIn.GetInt();
            m_WishCard = DataIn.GetInt();
            m_WishItemList.Clear();
            // The ushort count is followed by that many reward items, then the money int and the
            // gift bool.
            ushort length = DataIn.GetUShort();
            for (int n = 0; n < length; n++)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_WishItemList.Add(item);
            }
            m_WishMoney = DataIn.GetInt();
            m_MysteriousGift = DataIn.GetBool();
        }
    }
}
