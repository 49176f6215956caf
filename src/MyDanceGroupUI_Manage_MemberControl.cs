/*
 * Draws the member list as one label and marks the chosen index with "> ". Next moves the choice
 * through the list. Raise and lower send a title change through MyDanceGroupUI_Control, and kick
 * opens the kick-out panel for the chosen member.
 */
using LoveDance.Client.Network.DanceGroup;
using UnityEngine;

/// <summary>
/// The members with their positions; a chosen member can be raised, lowered or removed.
/// </summary>
public class MyDanceGroupUI_Manage_MemberControl : MonoBehaviour
{
	[SerializeField]
	private MyDanceGroupUI_Control m_Control;

	[SerializeField]
	private UILabel m_LabelMembers;

	[SerializeField]
	private MyDanceGroupUI_KickOut m_KickOut;

	/// <summary>
	/// An index into MyDanceGroupData.m_DanceGroupMemberList. The list can change under it, so
	/// Choosed clamps it before use.
	/// </summary>
	private int m_nChoosed = 0;

	public void InitMemberControl()
	{
		System.Text.StringBuilder text = new System.Text.StringBuilder();
		for (int i = 0; i < MyDanceGroupData.m_DanceGroupMemberList.Count; i++)
		{
			DanceGroupMember member = MyDanceGroupData.m_DanceGroupMemberList[i];
			text.Append(i == m_nChoosed ? "> " : "  ").Append(member.m_strRoleName).Append(" ")
				.Append(MyDanceGroupData.GetPositionTitle(member.m_nTitle)).Append("\n");
		}
		m_LabelMembers.text = text.ToString();
	}

	private DanceGroupMember Choosed
	{
		get
		{
			// With no members, Clamp(0, 0, -1) yields -1 and null is returned. With 3 members, an
			// index of 5 becomes 2.
			m_nChoosed = Mathf.Clamp(m_nChoosed, 0, MyDanceGroupData.m_DanceGroupMemberList.Count - 1);
			return m_nChoosed >= 0 ? MyDanceGroupData.m_DanceGroupMemberList[m_nChoosed] : null;
		}
	}

	void OnClickNextBtn()
	{
		m_nChoosed++;
		// Wraps to 0 past the end, and stays 0 when the list is empty.
		if (m_nChoosed >= MyDanceGroupData.m_DanceGroupMemberList.Count)
		{
			m_nChoosed = 0;
		}
		InitMemberControl();
	}

	void OnClickRaiseBtn()
	{
		DanceGroupMember member = Choosed;
		// Raising stops below Leader, so a member whose title is one under Leader cannot go up.
		if (member != null && member.m_nTitle + 1 < (uint)DanceGroupTitle.Leader)
		{
			m_Control.RequestChangePosition(member.m_nRoleId, member.m_nTitle + 1);
		}
	}

	void OnClickLowerBtn()
	{
		DanceGroupMember member = Choosed;
		// Lowering stops at Member.
		if (member != null && member.m_nTitle > (uint)DanceGroupTitle.Member)
		{
			m_Control.RequestChangePosition(member.m_nRoleId, member.m_nTitle - 1);
		}
	}

	void OnClickKickOutBtn()
	{
		DanceGroupMember member = Choosed;
		if (member != null)
		{
			m_KickOut.gameObject.SetActive(true);
			m_KickOut.InitKickOut(member);
		}
	}
}
