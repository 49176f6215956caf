namespace LoveDance.Client.Logic.Mall
{
	/// <summary>
	/// The state, title and seconds left (to the start, or to the end while on sale) of the group
	/// buying and of the limited edition sale.
	/// </summary>
	public static class MallSpecialData
	{
		public static byte m_GroupBuyingState = (byte)GroupBuyingState.None;
		public static string m_GroupBuyingTitle = string.Empty;
		public static float m_GroupBuyingCD = 0f;
		public static byte m_LimitedEditionState = (byte)GroupBuyingState.None;
		public static string m_LimitedEditionTitle = string.Empty;
		public static float m_LimitedEditionCD = 0f;

		public static void UpdateCDTime(float deltaTime)
		{
			if (m_GroupBuyingCD > 0f)
			{
				m_GroupBuyingCD -= deltaTime;
			}
			if (m_LimitedEditionCD > 0f)
			{
				m_LimitedEditionCD -= deltaTime;
			}
		}

		public static void ClearMallSpecialData()
		{
			m_GroupBuyingState = (byte)GroupBuyingState.None;
			m_GroupBuyingTitle = string.Empty;
			m_GroupBuyingCD = 0f;
			m_LimitedEditionState = (byte)GroupBuyingState.None;
			m_LimitedEditionTitle = string.Empty;
			m_LimitedEditionCD = 0f;
		}
	}
}
