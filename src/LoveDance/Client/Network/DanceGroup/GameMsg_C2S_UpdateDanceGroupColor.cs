/*
 * Client request carrying a group color number; doEncode writes m_nColor as the payload's only
 * field, an unsigned 16-bit value.
 */
namespace LoveDance.Client.Network.DanceGroup
{
    public class GameMsg_C2S_UpdateDanceGroupColor : GameMsgBase
    {
        public ushort m_nColor = 0;

        public GameMsg_C2S_UpdateDanceGroupColor()
            : base((int)GameMsgType.MSG_C2S_UpdateDanceGroupColor)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nColor);

            return true;
        }
    }
}
