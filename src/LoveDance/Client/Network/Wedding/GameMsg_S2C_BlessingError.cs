namespace LoveDance.Client.Network.Wedding
{
	/// <summary>
	/// A blessing of the wedding failed; m_errorCode says why.
	/// </summary>
	public class GameMsg_S2C_BlessingError : GameMsgBase
	{
		public byte m_errorCode = 0;

		public GameMsg_S2C_BlessingError()
			: base((int)GameMsgType.MSG_S2C_BlessingError)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_errorCode = DataIn.GetByte();

			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_BlessingError();
		}
	}
}
