namespace LoveDance.Client.Network.Studio
{
	/// <summary>
	/// The studio closes soon (m_NotifyType) or has closed; m_Time is the seconds it has left.
	/// </summary>
	public class GameMsg_S2C_NotifyStudioSoonClose : GameMsgBase
	{
		public NotifyStudioSoonCloseType m_NotifyType = NotifyStudioSoonCloseType.OneDayBeforeClose;
		public int m_Time = 0;

		public GameMsg_S2C_NotifyStudioSoonClose()
			: base((int)GameMsgType.MSG_S2C_NotifyStudioSoonClose)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_NotifyType = (NotifyStudioSoonCloseType)DataIn.GetByte();
			m_Time = DataIn.GetInt();

			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_NotifyStudioSoonClose();
		}
	}
}
