namespace LoveDance.Client.Network.Mall
{
    /// <summary>
    /// A goods of the limited edition sale: the item, its original and sale price (PayType), how
    /// many are left, whether the player bought one, and its index in the sale.
    /// </summary>
    public class LimitedEditionItem
    {
        public ushort m_Index = 0;
        public RewardItemElem m_Item = new RewardItemElem();
        public byte m_OrgPayType = 0;
        public uint m_OrgPrice = 0;
        public byte m_SalePayType = 0;
        public uint m_SalePrice = 0;
        public uint m_Remainder = 0;
        public bool m_AlreadyBuy = false;
    }
}
