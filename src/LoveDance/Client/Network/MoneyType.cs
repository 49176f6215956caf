namespace LoveDance.Client.Network
{
    /// <summary>
    /// The money of a pet price as the server sends it (the values of Money_Type). The pet screens
    /// name the same moneys two ways: PT or MT_Mibi, MindCoin or MT_MibiBind, GoldCoin or
    /// MT_GlodCoin.
    /// </summary>
    public enum MoneyType : byte
    {
        None = 0,
        MT_Mibi = 1,
        PT = MT_Mibi,
        MT_GlodCoin = 2,
        GoldCoin = MT_GlodCoin,
        MT_MibiBind = 3,
        MindCoin = MT_MibiBind,
    }
}
