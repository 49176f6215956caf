namespace LoveDance.Client.Network.Mall
{
    /// <summary>
    /// Results of a mall purchase (GameMsg_S2C_MallMallBuyResult.nResult).
    /// </summary>
    public enum MallReturnType
    {
        MALL_OK = 0,
        MALL_BILL_CASH_NOTENOUGH = 4,
    }

    /// <summary>
    /// The price options of a goods (MallGood.m_nPrice .. m_nPrice3), as m_nIndexInMap picks them.
    /// </summary>
    public enum MallPriceType
    {
        eDiamond = 0,
        eHard = 1,
        eHand = 2,
        eQuick = 3,
    }

    /// <summary>
    /// The screen a purchase is made from (GameMsg_C2S_MallBuy.nBuyFromType).
    /// </summary>
    public enum MallBuyType
    {
        MALLBUYTYPE_MAIN = 0,
    }
}
