namespace LoveDance.Client.Network.Studio
{
    /// <summary>
    /// Why a studio closed; the tips key of each is "Studio_" and its name.
    /// </summary>
    public enum StudioCloseType : byte
    {
        TimeOut = 0,
        HostClose = 1,
    }
}
