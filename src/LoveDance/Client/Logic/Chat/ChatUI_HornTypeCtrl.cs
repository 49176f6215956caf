using UnityEngine;
using LoveDance.Client.Common;

namespace LoveDance.Client.Logic.Chat
{
	/// <summary>
	/// The kind of big horn (ChatHornInfo's horn type) a world-channel line is sent with; it is
	/// chosen only on the world channel.
	/// </summary>
	public class ChatUI_HornTypeCtrl : MonoBehaviour
	{
		[SerializeField]
		private GameObject m_ChooseBtn = null;
		[SerializeField]
		private GameObject m_ChooseUI = null;

		private int m_CurrentType = 0;

		public int CurrentType
		{
			get { return m_CurrentType; }
		}

		public void Init(ChatChannel channel)
		{
			m_ChooseBtn.SetActive(channel == ChatChannel.World);
			SetHornChooseUI(false);
		}

		public void SetHornChooseUI(bool show)
		{
			m_ChooseUI.SetActive(show);
		}

		void OnClickChooseBtn()
		{
			SetHornChooseUI(!m_ChooseUI.activeSelf);
		}

		/// <summary>
		/// A horn button of the chooser sends this with its horn type.
		/// </summary>
		void OnChooseHornType(int hornType)
		{
			m_CurrentType = hornType;
			SetHornChooseUI(false);
		}
	}
}
