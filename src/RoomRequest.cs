/// <summary>
/// Keeps one room-entry request in static fields shared by all callers; EnterRoom starts a request,
/// EnterPwd adds its password, and Clear resets everything.
/// </summary>
public class RoomRequest
{
    public static uint m_RoomID;
    public static bool m_HasPwd;
    public static string m_RoomPwd = string.Empty;

    public static void EnterRoom(uint roomID, bool hasPwd)
    {
        m_RoomID = roomID;
        m_HasPwd = hasPwd;

        // Drops any earlier password, so EnterPwd must come after this call.
        m_RoomPwd = string.Empty;
    }

    public static void EnterPwd(string roomPwd)
    {
        m_RoomPwd = roomPwd;
    }

    public static void Clear()
    {
        m_RoomID = 0;
        m_HasPwd = false;
        m_RoomPwd = string.Empty;
    }
}
