namespace LoveDance.Client.Network.Divorce
{
	/// <summary>
	/// The divorce scene may be entered: who is in it and the divorce's steps.
	/// </summary>
	public class GameMsg_S2C_EnterDivorceAnimationSuc : GameMsgBase
	{
		public DivorceRoomInfo m_DivorceRoom = new DivorceRoomInfo();

		public GameMsg_S2C_EnterDivorceAnimationSuc()
			: base((int)GameMsgType.MSG_S2C_EnterDivorceAnimationSuc)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_DivorceRoom.doDecode(DataIn);

			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_EnterDivorceAnimationSuc();
		}
	}
}
