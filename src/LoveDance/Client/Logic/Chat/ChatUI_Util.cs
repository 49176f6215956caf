using LoveDance.Client.Logic;

namespace LoveDance.Client.Logic.Chat
{
	public static class ChatUI_Util
	{
		/// <summary>
		/// itemType when the main player has such an item (a horn, a speech scroll), else 0.
		/// </summary>
		public static uint ItemExistChecking(uint itemType)
		{
			PlayerBase player = CommonLogicData.MainPlayer;
			if (player != null && player.RoleItem != null && player.RoleItem.GetAllItemTotalCount(itemType) > 0)
			{
				return itemType;
			}
			return 0;
		}
	}
}
