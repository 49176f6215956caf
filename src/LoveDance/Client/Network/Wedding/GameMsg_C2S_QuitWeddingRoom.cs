/*
 * Encodes the quit request as one byte holding m_HallId.
 */
using LoveDance.Client.Common;

namespace LoveDance.Client.Network.Wedding
{
	/// <summary>
	/// Leave the wedding room, to m_HallId.
	/// </summary>
	public class GameMsg_C2S_QuitWeddingRoom : GameMsgBase
	{
		public EWeddingRoomQuitTo m_HallId = EWeddingRoomQuitTo.QuitTo_None;

		public GameMsg_C2S_QuitWeddingRoom()
			: base((int)GameMsgType.MSG_C2S_QuitWeddingRoom)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			// The enum is cast to byte, so only values up to 255 are sent intact; if m_HallId is
			// left at QuitTo_None, that value is what is sent.
			DataOut.PutByte((byte)m_HallId);

			return true;
		}
	}
}
