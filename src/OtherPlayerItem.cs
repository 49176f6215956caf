using LoveDance.Client.Logic.Role;

/// <summary>
/// What another role wears, as sent with its brief data.
/// </summary>
public class OtherPlayerItem : PlayerItem
{
}
