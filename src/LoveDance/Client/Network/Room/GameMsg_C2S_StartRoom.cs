using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// The host starts the song of the room.
    /// </summary>
    public class GameMsg_C2S_StartRoom : GameMsgBase
    {
        public byte m_nRoomType = 0;

        public GameMsg_C2S_StartRoom()
            : base((int)GameMsgType.MSG_C2S_StartRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRoomType);

            return true;
        }
    }
}
