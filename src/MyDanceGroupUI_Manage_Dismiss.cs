using UnityEngine;

/// <summary>
/// Dismisses the group, or cancels a dismiss under way (one is under way for a week after it was
/// asked, unless cancelled).
/// </summary>
public class MyDanceGroupUI_Manage_Dismiss : MonoBehaviour
{
	[SerializeField]
	private MyDanceGroupUI_Control m_Control;

	[SerializeField]
	private GameObject m_BtnDismiss;

	[SerializeField]
	private GameObject m_BtnCancelDismiss;

	public void InitDismiss()
	{
		bool dismissing = MyDanceGroupData.m_MyGroupInfo.m_nLastDismissTime < 604800f &&
			MyDanceGroupData.m_MyGroupInfo.m_nLastDismissTime < MyDanceGroupData.m_MyGroupInfo.m_nLastCancelDismissTime;
		m_BtnDismiss.SetActive(!dismissing);
		m_BtnCancelDismiss.SetActive(dismissing);
	}

	void OnClickDismissBtn()
	{
		m_Control.RequestDismissGroup();
	}

	void OnClickCancelDismissBtn()
	{
		m_Control.RequestCancelDismissGroup();
	}
}
