namespace LoveDance.Client.Network.DanceGroupCeremony
{
    /// <summary>
    /// The money a ceremony or a praise is paid with.
    /// </summary>
    public enum EItemExchangeType : byte
    {
        ItemExchangeType_Coin = 1,
    }
}
