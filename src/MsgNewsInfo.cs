/*
 * Holds one info-center news entry, copied field by field from an InfoCenterTranFull message by
 * CopyFromInfoCenterTranFull.
 */
using System;
using LoveDance.Client.Network.MsgBox;

public class MsgNewsInfo
{
    public UInt32 m_nID = 0;
    public string m_StrIcon = string.Empty;
    public string m_strTitle = string.Empty;
    public string m_strData = string.Empty;
    public string m_strLink = string.Empty;
    public bool m_hasLink = false;
    public byte m_nType = 0;
    public byte m_nGroupID = 0;
    public UInt32 m_nTimeTicks = 0;

    public static MsgNewsInfo CopyFromInfoCenterTranFull(InfoCenterTranFull ict)
    {
        MsgNewsInfo msg = new MsgNewsInfo();
        msg.m_nID = ict.m_id;
        msg.m_StrIcon = ict.m_icon;
        msg.m_strTitle = ict.m_strTitle;
        msg.m_strData = ict.m_strContext;
        msg.m_strLink = ict.m_strHref;
        // A link counts as present only when the href is neither null nor empty.
        msg.m_hasLink = !string.IsNullOrEmpty(msg.m_strLink);
        msg.m_nType = ict.m_type;
        msg.m_nGroupID = ict.m_group;
        msg.m_nTimeTicks = ict.m_updateTime;
        return msg;
    }
}
