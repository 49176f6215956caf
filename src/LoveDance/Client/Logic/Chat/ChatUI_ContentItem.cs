using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Logic.Friend;
using LoveDance.Client.Network.Chat;

namespace LoveDance.Client.Logic.Chat
{
	/// <summary>
	/// A line of the chat screen: its channel, who said it and what. A voice line ("@12345@" url
	/// "&amp;voiceSecond=" seconds) shows its seconds and plays when clicked; clicking the sender
	/// starts a whisper to it.
	/// </summary>
	public class ChatUI_ContentItem : DragpanelItem
	{
		public const string VoiceMark = "@12345@";
		const string SecondMark = "&voiceSecond=";

		[SerializeField]
		private UILabel m_Channel = null;
		[SerializeField]
		private UILabel m_Sender = null;
		[SerializeField]
		private UILabel m_Text = null;
		[SerializeField]
		private GameObject m_VoiceBtn = null;
		[SerializeField]
		private GameObject m_VoicePlaying = null;

		private GameMsg_S2C_Chat m_Line = null;
		private string m_VoiceUrl = string.Empty;
		private bool m_AutoStop = false;

		public string VoiceUrl
		{
			get { return m_VoiceUrl; }
		}

		/// <summary>
		/// True while the voice plays on to its end (not stopped by the player).
		/// </summary>
		public bool AutoStop
		{
			get { return m_AutoStop; }
		}

		public void Init(GameMsg_S2C_Chat line)
		{
			m_Line = line;
			m_Channel.text = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Chat_Channel_" + (ChatChannel)line.m_nChannel);
			m_Sender.text = line.m_nSenderRoleID == 0 ? string.Empty : FriendData.GetFriendDisplayName(line.m_nSenderRoleID, line.m_strSenderName);
			m_VoiceUrl = string.Empty;
			string text = line.m_strText;
			if (line.m_bIsVoice && text.StartsWith(VoiceMark))
			{
				int secAt = text.IndexOf(SecondMark);
				m_VoiceUrl = secAt < 0 ? text.Substring(VoiceMark.Length) : text.Substring(VoiceMark.Length, secAt - VoiceMark.Length);
				text = secAt < 0 ? string.Empty : text.Substring(secAt + SecondMark.Length) + "\"";
			}
			m_Text.text = text;
			m_VoiceBtn.SetActive(m_VoiceUrl.Length > 0);
			StopPlayVoice();
		}

		public void StartPlayVoice()
		{
			m_AutoStop = true;
			m_VoicePlaying.SetActive(true);
		}

		public void StopPlayVoice()
		{
			m_AutoStop = false;
			m_VoicePlaying.SetActive(false);
		}

		void OnClickVoice()
		{
			if (ChatUI_Ctrl.Singletion != null)
			{
				ChatUI_Ctrl.Singletion.PlayVoice(this);
			}
		}

		void OnClickSender()
		{
			if (ChatUI_Ctrl.Singletion != null && m_Line.m_nSenderRoleID != 0 && !CommonLogicData.IsMainPlayer(m_Line.m_nSenderRoleID))
			{
				ChatWndParam param = new ChatWndParam();
				param.m_RoleId = m_Line.m_nSenderRoleID;
				param.m_Name = m_Line.m_strSenderName;
				ChatUI_Ctrl.Singletion.SetInputText(param);
			}
		}
	}
}
