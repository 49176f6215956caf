/*
 * Holds a process-wide flag for showing feedback; SetShowData stores the value and broadcasts it
 * under "Feedback", while ClearFeedbackCache resets it to false without broadcasting.
 */
using LoveDance.Client.Common;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Common.Messengers;

namespace LoveDance.Client.Logic.GameSetting
{
    public class GameSettingData
    {
		private static bool m_IsShowFeedback = false;
		public static bool IsShowFeedback
		{
			get
			{
				return m_IsShowFeedback;
			}
		}
		
		public static void SetShowData(bool isShow)
        {
			m_IsShowFeedback = isShow;
			Messenger<bool>.Broadcast("Feedback", isShow);
        }

		public static void ClearFeedbackCache()
		{
			m_IsShowFeedback = false;
		}

    }

}
