namespace LoveDance.Client.Logic
{
	/// <summary>
	/// The main player's partner: who, since when (seconds since 1970), whether and when they married,
	/// their intimacy and couple title. m_nSmallRoleId is the partner's small role, if any.
	/// </summary>
	public class CoupleInfo
	{
		public uint m_CoupleRoleId = 0;
		public string m_CoupleName = string.Empty;
		public uint m_CoupleDate = 0;
		public uint m_nSmallRoleId = 0;
		public bool m_HasMarried = false;
		public uint m_WeddingDate = 0;
		public int m_Intimacy = 0;
		public string m_CoupleTitle = string.Empty;
	}
}
