namespace LoveDance.Client.Network.Couple
{
	/// <summary>
	/// A couple request shown in the accept window: a request from the role (m_IsResult false), or the
	/// answer to the player's own request (whether agreed, and the reason of a refusal).
	/// </summary>
	public class CoupleApplyResData
	{
		public bool m_IsResult = false;
		public uint m_RoleId = 0;
		public string m_RoleName = string.Empty;
		public bool m_IsAgree = false;
		public string m_Reason = string.Empty;
	}
}
