using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Friend;

namespace LoveDance.Client.Logic.Friend
{
	/// <summary>
	/// The options for a role picked in a friend or chat list: view its card, talk to it, ask it
	/// to be a friend (not for a friend), black-list it (not for a black-listed role) and take a friend
	/// or black-listed role off its list.
	/// </summary>
	public class FriendUI_OptionList : MonoBehaviour
	{
		[SerializeField]
		private GameObject m_BtnViewCard = null;
		[SerializeField]
		private GameObject m_BtnChat = null;
		[SerializeField]
		private GameObject m_BtnAddFriend = null;
		[SerializeField]
		private GameObject m_BtnAddBlack = null;
		[SerializeField]
		private GameObject m_BtnRemove = null;

		private FriendInfo m_Info = null;
		private FriendType m_ListType = FriendType.FriendList;

		public FriendInfo Info
		{
			get { return m_Info; }
		}

		public void ShowOptionList(FriendInfo info, FriendType listType)
		{
			m_Info = info;
			m_ListType = listType;
			m_BtnViewCard.SetActive(true);
			m_BtnChat.SetActive(listType != FriendType.BlackList);
			m_BtnAddFriend.SetActive(listType != FriendType.FriendList && listType != FriendType.BlackList);
			m_BtnAddBlack.SetActive(listType != FriendType.BlackList);
			m_BtnRemove.SetActive(listType == FriendType.FriendList || listType == FriendType.BlackList);
			gameObject.SetActive(true);
		}

		public void HideObject()
		{
			gameObject.SetActive(false);
		}

		void OnClickViewCard()
		{
			MainLogic.RequestViewInfocard(m_Info.m_nRoleID);
			HideObject();
		}

		void OnClickChat()
		{
			ChatWndParam param = new ChatWndParam();
			param.m_Channel = ChatChannel.Private;
			param.m_RoleId = m_Info.m_nRoleID;
			param.m_Name = m_Info.m_strRoleName;
			UIMgr.ShowUISync(UIFlag.UI_Chat, param);
			HideObject();
		}

		void OnClickAddFriend()
		{
			MainLogic.RequestAddFriend(m_Info);
			HideObject();
		}

		void OnClickAddBlack()
		{
			MainLogic.RequestForbidFriend(m_Info);
			HideObject();
		}

		void OnClickRemove()
		{
			if (m_ListType == FriendType.BlackList)
			{
				GameMsg_C2S_RemoveBlackList msg = new GameMsg_C2S_RemoveBlackList();
				msg.m_nRoleID = m_Info.m_nRoleID;
				NetworkMgr.SendMsg(msg);
			}
			else
			{
				GameMsg_C2S_RemoveFriend msg = new GameMsg_C2S_RemoveFriend();
				msg.m_nRoleID = m_Info.m_nRoleID;
				NetworkMgr.SendMsg(msg);
			}
			HideObject();
		}
	}
}
