/*
 * Wraps one WeddingRoomPlayer: doDecode lets the instance made with the message decode itself from
 * the buffer, and CreateMsg returns a new undecoded message.
 */
namespace LoveDance.Client.Network.Wedding
{
	/// <summary>
	/// A role came into the wedding room.
	/// </summary>
	public class GameMsg_S2C_EnterWeddingPlayer : GameMsgBase
	{
		public WeddingRoomPlayer m_PlayerInfo = new WeddingRoomPlayer();

		public GameMsg_S2C_EnterWeddingPlayer()
			: base((int)GameMsgType.MSG_S2C_EnterWeddingPlayer)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_PlayerInfo.doDecode(DataIn);

			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_EnterWeddingPlayer();
		}
	}
}
