namespace LoveDance.Client.Network.Wedding
{
	/// <summary>
	/// The blessing card of a married couple: the pair, the two (and the small role), when they became
	/// a couple and married (seconds since 1970), their blessings and rank by them (0 or less: not
	/// ranked), intimacy, and love declaration.
	/// </summary>
	public class WeddingBlessCardInfo
	{
		public uint m_coupleId = 0;
		public uint m_maleRoleId = 0;
		public string m_maleRoleName = string.Empty;
		public uint m_femaleRoleId = 0;
		public string m_femaleRoleName = string.Empty;
		public uint m_nSmallRoleId = 0;
		public uint m_coupleData = 0;
		public uint m_marriageData = 0;
		public uint m_blessingValue = 0;
		public int m_rankId = 0;
		public int m_intimacy = 0;
		public string m_loveDeclaration = string.Empty;

		public void doDecode(NetReadBuffer DataIn)
		{
			m_coupleId = DataIn.GetUInt();
			m_maleRoleId = DataIn.GetUInt();
			m_maleRoleName = DataIn.GetPerfixString();
			m_femaleRoleId = DataIn.GetUInt();
			m_femaleRoleName = DataIn.GetPerfixString();
			m_nSmallRoleId = DataIn.GetUInt();
			m_coupleData = DataIn.GetUInt();
			m_marriageData = DataIn.GetUInt();
			m_blessingValue = DataIn.GetUInt();
			m_rankId = DataIn.GetInt();
			m_intimacy = DataIn.GetInt();
			m_loveDeclaration = DataIn.GetPerfixString();
		}
	}
}
