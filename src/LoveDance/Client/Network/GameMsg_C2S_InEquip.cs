/*
 * Client request that sends the room type as one byte. GameMsg_C2S_OutEquip has exactly the same
 * body layout.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_C2S_InEquip : GameMsgBase
    {
        public byte m_nRoomType = 0;

        public GameMsg_C2S_InEquip()
            : base((int)GameMsgType.MSG_C2S_InEquip)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRoomType);

            return true;
        }
    }
}
