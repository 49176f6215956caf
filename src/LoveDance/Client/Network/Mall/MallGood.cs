using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.StaticData;

namespace LoveDance.Client.Network.Mall
{
    /// <summary>
    /// A goods of the mall: the item (m_nType) and up to four price options (m_nPrice..m_nPrice3, each
    /// for the count or days in m_anNum), paid as m_nPayType says; m_nDiscount is the percentage
    /// paid of a rebated goods (0 or 100: no rebate); a coupon goods (Pay_All_Mixed) may pay
    /// m_nUseChangePercent percent with gold coins. m_nIndexInMap is the option the player picked.
    /// </summary>
    public class MallGood
    {
        public enum PayType
        {
            Pay_None = 0,
            Pay_RMB = 1,
            Pay_All_Mixed = 2,
            Pay_Dance_Coin = 3,
            Pay_MBind = 4,
        }

        public uint m_nType = 0;
        /// <summary>
        /// The mall category (a GoodsType) the goods is shown under.
        /// </summary>
        public byte m_nGoodsType = 0;
        public byte m_nPayType = 0;
        public uint m_nPrice = 0;
        public uint m_nPrice1 = 0;
        public uint m_nPrice2 = 0;
        public uint m_nPrice3 = 0;
        public ushort[] m_anNum = new ushort[4];
        public uint m_nDiscount = 0;
        public uint m_nUseChangePercent = 0;
        public byte m_nHotType = 0;
        public bool m_bIsNew = false;
        public bool m_bRecommend = false;
        public bool m_bPrecious = false;

        public byte m_nIndexInMap = 0;
        public bool m_bUseCoupon = false;
        public CItemInfo m_ItemInfo = null;

        public bool IsPrecious
        {
            get { return m_bPrecious; }
        }

        public bool IsValid()
        {
            return m_ItemInfo != null && (m_nPrice > 0 || m_nPrice1 > 0 || m_nPrice2 > 0 || m_nPrice3 > 0);
        }

        public uint GetPrice(int index)
        {
            switch (index)
            {
                case 1: return m_nPrice1;
                case 2: return m_nPrice2;
                case 3: return m_nPrice3;
                default: return m_nPrice;
            }
        }

        /// <summary>
        /// The price of the option picked, before any rebate.
        /// </summary>
        public uint ShowPrice
        {
            get { return GetPrice(m_nIndexInMap); }
        }

        /// <summary>
        /// True while other (the goods as a cart holds it) is still sold as this goods is: same
        /// pay type, prices and discounts; the cart lists the others as changed.
        /// </summary>
        public bool IsGoodsUnchanged(MallGood other)
        {
            return other != null && other.m_nPayType == m_nPayType && other.m_nPrice == m_nPrice
                && other.m_nPrice1 == m_nPrice1 && other.m_nPrice2 == m_nPrice2 && other.m_nPrice3 == m_nPrice3
                && other.m_nDiscount == m_nDiscount && other.m_nUseChangePercent == m_nUseChangePercent;
        }

        public MallGood Clone()
        {
            MallGood good = (MallGood)MemberwiseClone();
            good.m_anNum = (ushort[])m_anNum.Clone();
            return good;
        }

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nType = DataIn.GetUInt();
            m_nGoodsType = DataIn.GetByte();
            m_nPayType = DataIn.GetByte();
            m_nPrice = DataIn.GetUInt();
            m_nPrice1 = DataIn.GetUInt();
            m_nPrice2 = DataIn.GetUInt();
            m_nPrice3 = DataIn.GetUInt();
            for (int i = 0; i < m_anNum.Length; i++)
            {
                m_anNum[i] = DataIn.GetUShort();
            }
            m_nDiscount = DataIn.GetUInt();
            m_nUseChangePercent = DataIn.GetUInt();
            m_nHotType = DataIn.GetByte();
            m_bIsNew = DataIn.GetBool();
            m_bRecommend = DataIn.GetBool();
            m_bPrecious = DataIn.GetBool();
            m_ItemInfo = ItemDataMgr.GetByID(m_nType);
        }

        /// <summary>
        /// A count then that many goods, into a map by goods id.
        /// </summary>
        public static XQHashtable DecodeMap(NetReadBuffer DataIn)
        {
            XQHashtable map = new XQHashtable();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                MallGood good = new MallGood();
                good.doDecode(DataIn);
                map[good.m_nType] = good;
            }
            return map;
        }
    }
}
