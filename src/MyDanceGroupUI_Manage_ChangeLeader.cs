using UnityEngine;

/// <summary>
/// Hands the lead to the member whose name is typed.
/// </summary>
public class MyDanceGroupUI_Manage_ChangeLeader : MonoBehaviour
{
	[SerializeField]
	private MyDanceGroupUI_Control m_Control;

	[SerializeField]
	private UIInput m_InputRoleName;

	public void InitChangeLeader()
	{
		m_InputRoleName.text = string.Empty;
	}

	void OnClickConfirmBtn()
	{
		LoveDance.Client.Network.DanceGroup.DanceGroupMember member = MyDanceGroupData.m_DanceGroupMemberList.Find(m => m.m_strRoleName == m_InputRoleName.text);
		if (member != null)
		{
			m_Control.RequestChangeLeader(member.m_nRoleId);
		}
	}
}
