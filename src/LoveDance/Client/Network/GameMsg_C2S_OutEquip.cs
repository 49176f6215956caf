/*
 * A client-to-server message whose whole body is m_nRoomType, written as one byte.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_C2S_OutEquip : GameMsgBase
    {
        /// <summary>
        /// Being a byte, only values 0 to 255 can be sent.
        /// </summary>
        public byte m_nRoomType = 0;

        public GameMsg_C2S_OutEquip()
            : base((int)GameMsgType.MSG_C2S_OutEquip)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRoomType);

            return true;
        }
    }
}
