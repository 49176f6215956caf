/*
 * Chat text colours, None 0 then 15 colours valued 1 to 15.
 */
namespace LoveDance.Client.Common
{
	public enum eChatTextColor
	{
		None = 0,
		ChatColor_Purple,
		ChatColor_SkyBlue,
		ChatColor_Blue,
		ChatColor_Yellow,
		ChatColor_DarkYellow,
        ChatColor_LightColor,
        ChatColor_White,
        ChatColor_Green,
        ChatColor_BrightGreen,
        ChatColor_Red,
        ChatColor_Orange,
        ChatColor_SilverWhite,
        ChatColor_Pink1,
        ChatColor_Blue1,
        /// <summary>
        /// Gree1 is 15, the highest value.
        /// </summary>
        ChatColor_Gree1
	}
}
