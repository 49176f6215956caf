using UnityEngine;
using LoveDance.Client.Common;

namespace LoveDance.Client.Logic.Chat
{
	/// <summary>
	/// Voice input of the chat: held down, the voice SDK records; let go, it uploads, and the chat
	/// screen gets the address and seconds (OnCaptureUrl, OnCaptureSec). Voice goes on the private
	/// and dance group channels, and on the current one where the scene allows.
	/// </summary>
	public class ChatUI_VoiceCtrl : MonoBehaviour
	{
		[SerializeField]
		private GameObject m_RecordBtn = null;

		private bool m_bRecording = false;
		private bool m_bCanVoice = false;

		public bool IsRecording()
		{
			return m_bRecording;
		}

		public void Init(ChatChannel channel, bool canVoiceInCurrent)
		{
			m_bCanVoice = channel == ChatChannel.Private || channel == ChatChannel.DanceGroup
				|| (channel == ChatChannel.Current && canVoiceInCurrent);
		}

		public void SetVoiceRecord(bool inVoice)
		{
			m_RecordBtn.SetActive(inVoice && m_bCanVoice);
		}

		void OnPressRecord(bool pressed)
		{
			if (pressed && m_bCanVoice && !m_bRecording)
			{
				m_bRecording = true;
				PAndroidInterface.CallStaticMethod(PClazzNames.ANDROID_GOTYEA, "startRecord");
			}
			else if (!pressed && m_bRecording)
			{
				StopRecord();
			}
		}

		void StopRecord()
		{
			m_bRecording = false;
			PAndroidInterface.CallStaticMethod(PClazzNames.ANDROID_GOTYEA, "stopRecord");
		}

		/// <summary>
		/// The SDK stopped at the longest record time: what was said is sent.
		/// </summary>
		public void OnRecordAutoEnd(string maxRecordTime)
		{
			if (m_bRecording)
			{
				StopRecord();
			}
		}

		public void OnHideUI()
		{
			if (m_bRecording)
			{
				StopRecord();
			}
			SetVoiceRecord(false);
		}
	}
}
