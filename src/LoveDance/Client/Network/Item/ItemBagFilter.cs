namespace LoveDance.Client.Network.Item
{
    /// <summary>
    /// The tabs of the item bag; Max is no tab (nothing shown yet).
    /// </summary>
    public enum ItemBagFilter
    {
        ALL = 0,
        HAIR,
        JACKET,
        PANT,
        SHOES,
        HANDWING,
        OTHER,
        BADGE,
        WEDDINGRING,
        VEHICLE,
        PROPS,
        Max,
    }
}
