using UnityEngine;

/// <summary>
/// Shows the role's position in the group.
/// </summary>
public class MyDanceGroupUI_Manage_MyAuthority : MonoBehaviour
{
	[SerializeField]
	private UILabel m_LabelPosition;

	public void InitMyAuthority()
	{
		m_LabelPosition.text = MyDanceGroupData.GetPositionTitle(MyDanceGroupData.m_MyPosition);
	}
}
