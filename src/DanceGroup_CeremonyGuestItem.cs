using UnityEngine;
using LoveDance.Client.Network.DanceGroupCeremony;

/// <summary>
/// A guest of the ceremony room: its name, and a mark when it is a rookie; a click is handled by
/// the room window (OnClickGuest).
/// </summary>
public class DanceGroup_CeremonyGuestItem : MonoBehaviour
{
	[SerializeField]
	private UILabel m_LabelName;

	[SerializeField]
	private GameObject m_GoRookie;

	private CeremonyPlayerShowInfo m_PlayerInfo = null;

	public CeremonyPlayerShowInfo PlayerInfo
	{
		get { return m_PlayerInfo; }
	}

	public uint PlayerID
	{
		get { return m_PlayerInfo != null ? m_PlayerInfo.m_nPlayerID : 0; }
	}

	public void InitGuestItem(CeremonyPlayerShowInfo playerInfo)
	{
		m_PlayerInfo = playerInfo;
		m_LabelName.text = playerInfo.m_strPlayerName;
		m_GoRookie.SetActive(DanceGroupCeremonyData.GetCeremonyRookieById(playerInfo.m_nPlayerID) != null);
	}
}
