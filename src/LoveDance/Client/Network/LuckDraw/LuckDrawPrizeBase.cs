using LoveDance.Client.Common;
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.LuckDraw
{
    /// <summary>
    /// A prize of the wheel: an item (LuckDrawItemPrize) or money (LuckDrawMoneyPrize), with its
    /// rarity. On the wire: the prize type byte, the rarity byte, then the kind's own fields.
    /// </summary>
    public class LuckDrawPrizeBase
    {
        public ELuckDrawPrizeType m_nType = ELuckDrawPrizeType.Item;
        public ELuckDrawItemType m_DrawItemType = ELuckDrawItemType.White;

        public LuckDrawPrizeBase(ELuckDrawPrizeType prizeType)
        {
            m_nType = prizeType;
        }

        public virtual void doDecode(NetReadBuffer DataIn)
        {
            m_DrawItemType = (ELuckDrawItemType)DataIn.GetByte();
        }

        /// <summary>
        /// Reads a prize of whichever kind its type byte names; null for an unknown type, whose
        /// fields can't be told apart.
        /// </summary>
        public static LuckDrawPrizeBase CreatePrize(NetReadBuffer DataIn)
        {
            LuckDrawPrizeBase prize = null;
            ELuckDrawPrizeType prizeType = (ELuckDrawPrizeType)DataIn.GetByte();
            if (prizeType == ELuckDrawPrizeType.Item)
            {
                prize = new LuckDrawItemPrize();
            }
            else if (prizeType == ELuckDrawPrizeType.Money)
            {
                prize = new LuckDrawMoneyPrize();
            }

            if (prize != null)
            {
                prize.doDecode(DataIn);
            }
            return prize;
        }
    }
}
