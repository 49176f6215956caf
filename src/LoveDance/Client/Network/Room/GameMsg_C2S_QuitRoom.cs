namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// m_nQuitTo is where the role goes after leaving (RoomQuitTo).
    /// </summary>
    public class GameMsg_C2S_QuitRoom : GameMsgBase
    {
        public byte m_nQuitTo = 0;

        public GameMsg_C2S_QuitRoom()
            : base((int)GameMsgType.MSG_C2S_QuitRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nQuitTo);

            return true;
        }
    }
}
