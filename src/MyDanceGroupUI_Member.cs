/*
 * Writes the group's member list into one label, one line per member in list order: role name,
 * position title looked up from the member's title, then contribution.
 */
using LoveDance.Client.Network.DanceGroup;
using UnityEngine;

/// <summary>
/// The members of the group with their positions and contribution.
/// </summary>
public class MyDanceGroupUI_Member : MonoBehaviour
{
	[SerializeField]
	private UILabel m_LabelMembers;

	public void InitMemberList()
	{
		System.Text.StringBuilder text = new System.Text.StringBuilder();
		foreach (DanceGroupMember member in MyDanceGroupData.m_DanceGroupMemberList)
		{
			text.Append(member.m_strRoleName).Append(" ").Append(MyDanceGroupData.GetPositionTitle(member.m_nTitle))
				.Append(" ").Append(member.m_nContribution).Append("\n");
		}
		// Each call replaces the whole text, so calling again after the list changes redraws it;
		// an empty list leaves the label empty.
		m_LabelMembers.text = text.ToString();
	}
}
