/*
 * Decodes a departure notice whose payload is the leaving role's uint id, stored in
 * m_QuitPlayerId; doDecode always returns true.
 */
namespace LoveDance.Client.Network.Studio
{
	/// <summary>
	/// A role left the studio.
	/// </summary>
	public class GameMsg_S2C_QuitStudioPlayer : GameMsgBase
	{
		public uint m_QuitPlayerId = 0;

		public GameMsg_S2C_QuitStudioPlayer()
			: base((int)GameMsgType.MSG_S2C_QuitStudioPlayer)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_QuitPlayerId = DataIn.GetUInt();

			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_QuitStudioPlayer();
		}
	}
}
