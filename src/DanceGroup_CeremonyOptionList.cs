using UnityEngine;
using LoveDance.Client.Network.DanceGroupCeremony;

/// <summary>
/// The options on a guest of the ceremony room, shown at its item: make it a rookie (or cancel
/// that, for a rookie) and kick it out; each asks the room window.
/// </summary>
public class DanceGroup_CeremonyOptionList : MonoBehaviour
{
	[SerializeField]
	private DanceGroup_CeremonyRoomWnd m_Wnd;

	[SerializeField]
	private GameObject m_BtnSetRookie;

	[SerializeField]
	private GameObject m_BtnCancelRookie;

	private CeremonyPlayerShowInfo m_PlayerInfo = null;

	public void ShowOptionList(Transform guestItem, CeremonyPlayerShowInfo playerInfo)
	{
		m_PlayerInfo = playerInfo;
		transform.position = guestItem.position;
		bool isRookie = DanceGroupCeremonyData.GetCeremonyRookieById(playerInfo.m_nPlayerID) != null;
		m_BtnSetRookie.SetActive(!isRookie);
		m_BtnCancelRookie.SetActive(isRookie);
		gameObject.SetActive(true);
	}

	public void HideObject()
	{
		m_PlayerInfo = null;
		gameObject.SetActive(false);
	}

	void OnClickSetRookie()
	{
		m_Wnd.RequestSetPlayerRookie(m_PlayerInfo.m_nPlayerID, m_PlayerInfo.m_strPlayerName);
		HideObject();
	}

	void OnClickCancelRookie()
	{
		m_Wnd.RequestCancelPlayerRookie(m_PlayerInfo.m_nPlayerID, m_PlayerInfo.m_strPlayerName);
		HideObject();
	}

	void OnClickKick()
	{
		m_Wnd.RequestKickPlayer(m_PlayerInfo.m_nPlayerID, m_PlayerInfo.m_strPlayerName);
		HideObject();
	}
}
