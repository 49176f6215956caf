namespace LoveDance.Client.Common
{
	/// <summary>
	/// What the chat screen is opened with: the channel and, for a whisper, the role talked to.
	/// </summary>
	public class ChatWndParam
	{
		public ChatChannel m_Channel = ChatChannel.None;
		public uint m_RoleId = 0;
		public string m_Name = string.Empty;
		public string m_Text = string.Empty;
		public int m_HornType = 0;
	}
}
