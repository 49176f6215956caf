using LoveDance.Client.Logic.Role;

/// <summary>
/// The items of the role of this session: the bag, the storage and what it wears.
/// </summary>
public class MainPlayerItem : PlayerItem
{
}
