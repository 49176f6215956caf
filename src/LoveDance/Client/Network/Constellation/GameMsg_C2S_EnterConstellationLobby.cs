namespace LoveDance.Client.Network.Constellation
{
	/// <summary>
	/// Enter the constellation lobby.
	/// </summary>
	public class GameMsg_C2S_EnterConstellationLobby : GameMsgBase
	{
		public GameMsg_C2S_EnterConstellationLobby()
			: base((int)GameMsgType.MSG_C2S_EnterConstellationLobby)
		{
		}
	}
}
