/*
 * Fills the input with the current announcement and, on save, hands the edited text to the group
 * control.
 */
using UnityEngine;

/// <summary>
/// Edits the group's announcement.
/// </summary>
public class MyDanceGroupUI_Manage_Briefing : MonoBehaviour
{
	[SerializeField]
	private MyDanceGroupUI_Control m_Control;

	[SerializeField]
	private UIInput m_InputBriefing;

	public void InitBriefing()
	{
		m_InputBriefing.text = MyDanceGroupData.m_MyGroupInfo.m_strAnnouncement;
	}

	void OnClickSaveBtn()
	{
		// The stored announcement is not changed here; the request only goes through m_Control.
		m_Control.RequestChangeBriefing(m_InputBriefing.text);
	}
}
