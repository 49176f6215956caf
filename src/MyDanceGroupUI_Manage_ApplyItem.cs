/*
 * Holds one application and answers it. Accept and refuse both send the same reply message,
 * carrying the applicant's role id and an allow flag.
 */
using LoveDance.Client.Network;
using LoveDance.Client.Network.DanceGroup;
using UnityEngine;

/// <summary>
/// One pending application: the applicant, with accept and refuse.
/// </summary>
public class MyDanceGroupUI_Manage_ApplyItem : MonoBehaviour
{
	[SerializeField]
	private UILabel m_LabelRoleID;

	public ApplyMemberInfo m_ApplyInfo;

	public void InitApplyItem(ApplyMemberInfo info)
	{
		m_ApplyInfo = info;
		// The label shows the numeric role id.
		m_LabelRoleID.text = info.m_nRoleID.ToString();
	}

	void OnClickAcceptBtn()
	{
		Reply(true);
	}

	void OnClickRefuseBtn()
	{
		Reply(false);
	}

	private void Reply(bool allow)
	{
		GameMsg_C2S_ReplyRequestEnterDanceGroup msg = new GameMsg_C2S_ReplyRequestEnterDanceGroup();
		msg.m_nRoleID = m_ApplyInfo.m_nRoleID;
		// Nothing local changes here; the item stays until the list is rebuilt.
		msg.m_bAllow = allow;
		NetworkMgr.SendMsg(msg);
	}
}
