// Stand-in of the game server: the requests of the constellation match, encounters, heart-beat friends, the
// live room and the lantern (each job's handlers and state in its own file beside this one).
using LoveDance.Client.Network;

namespace GameServer
{
    public partial class Session
    {
        static partial void AddMeetingRequests()
        {
            Add(GameMsgType.MSG_C2S_EnterConstellationLobby, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_EnterConstellationLobby), (s, m) => s.OnEnterConstellationLobby());
            Add(GameMsgType.MSG_C2S_QuitConstellationLobby, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_QuitConstellationLobby), (s, m) => s.m_World.QuitConstellationLobby(s.Role));
            Add(GameMsgType.MSG_C2S_SendAnswer, () => new GameMsg_C2S_SendAnswer(), (s, m) => s.OnSendAnswer((GameMsg_C2S_SendAnswer)m));
        }
    }
}
