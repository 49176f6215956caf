/// <summary>
/// Who a player shares an amusement device with.
/// </summary>
public enum AmusePartnerType
{
    None = 0,
    Lover,
}
