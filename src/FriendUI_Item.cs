using UnityEngine;
using LoveDance.Client.Logic.Friend;
using LoveDance.Client.Network.Friend;

/// <summary>
/// A role of a friend list: its name (as the player knows it) and level, grey while offline, and
/// whether it is online;
/// clicking it opens the options for it.
/// </summary>
public class FriendUI_Item : DragpanelItem
{
	[SerializeField]
	private UILabel m_Name = null;
	[SerializeField]
	private UILabel m_Level = null;
	[SerializeField]
	private UILabel m_Online = null;

	private FriendInfo m_Info = null;
	private FriendUI_OptionList m_OptionList = null;
	private FriendType m_ListType = FriendType.FriendList;

	public FriendInfo Info
	{
		get { return m_Info; }
	}

	public void Init(FriendInfo info, FriendUI_OptionList optionList, FriendType listType)
	{
		m_Info = info;
		m_OptionList = optionList;
		m_ListType = listType;
		m_Name.text = FriendData.GetFriendDisplayName(info);
		m_Name.color = info.IsOnLine ? Color.white : new Color(0.5f, 0.5f, 0.5f, 1f);
		m_Level.text = info.m_nLev.ToString();
		m_Online.text = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent(info.IsOnLine ? "Fri_Online" : "Fri_Offline");
	}

	void OnClick()
	{
		if (m_OptionList != null && m_Info != null)
		{
			m_OptionList.ShowOptionList(m_Info, m_ListType);
		}
	}
}
