using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Logic.Friend;
using LoveDance.Client.Network.Friend;

/// <summary>
/// The players a search found, with what was searched for.
/// </summary>
public class PlayerUI_Ctrl : MonoBehaviour
{
	[SerializeField]
	private UILabel m_SearchText = null;
	[SerializeField]
	private FriendUI_ItemList m_PlayerList = null;

	public void InitPlayerList(List<FriendInfo> players, string searchText)
	{
		m_SearchText.text = searchText;
		m_PlayerList.InitFriendList(FriendType.FindPlayer, players);
	}

	void OnClickClose()
	{
		gameObject.SetActive(false);
	}
}
