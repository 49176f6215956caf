using LoveDance.Client.Network.DanceGroup;
using UnityEngine;

/// <summary>
/// The group's activity star: its level and power; members add power and open the packet of each
/// star level reached.
/// </summary>
public class MyDanceGroupUI_Activity : MonoBehaviour
{
	[SerializeField]
	private MyDanceGroupUI_Control m_Control;

	[SerializeField]
	private UILabel m_LabelStar;

	[SerializeField]
	private UILabel m_LabelPower;

	[SerializeField]
	private UIImageButton m_BtnOpenPacket;

	[SerializeField]
	private GameObject m_GoFirstLoginReward;

	/// <summary>
	/// With bRequest the star is asked of the server first; its answer calls this again.
	/// </summary>
	public void InitActivity(bool bRequest)
	{
		if (bRequest)
		{
			m_Control.RequestDanceGroupActivityStarGetInfo();
		}
		m_GoFirstLoginReward.SetActive(false);
		Refresh();
	}

	public void AddPowerNotify(GameMsg_S2C_DanceGroupActivityStarAddPowerNotify rsp)
	{
		Refresh();
	}

	public void OpenPacket(ushort starLevel)
	{
		if (!MyDanceGroupData.m_activityInfo.m_openPacketList.Contains(starLevel))
		{
			MyDanceGroupData.m_activityInfo.m_openPacketList.Add(starLevel);
		}
		Refresh();
	}

	public void ResetPower()
	{
		Refresh();
	}

	public void ShowFirstLoginReward()
	{
		m_GoFirstLoginReward.SetActive(true);
	}

	private void Refresh()
	{
		DanceGroupActivityInfo info = MyDanceGroupData.m_activityInfo;
		m_LabelStar.text = info.m_nStarLevel.ToString();
		m_LabelPower.text = info.m_nCurrentPowerValue.ToString();
		m_BtnOpenPacket.isEnabled = info.m_nStarLevel > 0 && !info.m_openPacketList.Contains(info.m_nStarLevel);
	}

	void OnClickAddPowerBtn()
	{
		m_Control.RequestDanceGroupActivityStarAddPower(1);
	}

	void OnClickOpenPacketBtn()
	{
		m_Control.RequestDanceGroupActivityStarOpenPacket(MyDanceGroupData.m_activityInfo.m_nStarLevel);
	}
}
