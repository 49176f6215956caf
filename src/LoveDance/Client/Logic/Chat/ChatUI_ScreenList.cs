/*
 * Fills the chat screen's scrolling grid with one item per stored chat line of a channel. The
 * DragpanelItemCache behind it is created lazily on the first refresh.
 */
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Network.Chat;

namespace LoveDance.Client.Logic.Chat
{
	/// <summary>
	/// The chat screen's list of lines of one channel (None: all), the newest at the end.
	/// </summary>
	public class ChatUI_ScreenList : MonoBehaviour
	{
		[SerializeField]
		private GameObject m_ItemPrefab = null;
		[SerializeField]
		private UISimpleGrid m_Grid = null;
		[SerializeField]
		private UIDraggablePanel m_DragPanel = null;

		private DragpanelItemCache<ChatUI_ContentItem> m_ItemCache = null;

		public List<ChatUI_ContentItem> Items
		{
			// Before the first refresh there is no cache, so a new empty list is returned and
			// StopAllVoice does nothing.
			get { return m_ItemCache != null ? m_ItemCache.ItemList : new List<ChatUI_ContentItem>(); }
		}

		public void RefreshBigWindowList(ChatChannel channel)
		{
			if (m_ItemCache == null)
			{
				m_ItemCache = new DragpanelItemCache<ChatUI_ContentItem>(m_ItemPrefab, m_Grid, m_DragPanel);
			}
			// Each refresh resets the cache and refills it from ChatData. A null item from
			// OccupyItem leaves that line out.
			m_ItemCache.ResetCache();
			List<GameMsg_S2C_Chat> lines = ChatData.GetChatList(channel);
			for (int i = 0; i < lines.Count; i++)
			{
				ChatUI_ContentItem item = m_ItemCache.OccupyItem();
				if (item != null)
				{
					item.Init(lines[i]);
				}
			}
		}

		public void StopAllVoice()
		{
			foreach (ChatUI_ContentItem item in Items)
			{
				item.StopPlayVoice();
			}
		}
	}
}
