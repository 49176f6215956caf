/*
 * Client request for a festival gift, chosen by a one-byte index from 0 to 255 that makes up the
 * whole body.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_C2S_GetFestivalGift : GameMsgBase
    {
        public byte m_Index = 0;

        public GameMsg_C2S_GetFestivalGift()
            : base((int)GameMsgType.MSG_C2S_GetFestivalGift)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_Index);

            return true;
        }
    }
}
