/*
 * Reports the client's loading progress when a room starts as the single byte m_nRate, so values
 * must fit in 0 to 255.
 */
namespace LoveDance.Client.Network.Room
{
    public class GameMsg_C2S_LoadingStartRoomProgress : GameMsgBase
    {
        public byte m_nRate = 0;

        public GameMsg_C2S_LoadingStartRoomProgress()
            : base((int)GameMsgType.MSG_C2S_LoadingStartRoomProgress)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRate);

            return true;
        }
    }
}
