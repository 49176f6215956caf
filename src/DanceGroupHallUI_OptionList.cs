using LoveDance.Client.Logic.DanceGroup;
using UnityEngine;

/// <summary>
/// The menu over a group row of the hall: see the group, apply to it, or cancel the application.
/// Apply and cancel are offered only to a role without a group, one or the other as it has applied.
/// </summary>
public class DanceGroupHallUI_OptionList : MonoBehaviour
{
	[SerializeField]
	private DanceGroupHallUI_Control m_Control;

	[SerializeField]
	private GameObject m_BtnInfo;

	[SerializeField]
	private GameObject m_BtnApply;

	[SerializeField]
	private GameObject m_BtnCancelApply;

	public void ShowOptionList(Transform targetTran, OptionListType type, object data)
	{
		DanceGroupInfo info = data as DanceGroupInfo;
		gameObject.SetActive(true);
		transform.position = targetTran.position;
		m_BtnInfo.SetActive(true);
		bool canApply = type == OptionListType.DanceGroupHallOption && info != null && !MyDanceGroupData.HasDanceGroup;
		m_BtnApply.SetActive(canApply && !info.m_bHaveRequest);
		m_BtnCancelApply.SetActive(canApply && info.m_bHaveRequest);
	}

	public void HideObject()
	{
		gameObject.SetActive(false);
	}

	void OnClickInfo()
	{
		HideObject();
		m_Control.RequestShowInfo();
	}

	void OnClickApply()
	{
		HideObject();
		m_Control.RequestJoinIn();
	}

	void OnClickCancelApply()
	{
		HideObject();
		m_Control.RequestCancelJoinIn();
	}
}
