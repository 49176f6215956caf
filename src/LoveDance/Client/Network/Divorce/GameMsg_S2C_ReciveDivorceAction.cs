namespace LoveDance.Client.Network.Divorce
{
	/// <summary>
	/// A new step of the divorce, with the divorce's state and signatures after it.
	/// </summary>
	public class GameMsg_S2C_ReciveDivorceAction : GameMsgBase
	{
		public byte m_DivorceState = 0;
		public bool m_MaleHasSign = false;
		public bool m_FemaleHasSign = false;
		public DivorceActionInfo m_ActInfo = null;

		public GameMsg_S2C_ReciveDivorceAction()
			: base((int)GameMsgType.MSG_S2C_ReciveDivorceAction)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_DivorceState = DataIn.GetByte();
			m_MaleHasSign = DataIn.GetBool();
			m_FemaleHasSign = DataIn.GetBool();
			m_ActInfo = new DivorceActionInfo();
			m_ActInfo.DoDecode(DataIn);

			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_ReciveDivorceAction();
		}
	}
}
