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
            Add(GameMsgType.MSG_C2S_EnterConstellationRoom, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_EnterConstellationRoom), (s, m) => s.OnEnterConstellationRoom());
            Add(GameMsgType.MSG_C2S_QuitConstellationLobby, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_QuitConstellationLobby), (s, m) => s.m_World.QuitConstellationLobby(s.Role));
            Add(GameMsgType.MSG_C2S_RequestLanternBaseInfo, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_RequestLanternBaseInfo), (s, m) => s.OnRequestLanternBaseInfo());
            Add(GameMsgType.MSG_C2S_GetFriendContactInfo, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_GetFriendContactInfo), (s, m) => s.OnGetFriendContactInfo());
            Add(GameMsgType.MSG_C2S_GiveVitToFriend, () => new GameMsg_C2S_VitFriends(GameMsgType.MSG_C2S_GiveVitToFriend), (s, m) => s.OnGiveVitToFriend((GameMsg_C2S_VitFriends)m));
            Add(GameMsgType.MSG_C2S_GetVitFromFrined, () => new GameMsg_C2S_VitFriends(GameMsgType.MSG_C2S_GetVitFromFrined), (s, m) => s.OnGetVitFromFriend((GameMsg_C2S_VitFriends)m));
            Add(GameMsgType.MSG_C2S_RequestMainStageList, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_RequestMainStageList), (s, m) => s.OnRequestLanternZones(true));
            Add(GameMsgType.MSG_C2S_RequestThemedStageList, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_RequestThemedStageList), (s, m) => s.OnRequestLanternZones(false));
            Add(GameMsgType.MSG_C2S_RequestInstanceZoneInfo, () => new GameMsg_C2S_RequestInstanceZoneInfo(), (s, m) => s.OnRequestInstanceZoneInfo((GameMsg_C2S_RequestInstanceZoneInfo)m));
            Add(GameMsgType.MSG_C2S_RequestZoneStageInfo, () => new GameMsg_C2S_RequestZoneStageInfo(GameMsgType.MSG_C2S_RequestZoneStageInfo), (s, m) => s.OnRequestZoneStageInfo((GameMsg_C2S_RequestZoneStageInfo)m));
            Add(GameMsgType.MSG_C2S_RequestLanternStory, () => new GameMsg_C2S_RequestLanternStory(), (s, m) => s.OnRequestLanternStory((GameMsg_C2S_RequestLanternStory)m));
            Add(GameMsgType.MSG_C2S_RequestEnterStage, () => new GameMsg_C2S_RequestZoneStageInfo(GameMsgType.MSG_C2S_RequestEnterStage), (s, m) => s.OnRequestEnterStage((GameMsg_C2S_RequestZoneStageInfo)m));
            Add(GameMsgType.MSG_C2S_QuickFinishParclose, () => new GameMsg_C2S_QuickFinishParclose(), (s, m) => s.OnQuickFinishParclose((GameMsg_C2S_QuickFinishParclose)m));
            Add(GameMsgType.MSG_C2S_GetVipBuyCrystalInfo, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_GetVipBuyCrystalInfo), (s, m) => s.OnGetVipBuyCrystalInfo());
            Add(GameMsgType.MSG_C2S_RequestEncounterMatch, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_RequestEncounterMatch), (s, m) => s.OnRequestEncounterMatch());
            Add(GameMsgType.MSG_C2S_CancelEncounterMatch, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_CancelEncounterMatch), (s, m) => s.m_World.CancelEncounter(s.Role));
            Add(GameMsgType.MSG_C2S_LeaveEncounterRoom, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_LeaveEncounterRoom), (s, m) => s.m_World.CancelEncounter(s.Role));
            Add(GameMsgType.MSG_C2S_SelectPartner, () => new GameMsg_C2S_SelectPartner(), (s, m) => s.OnSelectPartner((GameMsg_C2S_SelectPartner)m));
            Add(GameMsgType.MSG_C2S_SendAnswer, () => new GameMsg_C2S_SendAnswer(), (s, m) => s.OnSendAnswer((GameMsg_C2S_SendAnswer)m));
        }
    }
}
