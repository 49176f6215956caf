/// <summary>
/// Who issued the account of a login: PT_CLIENT is the game's own account system.
/// </summary>
public enum PlatformType
{
    PT_CLIENT = 0,
}
