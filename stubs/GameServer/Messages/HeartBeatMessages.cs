// Stand-in of the game server: its side of the heart-beat match's messages, decoded as the client's doEncode
// writes them.
using LoveDance.Client.Network;

namespace GameServer
{
    public class GameMsg_C2S_SelectPartner : GameMsgBase
    {
        public uint m_PartnerID;

        public GameMsg_C2S_SelectPartner()
            : base((int)GameMsgType.MSG_C2S_SelectPartner)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_PartnerID = DataIn.GetUInt();
            return true;
        }
    }
}
