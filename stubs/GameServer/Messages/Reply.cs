// Stand-in of the game server: a reply whose body its builder writes (the builders of each area's
// messages, in the order the client's doDecode reads).
using LoveDance.Client.Network;

namespace GameServer
{
    public class Reply : GameMsgBase
    {
        public readonly NetWriteBuffer Body = new NetWriteBuffer();

        public Reply(GameMsgType msgType)
            : base((int)msgType)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBytes(Body.ToArray());
            return true;
        }
    }
}
