/*
 * Decodes the ID of a role that left the wedding room as one uint into m_QuitPlayerId; CreateMsg
 * returns a new undecoded instance.
 */
namespace LoveDance.Client.Network.Wedding
{
	/// <summary>
	/// A role left the wedding room.
	/// </summary>
	public class GameMsg_S2C_QuitWeddingPlayer : GameMsgBase
	{
		public uint m_QuitPlayerId = 0;

		public GameMsg_S2C_QuitWeddingPlayer()
			: base((int)GameMsgType.MSG_S2C_QuitWeddingPlayer)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_QuitPlayerId = DataIn.GetUInt();

			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_QuitWeddingPlayer();
		}
	}
}
