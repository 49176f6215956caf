using System.Collections.Generic;

/// <summary>
/// One announcement of the announcement board.
/// </summary>
public class CAnnounceInfo
{
    /// <summary>
    /// The announcement's own number; the board selects an entry by it.
    /// </summary>
    public byte m_nIndex = 0;
    public string m_strAnnounceTitle = string.Empty;
    public string m_strAnnounceContent = string.Empty;
    /// <summary>
    /// A HyperlinkType value: 1 opens the mall, 2 the recharge.
    /// </summary>
    public byte m_nHyperlinkType = 0;
    public bool m_bIsHot = false;
    /// <summary>
    /// Names of the pictures shown with it.
    /// </summary>
    public List<string> m_listIcon = new List<string>();
}
