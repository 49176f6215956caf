// Stand-in of the game server: its side of the message box's info center (news and social messages).
// Requests are decoded as the client's doEncode writes them, replies encoded as the client's doDecode reads them.
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace GameServer
{
    public class GameMsg_C2S_InfoCenterGetIDRes : GameMsgBase
    {
        public readonly List<uint> m_listIDs = new List<uint>();

        public GameMsg_C2S_InfoCenterGetIDRes()
            : base((int)GameMsgType.MSG_C2S_InfoCenterGetIDRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                m_listIDs.Add(DataIn.GetUInt());
            }
            return true;
        }
    }
}
