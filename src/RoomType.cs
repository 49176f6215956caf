/// <summary>
/// The kind of an amusement room (AmusementData.m_RoomType).
/// </summary>
public enum RoomType : byte
{
    Other = 0,
    Constellation = 1,
}
