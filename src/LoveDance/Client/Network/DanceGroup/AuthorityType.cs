namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// A right a management button needs; Auth_Unknown needs none.
    /// </summary>
    public enum AuthorityType
    {
        Auth_Unknown = 0,
        Auth_Upgrade,
    }
}
