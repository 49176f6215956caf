/// <summary>
/// Where the invite window invites friends to.
/// </summary>
public enum InviteeType
{
    Room = 0,
    Studio,
}
