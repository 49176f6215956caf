using LoveDance.Client.Common;

namespace LoveDance.Client.Network.Amusement
{
	/// <summary>
	/// Leave the amusement room, to the hall m_HallId (RoomQuitToOther).
	/// </summary>
	public class GameMsg_C2S_QuitAmusementRoom : GameMsgBase
	{
		public RoomQuitToOther m_HallId = RoomQuitToOther.Unknown;

		public GameMsg_C2S_QuitAmusementRoom()
			: base((int)GameMsgType.MSG_C2S_QuitAmusementRoom)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutByte((byte)m_HallId);

			return true;
		}
	}
}
