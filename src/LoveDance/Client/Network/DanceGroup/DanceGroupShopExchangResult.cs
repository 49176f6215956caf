namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// Why a group shop exchange failed (0 is success).
    /// </summary>
    public enum DanceGroupShopExchangResult : byte
    {
        DanceGroup_ShopExchange_Faile_NotEnoughContribution = 1,
        DanceGroup_ShopExchange_Faile_LimitExchangeCount = 2,
    }
}
