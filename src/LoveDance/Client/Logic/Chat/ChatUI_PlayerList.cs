using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Logic.Friend;
using LoveDance.Client.Network.Friend;

namespace LoveDance.Client.Logic.Chat
{
	/// <summary>
	/// The roles beside the chat: friends, play mates or chat mates.
	/// </summary>
	public class ChatUI_PlayerList : MonoBehaviour
	{
		[SerializeField]
		private FriendUI_ItemList m_List = null;

		public void InitList(FriendType listType)
		{
			List<FriendInfo> roles = FriendData.m_FriendList;
			if (listType == FriendType.PlayerMate)
			{
				roles = FriendData.m_PlayMateList;
			}
			else if (listType == FriendType.ChatFriend)
			{
				roles = FriendData.m_ChatMateList;
			}
			m_List.InitFriendList(listType, roles);
		}
	}
}
