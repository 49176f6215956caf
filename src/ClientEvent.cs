/// <summary>
/// Names of Messenger events raised inside the client.
/// </summary>
public static class ClientEvent
{
    public const string FIRST_OPEN_VIP = "FIRST_OPEN_VIP";
    public const string WORLD_ZONE_CHANGE_BEFORE_ANIMATION = "WORLD_ZONE_CHANGE_BEFORE_ANIMATION";
}
