namespace LoveDance.Client.Network.Player
{
	/// <summary>
	/// The answer to a change of constellation (m_nRes, an ENChangeConstellationResult).
	/// </summary>
	public class GameMsg_S2C_ChangeConstellationRes : GameMsgBase
	{
		public byte m_nRes = 0;

		public GameMsg_S2C_ChangeConstellationRes()
			: base((int)GameMsgType.MSG_S2C_ChangeConstellationRes)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nRes = DataIn.GetByte();

			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_ChangeConstellationRes();
		}
	}
}
