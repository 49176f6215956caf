namespace LoveDance.Client.Network.Studio
{
	/// <summary>
	/// m_ErrorType is a TryEnterMyStudioError; the tip key is built from its name.
	/// </summary>
	public class GameMsg_S2C_TryEnterMyStudioFail : GameMsgBase
	{
		public byte m_ErrorType = 0;

		public GameMsg_S2C_TryEnterMyStudioFail()
			: base((int)GameMsgType.MSG_S2C_TryEnterMyStudioFail)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_ErrorType = DataIn.GetByte();

			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_TryEnterMyStudioFail();
		}
	}
}
