/*
 * Builds the request to choose a partner by sending the partner's ID as one unsigned 32-bit value.
 * A 0 goes out if m_PartnerID is never set.
 */
using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Room
{
    public class GameMsg_C2S_SelectPartner : GameMsgBase
    {
        public uint m_PartnerID = 0;

        public GameMsg_C2S_SelectPartner()
            : base((int)GameMsgType.MSG_C2S_SelectPartner)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_PartnerID);

            return true;
        }
    }
}
