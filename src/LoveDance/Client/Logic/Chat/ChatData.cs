using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Chat;

namespace LoveDance.Client.Logic.Chat
{
	/// <summary>
	/// The chat lines received (all channels, in order), the last chat sent, and the automatic speech:
	/// the player's lines sent one by one on the world channel, m_SendSpace seconds of pause before
	/// each and m_DoneSpace seconds of speaking, each costing a speech scroll.
	/// </summary>
	public static class ChatData
	{
		public static List<GameMsg_S2C_Chat> m_ChatList = new List<GameMsg_S2C_Chat>();
		public static ChatWndParam m_CurrentChatParam = null;

		public static List<string> m_AutoSpeechList = new List<string>();
		public static AutoSpeechState CurrentState = AutoSpeechState.Idle;
		public static bool SendNextSpeech = false;
		static int s_SendSpace = 0;
		static int s_DoneSpace = 0;
		static int s_SpeechIndex = 0;
		static float s_Timer = 0f;
		static uint s_SpeechRoleID = 0;

		public static void AddChat(GameMsg_S2C_Chat msg)
		{
			m_ChatList.Add(msg);
		}

		/// <summary>
		/// The lines of a channel; None gives every line.
		/// </summary>
		public static List<GameMsg_S2C_Chat> GetChatList(ChatChannel channel)
		{
			if (channel == ChatChannel.None)
			{
				return m_ChatList;
			}
			return m_ChatList.FindAll(c => c.m_nChannel == (byte)channel);
		}

		public static void ClearChatCache()
		{
			ClearChatCache(ChatChannel.None);
			m_CurrentChatParam = null;
		}

		public static void ClearChatCache(ChatChannel channel)
		{
			if (channel == ChatChannel.None)
			{
				m_ChatList.Clear();
			}
			else
			{
				m_ChatList.RemoveAll(c => c.m_nChannel == (byte)channel);
			}
		}

		/// <summary>
		/// On disconnect: the automatic speech stops and forgets its role.
		/// </summary>
		public static void ClearAdminCache()
		{
			CurrentState = AutoSpeechState.Idle;
			SendNextSpeech = false;
			m_AutoSpeechList.Clear();
			s_SpeechIndex = 0;
			s_Timer = 0f;
			s_SpeechRoleID = 0;
		}

		public static void SetAutoSpeechInfo(int sendSpace, int doneSpace)
		{
			s_SendSpace = sendSpace;
			s_DoneSpace = doneSpace;
		}

		public static bool AutoSpeechAvailable
		{
			get { return m_AutoSpeechList.Count > 0; }
		}

		public static void ReadAutoSpeechFromFlie(uint roleID)
		{
			s_SpeechRoleID = roleID;
			m_AutoSpeechList.Clear();
			string lines = PlayerPrefs.GetString("AutoSpeech_" + roleID, string.Empty);
			foreach (string line in lines.Split('\n'))
			{
				if (line.Length > 0)
				{
					m_AutoSpeechList.Add(line);
				}
			}
		}

		public static void SaveAutoSpeech()
		{
			if (s_SpeechRoleID != 0)
			{
				PlayerPrefs.SetString("AutoSpeech_" + s_SpeechRoleID, string.Join("\n", m_AutoSpeechList));
				PlayerPrefs.Save();
			}
		}

		/// <summary>
		/// Starts (or goes on with) the speech: a pause before the next line.
		/// </summary>
		public static void PauseAutoSpeech()
		{
			CurrentState = AutoSpeechState.Pause;
			SendNextSpeech = false;
			s_Timer = 0f;
		}

		public static void AccumlateAutoSpeech(float deltaTime)
		{
			s_Timer += deltaTime;
			if (s_Timer >= s_SendSpace)
			{
				CurrentState = AutoSpeechState.Speeching;
				SendNextSpeech = true;
				s_Timer = 0f;
			}
		}

		/// <summary>
		/// Sends the current line once m_DoneSpace seconds of speaking have passed; itemID is the
		/// speech scroll the player has (0: none).
		/// </summary>
		public static void SendAutoSpeech(float deltaTime, uint itemID)
		{
			s_Timer += deltaTime;
			if (s_Timer < s_DoneSpace)
			{
				return;
			}
			s_Timer = 0f;
			if (itemID == 0)
			{
				SendAutoInfo(itemID);
				return;
			}
			GameMsg_C2S_Chat msg = new GameMsg_C2S_Chat();
			msg.SetInfo(ref msg, s_SpeechRoleID, 0, 0, (byte)ChatChannel.World, m_AutoSpeechList[s_SpeechIndex], false, 0);
			msg.m_bAutoSpeech = true;
			NetworkMgr.SendMsg(msg);
			SendNextSpeech = false;
		}

		/// <summary>
		/// A line was said: the next follows after a pause; after the last the speech ends.
		/// </summary>
		public static void CompleteOneSpeech()
		{
			s_SpeechIndex++;
			if (s_SpeechIndex >= m_AutoSpeechList.Count)
			{
				s_SpeechIndex = 0;
				CurrentState = AutoSpeechState.Idle;
				SendNextSpeech = false;
			}
			else
			{
				PauseAutoSpeech();
			}
		}

		/// <summary>
		/// A line could not be said: without a speech scroll the speech stops with a hint, else it is tried again.
		/// </summary>
		public static void SendAutoInfo(uint itemID)
		{
			if (itemID == 0)
			{
				CurrentState = AutoSpeechState.Idle;
				SendNextSpeech = false;
				s_SpeechIndex = 0;
				GameMsg_S2C_Chat hint = new GameMsg_S2C_Chat();
				hint.m_nChannel = (byte)ChatChannel.System;
				hint.m_strText = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Chat_NoAutoSpeechItem");
				AddChat(hint);
			}
			else
			{
				SendNextSpeech = true;
			}
		}
	}
}
