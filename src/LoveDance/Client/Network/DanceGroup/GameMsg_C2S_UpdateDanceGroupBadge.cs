/*
 * Client request carrying a group badge number; doEncode writes m_nBadge as the single unsigned
 * 16-bit field of the payload.
 */
namespace LoveDance.Client.Network.DanceGroup
{
    public class GameMsg_C2S_UpdateDanceGroupBadge : GameMsgBase
    {
        public ushort m_nBadge = 0;

        public GameMsg_C2S_UpdateDanceGroupBadge()
            : base((int)GameMsgType.MSG_C2S_UpdateDanceGroupBadge)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nBadge);

            return true;
        }
    }
}
