// Stand-in of the game server: the medal requests, decoded as the client's doEncode writes them.
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace GameServer
{
    /// <summary>
    /// Medal ids: a ushort count and the ids (GameMsg_C2S_GetMedalInfo), or one id (wearing or taking a
    /// medal).
    /// </summary>
    public class GameMsg_C2S_MedalIds : GameMsgBase
    {
        public readonly List<int> m_Ids = new List<int>();

        public GameMsg_C2S_MedalIds(GameMsgType msgType)
            : base((int)msgType)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            int count = m_nMsgType == (ushort)GameMsgType.MSG_C2S_GetMedalInfo ? DataIn.GetUShort() : 1;
            for (int i = 0; i < count; ++i)
            {
                m_Ids.Add(DataIn.GetInt());
            }
            return true;
        }
    }
}
