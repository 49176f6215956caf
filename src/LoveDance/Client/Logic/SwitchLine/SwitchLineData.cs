using System.Collections.Generic;

namespace LoveDance.Client.Logic.SwitchLine
{
    /// <summary>
    /// A line of the server.
    /// </summary>
    public class LineInfo
    {
        public int m_nLineID = 0;
        public string m_strName = string.Empty;
        public int m_nRoleCount = 0;
        public int m_nMaxRoles = 0;
    }

    /// <summary>
    /// The line the player is on, set when the world opens, and the server's lines (the line switch
    /// window asks for them).
    /// </summary>
    public static class SwitchLineData
    {
        public static List<LineInfo> m_Lines = new List<LineInfo>();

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
