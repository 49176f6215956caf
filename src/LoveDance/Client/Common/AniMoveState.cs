namespace LoveDance.Client.Common
{
    /// <summary>
    /// Sent to the server as a byte (vehicle passenger animation sync).
    /// </summary>
    public enum AniMoveState : byte
    {
        Stand = 0,
        Move = 1,
    }
}
