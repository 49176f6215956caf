namespace LoveDance.Client.Network.Player
{
	/// <summary>
	/// The answer to a change of name (m_nRes, a ChangeRoleNameRes; 0: done): whose name and the new one.
	/// </summary>
	public class GameMsg_S2C_ChangeRoleName : GameMsgBase
	{
		public int m_nRes = 0;
		public uint m_nRoleId = 0;
		public string m_str = string.Empty;

		public GameMsg_S2C_ChangeRoleName()
			: base((int)GameMsgType.MSG_S2C_ChangePlayerNameResult)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nRes = DataIn.GetInt();
			m_nRoleId = DataIn.GetUInt();
			m_str = DataIn.GetPerfixString();

			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_ChangeRoleName();
		}
	}
}
