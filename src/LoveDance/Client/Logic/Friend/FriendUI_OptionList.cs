using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Network.Friend;

namespace LoveDance.Client.Logic.Friend
{
	/// <summary>
	/// The options for a role picked in a friend or chat list: view its card, talk to it, ask it
	/// to be a friend (not for a friend) and black-list it (not for a black-listed role).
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

		private FriendInfo m_Info = null;

		public FriendInfo Info
		{
			get { return m_Info; }
		}

		public void ShowOptionList(FriendInfo info, FriendType listType)
		{
			m_Info = info;
			m_BtnViewCard.SetActive(true);
			m_BtnChat.SetActive(listType != FriendType.BlackList);
			m_BtnAddFriend.SetActive(listType != FriendType.FriendList && listType != FriendType.BlackList);
			m_BtnAddBlack.SetActive(listType != FriendType.BlackList);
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
	}
}
