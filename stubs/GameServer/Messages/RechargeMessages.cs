// Stand-in of the game server: the requests of recharge and VIP, the handbook and cloth effects, read in the
// order the client's doEncode writes them.
using LoveDance.Client.Network;

namespace GameServer
{
    /// <summary>
    /// A request of one uint (the card of GameMsg_C2S_RequestBuyVip, the cloth of GameMsg_C2S_RequestCostumePersonalInfo).
    /// </summary>
    public class GameMsg_C2S_UInt : GameMsgBase
    {
        public uint m_nValue;

        public GameMsg_C2S_UInt(GameMsgType msgType)
            : base((int)msgType)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nValue = DataIn.GetUInt();
            return true;
        }
    }
}
