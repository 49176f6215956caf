/*
 * Shows the group's level and its three resources against their caps, read from MyDanceGroupData.
 * The upgrade button hands the request to MyDanceGroupUI_Control.
 */
using UnityEngine;

/// <summary>
/// The group's level and resources against their caps, and the upgrade request.
/// </summary>
public class MyDanceGroupUI_Upgrade : MonoBehaviour
{
	[SerializeField]
	private MyDanceGroupUI_Control m_Control;

	[SerializeField]
	private UILabel m_LabelLevel;

	[SerializeField]
	private UILabel m_LabelRes;

	public void InitUpgrade()
	{
		LoveDance.Client.Network.DanceGroup.MyDanceGroupInfo info = MyDanceGroupData.m_MyGroupInfo;
		m_LabelLevel.text = "Lv " + info.m_nLevel;
		// Each pair reads current/max, for example "30/100".
		m_LabelRes.text = info.m_nResA + "/" + info.m_nMaxResA + " " + info.m_nResB + "/" + info.m_nMaxResB + " " + info.m_nResC + "/" + info.m_nMaxResC;
	}

	void OnClickUpgradeBtn()
	{
		m_Control.RequestUpgradeGroup();
		// The panel is hidden right after sending, and its labels stay as they were until
		// InitUpgrade runs again.
		gameObject.SetActive(false);
	}

	void OnClickCloseBtn()
	{
		gameObject.SetActive(false);
	}
}
