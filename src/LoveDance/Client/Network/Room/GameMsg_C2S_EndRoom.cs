namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// A dancer's match has reached its end; m_nRoomType is the room's CreateRoomType.
    /// </summary>
    public class GameMsg_C2S_EndRoom : GameMsgBase
    {
        public byte m_nRoomType = 0;

        public GameMsg_C2S_EndRoom()
            : base((int)GameMsgType.MSG_C2S_EndRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRoomType);

            return true;
        }
    }
}
