// Stand-in of the game server: its side of the pets' and dance groups' messages. A request keeps its body, which
// its handler reads in the order the client's doEncode writes it; a reply (GameMsg_S2C_Body) is written by its
// sender in the order the client's doDecode reads it.
using LoveDance.Client.Network;

namespace GameServer
{
    public class GameMsg_C2S_Body : GameMsgBase
    {
        public NetReadBuffer In;

        public GameMsg_C2S_Body(GameMsgType msgType)
            : base((int)msgType)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            In = DataIn;
            return true;
        }
    }
}
