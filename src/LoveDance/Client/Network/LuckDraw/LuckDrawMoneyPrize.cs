/*
 * Decodes a money prize: the base prize fields first, then a currency byte and a uint amount.
 */
using LoveDance.Client.Common;
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.LuckDraw
{
    public class LuckDrawMoneyPrize : LuckDrawPrizeBase
    {
        public Money_Type m_nCurrencyType = Money_Type.GoldCoin;
        public uint m_nAmount = 0;

        public LuckDrawMoneyPrize()
            : base(ELuckDrawPrizeType.Money)
        {
        }

        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);
            // The byte is cast to Money_Type without a check, so a code outside the defined values
            // is kept as it is.
            m_nCurrencyType = (Money_Type)DataIn.GetByte();
            m_nAmount = DataIn.GetUInt();
        }
    }
}
