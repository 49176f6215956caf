namespace LoveDance.Client.Network.Studio
{
	/// <summary>
	/// Open a studio of a kind (StudioType, or a special theme's StudioThemeTableIndex).
	/// </summary>
	public class GameMsg_C2S_CreateStudio : GameMsgBase
	{
		public ushort m_nStudioType = 0;

		public GameMsg_C2S_CreateStudio()
			: base((int)GameMsgType.MSG_C2S_CreateStudio)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUShort(m_nStudioType);

			return true;
		}
	}
}
