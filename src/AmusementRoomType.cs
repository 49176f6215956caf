/// <summary>
/// The kind of an amusement room as the room messages carry it; the same numbers as RoomType.
/// </summary>
public enum AmusementRoomType : byte
{
    Other = 0,
    Constellation = 1,
    ConstellationType = 1,
}
