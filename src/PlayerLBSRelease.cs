/// <summary>
/// Whether the player shares their location (the value of the LBS player setting).
/// </summary>
public enum PlayerLBSRelease : byte
{
    Close = 0,
    Open = 1,
}
