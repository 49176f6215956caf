/// <summary>
/// Values the game shares across screens.
/// </summary>
public static class GTGlobal
{
    /// <summary>
    /// How the lantern zone window is entered (LanternZoneWndParam.m_EnterZoneType): back through
    /// the door after a stage won, by the picture of a stage (after one lost: it is asked again),
    /// or walking into a stage from its opening story.
    /// </summary>
    public enum EnterZoneType
    {
        E_ENTER_ZONE_NONE = 0,
        E_ENTER_ZONE_ENTER_DOOR = 1,
        E_ENTER_ZONE_CLICKIMG = 2,
        E_ENTER_ZONE_ACTIVITY = 3,
    }
}
