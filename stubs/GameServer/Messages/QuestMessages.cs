// Stand-in of the game server: its side of the missions' requests (the replies are written in Quests.cs as the
// client's doDecode reads them).
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace GameServer
{
    /// <summary>
    /// The quests whose states the client asks for.
    /// </summary>
    public class GameMsg_C2S_GetQuestState : GameMsgBase
    {
        public readonly List<ushort> m_QuestIDs = new List<ushort>();

        public GameMsg_C2S_GetQuestState()
            : base((int)GameMsgType.MSG_C2S_GetQuestState)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                m_QuestIDs.Add(DataIn.GetUShort());
            }
            return true;
        }
    }
}
