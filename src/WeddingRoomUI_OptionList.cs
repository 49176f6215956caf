using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Network.Wedding;

/// <summary>
/// The menu shown by a guest's row in the wedding room: make the guest best man, bridesmaid or a
/// plain guest, or send the guest out. Each choice is sent to the server and closes the menu.
/// </summary>
public class WeddingRoomUI_OptionList : MonoBehaviour
{
	[SerializeField]
	private WeddingRoomUI_Control m_Control;

	private WeddingRoomPlayer m_GuestInfo = null;

	public void ShowOptionList(Transform anchor, WeddingRoomPlayer guestInfo)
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

	void OnClickBestMan()
	{
		SetPlayerType(WeddingPlayerType.BestMan);
	}

	void OnClickBridesMaid()
	{
		SetPlayerType(WeddingPlayerType.BridesMaid);
	}

	void OnClickGuest()
	{
		SetPlayerType(WeddingPlayerType.Guest);
	}

	void OnClickKick()
	{
		if (m_GuestInfo != null)
		{
			m_Control.RequestKickOutPlayer(m_GuestInfo.m_RoleId);
		}
		HideObject();
	}

	private void SetPlayerType(WeddingPlayerType type)
	{
		if (m_GuestInfo != null)
		{
			m_Control.RequestSetPalyerType(m_GuestInfo.m_RoleId, (byte)type);
		}
		HideObject();
	}
}
