using UnityEngine;

namespace LoveDance.Client.Logic.Chat
{
	/// <summary>
	/// The chat screen's horn count and the automatic speech's switch.
	/// </summary>
	public class ChatUI_BrushCtrl : MonoBehaviour
	{
		public const uint BigHornItem = 32002;

		[SerializeField]
		private UILabel m_HornCount = null;
		[SerializeField]
		private UILabel m_AutoState = null;

		/// <summary>
		/// How many big horns the player has.
		/// </summary>
		public void RefreshHornHint()
		{
			PlayerBase player = CommonLogicData.MainPlayer;
			uint count = player != null && player.RoleItem != null ? player.RoleItem.GetAllItemTotalCount(BigHornItem) : 0;
			m_HornCount.text = count.ToString();
		}

		public void SetAutoUIState()
		{
			m_AutoState.text = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent(ChatData.CurrentState == AutoSpeechState.Idle ? "Chat_AutoSpeechOff" : "Chat_AutoSpeechOn");
		}
	}
}
