using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Network.Friend;

namespace LoveDance.Client.Logic.Friend
{
	/// <summary>
	/// The player's friends, black list, temporary lists (play mates, chat mates), nearby players
	/// and the player search's state. A role is in the friend list or the black list, not both.
	/// </summary>
	public static class FriendData
	{
		public static List<FriendInfo> m_FriendList = new List<FriendInfo>();
		public static List<FriendInfo> m_BlackList = new List<FriendInfo>();
		public static List<FriendInfo> m_PlayMateList = new List<FriendInfo>();
		public static List<FriendInfo> m_ChatMateList = new List<FriendInfo>();
		public static List<NearbyPlayer> m_nearbyPlayerList = new List<NearbyPlayer>();
		public static Vector2 m_OwnPlayerPostion = Vector2.zero;

		public static List<string> m_SearchFirst = new List<string>();
		public static Dictionary<byte, List<string>> m_DicSearchSecondLevel = new Dictionary<byte, List<string>>();
		public static FindFriendType m_searchCurrentType = FindFriendType.ID;
		/// <summary>
		/// The picked choice of each name-search filter, by FindFriendNameType.
		/// </summary>
		public static byte[] m_searchCurrentItems = new byte[4];

		static FriendInfo Find(List<FriendInfo> list, uint roleID)
		{
			return list.Find(f => f.m_nRoleID == roleID);
		}

		/// <summary>
		/// Puts info in the list in place of the entry of the same role, or at the end.
		/// </summary>
		static void Put(List<FriendInfo> list, FriendInfo info)
		{
			int index = list.FindIndex(f => f.m_nRoleID == info.m_nRoleID);
			if (index >= 0)
			{
				list[index] = info;
			}
			else
			{
				list.Add(info);
			}
		}

		static FriendInfo Remove(List<FriendInfo> list, uint roleID)
		{
			FriendInfo info = Find(list, roleID);
			if (info != null)
			{
				list.Remove(info);
			}
			return info;
		}

		public static bool IsInFriendList(uint roleID)
		{
			return Find(m_FriendList, roleID) != null;
		}

		public static bool IsInBlackList(uint roleID)
		{
			return Find(m_BlackList, roleID) != null;
		}

		public static FriendInfo GetFriend(uint roleID)
		{
			return Find(m_FriendList, roleID);
		}

		public static FriendInfo GetBlackFriend(uint roleID)
		{
			return Find(m_BlackList, roleID);
		}

		public static void AddFriendList(FriendInfo info)
		{
			Put(m_FriendList, info);
		}

		public static void AddBlackList(FriendInfo info)
		{
			Put(m_BlackList, info);
		}

		public static FriendInfo RemoveFromFriendList(uint roleID)
		{
			return Remove(m_FriendList, roleID);
		}

		public static FriendInfo RemoveFromBlackList(uint roleID)
		{
			return Remove(m_BlackList, roleID);
		}

		/// <summary>
		/// A friend's new state; a role that is no friend is left out.
		/// </summary>
		public static void UpdateFriendList(FriendInfo info)
		{
			if (IsInFriendList(info.m_nRoleID))
			{
				Put(m_FriendList, info);
			}
		}

		public static void UpdateBlackList(FriendInfo info)
		{
			Put(m_BlackList, info);
		}

		/// <summary>
		/// The temporary lists never hold the main player.
		/// </summary>
		public static void UpdatChatMate(FriendInfo info, bool isMainPlayer)
		{
			if (!isMainPlayer)
			{
				Put(m_ChatMateList, info);
			}
		}

		public static void UpdatePlayMate(FriendInfo info, bool isMainPlayer)
		{
			if (!isMainPlayer)
			{
				Put(m_PlayMateList, info);
			}
		}

		/// <summary>
		/// The name the player knows the role by: a friend's or black-listed role's name as kept
		/// here (it follows renames), else the name given.
		/// </summary>
		public static string GetFriendDisplayName(uint roleID, string name)
		{
			FriendInfo info = Find(m_FriendList, roleID);
			if (info == null)
			{
				info = Find(m_BlackList, roleID);
			}
			return info != null ? info.m_strRoleName : name;
		}

		public static string GetFriendDisplayName(FriendInfo info)
		{
			return GetFriendDisplayName(info.m_nRoleID, info.m_strRoleName);
		}

		public static void ClearFriendCache()
		{
			m_FriendList.Clear();
			m_BlackList.Clear();
			m_PlayMateList.Clear();
			m_ChatMateList.Clear();
			m_nearbyPlayerList.Clear();
			m_SearchFirst.Clear();
			m_DicSearchSecondLevel.Clear();
			m_searchCurrentType = FindFriendType.ID;
			m_searchCurrentItems = new byte[4];
		}
	}
}
