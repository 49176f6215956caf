using UnityEngine;
using LoveDance.Client.Network.Amusement;

/// <summary>
/// The menu shown by a guest's row in the amusement room: make the guest host, send the guest out,
/// or ask the guest into the player's dance group. Each choice closes the menu.
/// </summary>
public class AmusementUI_OptionList : MonoBehaviour
{
	[SerializeField]
	private AmusementUI_Control m_Control;

	private AmusementPlayer m_GuestInfo = null;

	public void ShowOptionList(Transform anchor, AmusementPlayer guestInfo)
	{
		m_GuestInfo = guestInfo;
		transform.position = anchor.position;
		gameObject.SetActive(true);
	}

	public void HideObject()
	{
		m_GuestInfo = null;
		gameObject.SetActive(false);
	}

	void OnClickSetHost()
	{
		if (m_GuestInfo != null)
		{
			m_Control.RequestSetHost(m_GuestInfo.m_RoleId);
		}
		HideObject();
	}

	void OnClickKick()
	{
		if (m_GuestInfo != null)
		{
			m_Control.RequestKickPlayer(m_GuestInfo.m_RoleId);
		}
		HideObject();
	}

	void OnClickAddToDanceGroup()
	{
		if (m_GuestInfo != null)
		{
			m_Control.RequestAddToDanceGroup(m_GuestInfo.m_RoleId);
		}
		HideObject();
	}
}
