using UnityEngine;

namespace LoveDance.Client.Logic.Chat
{
	/// <summary>
	/// The emotion panel of the chat screen; an emotion clicked (by its code) goes into the input.
	/// </summary>
	public class ChatUI_MotionCtrl : MonoBehaviour
	{
		public bool IsShow
		{
			get { return gameObject.activeSelf; }
			set { gameObject.SetActive(value); }
		}

		/// <summary>
		/// An emotion button sends this with its code.
		/// </summary>
		void OnClickEmotion(int code)
		{
			if (ChatUI_Ctrl.Singletion != null)
			{
				ChatUI_Ctrl.Singletion.SetEmotionCode(code);
			}
			IsShow = false;
		}
	}
}
