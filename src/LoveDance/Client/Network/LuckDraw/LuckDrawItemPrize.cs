/*
 * Decodes an item prize: the base class reads the shared prize fields first, then m_ItemElem reads
 * the item.
 */
using LoveDance.Client.Common;
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.LuckDraw
{
    public class LuckDrawItemPrize : LuckDrawPrizeBase
    {
        public RewardItemElem m_ItemElem = new RewardItemElem();

        public LuckDrawItemPrize()
            : base(ELuckDrawPrizeType.Item)
        {
        }

        public override void doDecode(NetReadBuffer DataIn)
        {
            // The base fields come first in the message, so this call must run before the item is
            // read.
            base.doDecode(DataIn);
            m_ItemElem.doDecode(DataIn);
        }
    }
}
