namespace LoveDance.Client.Network.TimeEgg
{
	/// <summary>
	/// A time egg the role buried with a partner in an amusement scene. m_EndTime is the seconds left
	/// until it can be opened (0 or less: it can be opened); OnFinish gets the time left each time
	/// the countdown's second changes, and 0 when it runs out.
	/// </summary>
	public class TimeEggInfo
	{
		public uint m_EggID = 0;
		public byte m_AmusementSceneID = 0;
		public uint m_CoupleRoleID = 0;
		public string m_CoupleRoleName = string.Empty;
		public float m_EndTime = 0f;

		public event System.Action<float> OnFinish;

		public void doDecode(NetReadBuffer DataIn)
		{
			m_EggID = DataIn.GetUInt();
			m_AmusementSceneID = DataIn.GetByte();
			m_CoupleRoleID = DataIn.GetUInt();
			m_CoupleRoleName = DataIn.GetPerfixString();
			m_EndTime = DataIn.GetUInt();
		}

		/// <summary>
		/// Counts the time down by deltaTime.
		/// </summary>
		public void Update(float deltaTime)
		{
			if (m_EndTime <= 0)
			{
				return;
			}
			int lastSecond = (int)m_EndTime;
			m_EndTime -= deltaTime;
			if (m_EndTime <= 0)
			{
				m_EndTime = 0;
			}
			if (((int)m_EndTime != lastSecond || m_EndTime <= 0) && OnFinish != null)
			{
				OnFinish(m_EndTime);
			}
		}
	}
}
