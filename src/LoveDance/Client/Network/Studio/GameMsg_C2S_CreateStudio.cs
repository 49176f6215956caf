namespace LoveDance.Client.Network.Studio
{
	/// <summary>
	/// Open a studio of a kind (StudioType).
	/// </summary>
	public class GameMsg_C2S_CreateStudio : GameMsgBase
	{
		public byte m_nStudioType = 0;

		public GameMsg_C2S_CreateStudio()
			: base((int)GameMsgType.MSG_C2S_CreateStudio)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutByte(m_nStudioType);

			return true;
		}
	}
}
