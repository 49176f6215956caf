namespace LoveDance.Client.Logic.SwitchLine
{
    /// <summary>
    /// The line the player is on, set when the world opens.
    /// </summary>
    public static class SwitchLineData
    {
        public static int m_nCurLineID = 0;
        public static string m_strCurLineName = string.Empty;
        /// <summary>
        /// Whether the line holds auditions.
        /// </summary>
        public static bool m_bEnableAudition = false;

        public static void SetCurrentLine(int lineID, string lineName, bool enableAudition)
        {
            m_nCurLineID = lineID;
            m_strCurLineName = lineName;
            m_bEnableAudition = enableAudition;
        }
    }
}
