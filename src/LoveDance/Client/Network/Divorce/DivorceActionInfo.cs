namespace LoveDance.Client.Network.Divorce
{
	/// <summary>
	/// One step of a divorce (MediaInvitationOpType): who did it to whom, when (seconds since 1970),
	/// and its words or gift item.
	/// </summary>
	public class DivorceActionInfo
	{
		public byte m_ActionType = 0;
		public uint m_SenderID = 0;
		public string m_SenderName = string.Empty;
		public uint m_ReciverID = 0;
		public string m_ReciverName = string.Empty;
		public uint m_Time = 0;
		public string m_strWords = string.Empty;
		public uint m_ItemID = 0;

		public void DoDecode(NetReadBuffer DataIn)
		{
			m_ActionType = DataIn.GetByte();
			m_SenderID = DataIn.GetUInt();
			m_SenderName = DataIn.GetPerfixString();
			m_ReciverID = DataIn.GetUInt();
			m_ReciverName = DataIn.GetPerfixString();
			m_Time = DataIn.GetUInt();
			m_strWords = DataIn.GetPerfixString();
			m_ItemID = DataIn.GetUInt();
		}
	}
}
