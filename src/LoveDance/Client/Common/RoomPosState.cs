namespace LoveDance.Client.Common
{
    /// <summary>
    /// Open is 0, so an unset position state reads as open.
    /// </summary>
    public enum  RoomPosState
    {
        Open =0,
        Empty = Open,   // an open seat, as the host toggles it against Close
        Close =1
    }
}
