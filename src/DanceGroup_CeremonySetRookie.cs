using UnityEngine;
using LoveDance.Client.Network;
using LoveDance.Client.Network.DanceGroupCeremony;

/// <summary>
/// Makes a guest of the ceremony room a rookie: the guest's name and the eight rookie slots, those
/// other rookies hold disabled; the lowest free slot is chosen first. The room window closes it once
/// the server agrees.
/// </summary>
public class DanceGroup_CeremonySetRookie : MonoBehaviour
{
	[SerializeField]
	private UILabel m_LabelName;

	[SerializeField]
	private UILabel m_LabelIndex;

	/// <summary>
	/// Slots 1 to 8; each sends OnClickIndex.
	/// </summary>
	[SerializeField]
	private UIImageButton[] m_BtnIndex;

	private uint m_nRoleID = 0;
	private int m_nRookieIndex = 0;

	public void InitSetRookie(uint roleID, string roleName)
	{
		m_nRoleID = roleID;
		m_LabelName.text = roleName;
		for (int i = 0; i < m_BtnIndex.Length; i++)
		{
			m_BtnIndex[i].isEnabled = !DanceGroupCeremonyData.CheckRookieIndex(i + 1);
		}
		SetRookieIndex(DanceGroupCeremonyData.GetDefaultRookieIndex());
	}

	void SetRookieIndex(int index)
	{
		m_nRookieIndex = index;
		m_LabelIndex.text = index.ToString();
	}

	void OnClickIndex(GameObject btn)
	{
		for (int i = 0; i < m_BtnIndex.Length; i++)
		{
			if (m_BtnIndex[i].gameObject == btn)
			{
				SetRookieIndex(i + 1);
			}
		}
	}

	void OnClickConfirm()
	{
		GameMsg_C2S_SetCeremonyRookie msg = new GameMsg_C2S_SetCeremonyRookie();
		msg.m_nRoleId = m_nRoleID;
		msg.m_nRookieIndex = m_nRookieIndex;
		NetworkMgr.SendMsg(msg);
	}

	void OnClickCancel()
	{
		gameObject.SetActive(false);
	}
}
