namespace LoveDance.Client.Network.Wedding
{
	/// <summary>
	/// A blessing of the wedding failed; m_errorCode is the key of the tip that says why.
	/// </summary>
	public class GameMsg_S2C_BlessingError : GameMsgBase
	{
		public string m_errorCode = string.Empty;

		public GameMsg_S2C_BlessingError()
			: base((int)GameMsgType.MSG_S2C_BlessingError)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_errorCode = DataIn.GetPerfixString();

			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_BlessingError();
		}
	}
}
