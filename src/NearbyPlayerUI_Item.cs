using UnityEngine;
using LoveDance.Client.Logic.Friend;
using LoveDance.Client.Network.Friend;

/// <summary>
/// A player near the main player: name, and whether a friend or a stranger; clicking it opens the
/// options for it.
/// </summary>
public class NearbyPlayerUI_Item : DragpanelItem
{
	[SerializeField]
	private UILabel m_Name = null;
	[SerializeField]
	private UILabel m_Relation = null;

	private NearbyPlayer m_Player = null;
	private FriendUI_OptionList m_OptionList = null;
	private FriendType m_ListType = FriendType.NearPlayerList;

	public void Init(NearbyPlayer player, FriendUI_OptionList optionList, FriendType listType)
	{
		m_Player = player;
		m_OptionList = optionList;
		m_ListType = listType;
		m_Name.text = FriendData.GetFriendDisplayName(player.m_nRoleID, player.m_strRoleName);
		m_Relation.text = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent(player.isStranger ? "Fri_Stranger" : "Fri_Friend");
	}

	void OnClick()
	{
		if (m_OptionList != null && m_Player != null)
		{
			FriendInfo info = new FriendInfo();
			info.m_nRoleID = m_Player.m_nRoleID;
			info.m_strRoleName = m_Player.m_strRoleName;
			info.m_nSex = m_Player.m_nSex;
			m_OptionList.ShowOptionList(info, m_ListType);
		}
	}
}
