/*
 * Client request reporting a position as two floats, x then y. Both default to 0 when the caller
 * sets neither.
 */
namespace LoveDance.Client.Network
{
    public class GameMsg_C2S_UpdateLBSPositon : GameMsgBase
    {
        public float m_fX = 0;
        public float m_fY = 0;

        public GameMsg_C2S_UpdateLBSPositon()
            : base((int)GameMsgType.MSG_C2S_UpdateLBSPositon)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutFloat(m_fX);
            DataOut.PutFloat(m_fY);

            return true;
        }
    }
}
