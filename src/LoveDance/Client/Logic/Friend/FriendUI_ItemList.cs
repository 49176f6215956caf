using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Network.Friend;

namespace LoveDance.Client.Logic.Friend
{
	/// <summary>
	/// The roles of the friend list shown (friends, black list, play or chat mates).
	/// </summary>
	public class FriendUI_ItemList : MonoBehaviour
	{
		[SerializeField]
		private GameObject m_ItemPrefab = null;
		[SerializeField]
		private UISimpleGrid m_Grid = null;
		[SerializeField]
		private UIDraggablePanel m_DragPanel = null;
		[SerializeField]
		private FriendUI_OptionList m_OptionList = null;

		private DragpanelItemCache<FriendUI_Item> m_ItemCache = null;

		public List<FriendUI_Item> Items
		{
			get { return m_ItemCache != null ? m_ItemCache.ItemList : new List<FriendUI_Item>(); }
		}

		/// <summary>
		/// Shows the list from its top.
		/// </summary>
		public void InitFriendList(FriendType listType, List<FriendInfo> friends)
		{
			RefreshFriendList(listType, friends);
			m_DragPanel.ResetPosition();
		}

		/// <summary>
		/// Shows the list again where it is scrolled to.
		/// </summary>
		public void RefreshFriendList(FriendType listType, List<FriendInfo> friends)
		{
			if (m_ItemCache == null)
			{
				m_ItemCache = new DragpanelItemCache<FriendUI_Item>(m_ItemPrefab, m_Grid, m_DragPanel);
			}
			m_ItemCache.ResetCache();
			for (int i = 0; i < friends.Count; i++)
			{
				FriendUI_Item item = m_ItemCache.OccupyItem();
				if (item != null)
				{
					item.Init(friends[i], m_OptionList, listType);
				}
			}
		}
	}
}
