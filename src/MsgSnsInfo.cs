/// <summary>
/// Holds one message entry built by a static factory that copies a network InfoCenterTranFull
/// record field by field, keeping its id, icon, text, link, type, group and update time.
/// </summary>
public class MsgSnsInfo
{
	public uint m_nID;

	public string m_StrIcon = string.Empty;

	public string m_strData = string.Empty;

	public string m_strLink = string.Empty;

	public bool m_hasLink;

	public byte m_nType;

	public byte m_nGroupID;

	public uint m_nTimeTicks;

	public static MsgSnsInfo CopyFromInfoCenterTranFull(LoveDance.Client.Network.MsgBox.InfoCenterTranFull ict)
	{
		MsgSnsInfo msgSnsInfo = new MsgSnsInfo();
		msgSnsInfo.m_nID = ict.m_id;
		msgSnsInfo.m_StrIcon = ict.m_icon;
		msgSnsInfo.m_strData = ict.m_strContext;
		msgSnsInfo.m_strLink = ict.m_strHref;
		// The flag follows the copied href: null or "" gives false, and any other text gives true.
		msgSnsInfo.m_hasLink = !string.IsNullOrEmpty(msgSnsInfo.m_strLink);
		msgSnsInfo.m_nType = ict.m_type;
		msgSnsInfo.m_nGroupID = ict.m_group;
		msgSnsInfo.m_nTimeTicks = ict.m_updateTime;
		return msgSnsInfo;
	}
}
