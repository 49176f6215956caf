namespace LoveDance.Client.Network.Mall
{
    /// <summary>
    /// What a goods request asks for: the whole mall, or the goods it lists.
    /// </summary>
    public enum MallGoodType
    {
        MALL_DEFAULT = 0,
        MALL_SOME = 1,
        MALL_MAX,
    }
}
