namespace LoveDance.Client.Logic
{
    /// <summary>
    /// Whether the extra experience event is on (MSG_S2C_SendExtraExpInfo); the world and the
    /// personal board then light the experience icon.
    /// </summary>
    public static class ExtraExpData
    {
        public static bool m_ExtraExpOpen = false;

        public static void ClearExtraExpCache()
        {
            m_ExtraExpOpen = false;
        }
    }
}
