using System.Collections.Generic;
using System.IO;
using System.Linq;
using LoveDance.Client.Common;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Constellation;
using LoveDance.Client.Network.Encounter;
using LoveDance.Client.Network.Friend;
using LoveDance.Client.Network.Lantern;
using LoveDance.Client.Network.Notice;
using LoveDance.Client.Network.Player;
using LoveDance.Client.Network.Room;
using UnityEngine;
using Xunit;
using static Journey;

/// <summary>
/// The constellation match, encounters, heart-beat friends, the live room and the lantern, from the start
/// against the game server stand-in; a Peer is the other role.
/// </summary>
public class MeetingTests
{
    /// <summary>
    /// A role waits in the constellation lobby; the player enters it, is matched with that role, answers
    /// the three questions and sees who its partner is, its constellation and how well the two fit (Aquarius
    /// and Leo, six signs apart); then the two are in one constellation room.
    /// </summary>
    [Fact]
    public void TheConstellationLobbyMatchesTwoRolesWhoAnswerItsQuestions()
    {
        try
        {
            EnterWorld("Stella");
            using (Peer leo = new Peer("Leo"))
            {
                leo.Send(new GameMsg_C2S_ChangeConstellation { m_szYear = "2000", m_szMonth = "8", m_szDay = "1" });
                leo.Send(new GameMsg_C2S_EnterConstellationLobby());
                // the role waits in the lobby before the player comes
                leo.Receive(GameMsgType.MSG_S2C_EnterConstellationLobbySuc);
                CloseSignin();
                Do("press World OnConstellationClick");
                Assert.True(WaitForText("m_CountLabel  label \"2/3\""), Show("UI_ConstellationLobby"));
                Assert.True(WaitForText("question/question  label \"Where would you go on a first date?\""), Show("UI_ConstellationLobby"));
                Do("click UI_ConstellationLobby/question/A");
                Do("click UI_ConstellationLobby/question/C");
                Do("click UI_ConstellationLobby/question/B");
                Assert.True(WaitForText("m_MatchUI/m_otherName  label \"Leo\""), Show("UI_ConstellationLobby"));
                Assert.Contains("m_MatchUI/m_otherConstellation  label \"Leo\"", Show("UI_ConstellationLobby"));
                Assert.Contains("m_MatchUI/m_matchRateShi  sprite zudui_shuzi_5", Show("UI_ConstellationLobby"));
                ConstellationMatchSucInfo match = leo.Receive<GameMsg_S2C_ConstellationMatchSuc>(GameMsgType.MSG_S2C_ConstellationMatchSuc).m_cMatchSucInfo;
                Assert.Equal("Stella", match.m_strRoleName);
                Assert.Equal(52, match.m_nMatchRate);
                leo.Send(new GameMsg_C2S_EnterConstellationRoom());
                Assert.True(WaitForText("m_GuestCount  label \"2/8\""), Show());
            }
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The lantern from the world: a friend to give vitality to, the themed plot's zone and its stages from
    /// res/Data/LanternStage.txt, a stage's information; a stage that takes more vitality than the role has is
    /// refused.
    /// </summary>
    [Fact]
    public void TheLanternShowsAZonesStagesAndRefusesAStageWithoutTheVitality()
    {
        try
        {
            EnterWorld("Lumi");
            CloseSignin();
            using (Peer taper = new Peer("Taper"))
            {
                BefriendPeer(taper);
            }
            Do("press World OnLanternClick");
            Assert.True(WaitFor("UI_LanternWorld/m_VitControl/VitIcon"), Show());
            Do("press UI_LanternWorld/m_VitControl/VitIcon OnClick");
            Assert.True(WaitForText("m_LblInfo  label \"Give Taper vitality.\""), Show("UI_LanternWorld/m_VitControl"));
            Do("press UI_LanternWorld OnClickThemedAreaBtn");
            Assert.True(WaitFor("UI_LanternWorld/m_LanternSection/Zone1"), Show("UI_LanternWorld"));
            Assert.Contains("m_LblCrystal  label \"10/30\"", Show("UI_LanternWorld"));
            Do("click UI_LanternWorld/m_LanternSection/Zone1");
            Assert.True(WaitForText("m_LabelStageName  label \"Flower Fair\""), Show("UI_LanternZone"));
            Do("click Stage(Clone)/m_StageBtn");
            Assert.True(WaitForText("m_StageSong  label \"Festival Drums\""), Show("UI_LanternZone"));
            Do("click UI_LanternZone/m_StageInfo/NextBtn");
            Assert.True(WaitForText("This stage takes 20 vitality"), Show());
            Assert.Null(TextScreen.Find("UI_LanternHelpProp"));
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// An encounter from the festival window: a role of the other sex asks for one too, the two are put in
    /// an encounter room and the player is taken to its stage.
    /// </summary>
    [Fact]
    public void AnEncounterPutsTwoRolesOfTheOtherSexInItsRoom()
    {
        try
        {
            EnterWorld("Eve");
            using (Peer adam = new Peer("Adam"))
            {
                adam.Send(new GameMsg_C2S_RequestEncounterMatch());
                CloseSignin();
                Do("press World OnXuliangClick");
                Assert.True(WaitFor("UI_ActivityXuliang"), Show());
                Do("press UI_ActivityXuliang OnGotoEncounterClickEvent");
                Assert.True(WaitFor("UI_EncounterStart/m_AllUI/BackBtn"), Show());
                // the role whose request came first is listed first: the two requests race, so their order is not the point
                List<string> guests = adam.Receive<GameMsg_S2C_RequestEncounterMatchSuc>(GameMsgType.MSG_S2C_RequestEncounterMatchSuc).m_RoomInfo.m_GuestList.ConvertAll(g => g.m_RoleName);
                guests.Sort();
                Assert.Equal(new[] { "Adam", "Eve" }, guests);
            }
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// A main stage played from its zone: its rhythm song tapped on the first beat reaches the target, the score
    /// window shows the win and its rewards (the stage's item and a sweep ticket) and the story after the stage is
    /// told; the ticket then sweeps a themed stage, which gives that stage's rewards.
    /// </summary>
    [Fact]
    public void ALanternStageWonGivesASweepTicketThatSweepsAThemedStage()
    {
        try
        {
            EnterWorld("Lantha");
            CloseSignin();
            Do("press World OnLanternClick");
            Assert.True(WaitFor("UI_LanternWorld/MainPlotBtn"), Show());
            Do("press UI_LanternWorld OnClickMainPlotBtn");
            Assert.True(WaitFor("UI_LanternWorld/m_LanternSection/Zone1"), Show("UI_LanternWorld"));
            Do("click UI_LanternWorld/m_LanternSection/Zone1");
            Assert.True(WaitFor("UI_LanternStory/SkipBtn"), Show());
            Do("press UI_LanternStory OnClickSkipBtn");
            Assert.True(WaitForText("m_LabelStageName  label \"Lake Shore\""), Show());
            Do("click Stage(Clone)/m_StageBtn");
            Assert.True(WaitForText("m_StageSong  label \"First Step\""), Show("UI_LanternZone"));
            Do("click UI_LanternZone/m_StageInfo/NextBtn");
            Assert.True(WaitFor("UI_LanternHelpProp/StartBtn"), Show());
            Do("press UI_LanternHelpProp OnClickStartBtn");
            Assert.True(EngineHost.RunUntil(delegate { return CMatchBase.Current != null && CMatchBase.Current.IsStart; }, 20f), Show());
            Assert.True(EngineHost.RunUntil(delegate { return CMatchBase.Current.CurrentTime >= 2.97f; }, 20f), Show());
            Do("click RhythmMatch(Clone)/Touch");
            Assert.True(WaitForText("m_NameLabel  label \"Sweep Ticket\"", 30f), Show());
            Assert.Contains("m_MyScore  label \"500\"", Show("UI_LanternStageScore"));
            Do("press UI_LanternStageScore OnClickCloseBtn");
            Assert.True(WaitForText("The first lantern of the shore is alight!"), Show());
            Do("press UI_LanternStory OnClickSkipBtn");
            Assert.True(WaitFor("UI_LanternZone/ReturnBtn"), Show());
            Do("press UI_LanternZone OnClickReturnBtn");
            Do("press UI_LanternWorld OnClickThemedAreaBtn");
            Assert.True(WaitForText("m_LblZones  label \"Spring Festival"), Show("UI_LanternWorld"));
            Do("click UI_LanternWorld/m_LanternSection/Zone1");
            Assert.True(WaitForText("m_LabelStageName  label \"Flower Fair\""), Show());
            Do("click Stage(Clone)#2/m_StageBtn");
            Assert.True(WaitForText("m_LblSweepTicket  label \"Sweep tickets: 1\""), Show("UI_LanternZone"));
            Do("click UI_LanternZone/m_StageInfo/m_StageSweep/m_BtnSweep");
            Assert.True(WaitForText("m_LblSweepTicket  label \"Sweep tickets: 0\""), Show("UI_LanternZone"));
            Assert.Contains("m_OtherLabel  label \"x120\"", Show("UI_LanternZone/m_SweepReward"));
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The lantern's friends are the role's friends: vitality a friend gives waits in the other's list until it
    /// is taken, once.
    /// </summary>
    [Fact]
    public void VitalityAFriendGivesWaitsUntilTakenOnce()
    {
        using (Peer wick = new Peer("Wick"))
        using (Peer wax = new Peer("Wax"))
        {
            wick.Send(new GameMsg_C2S_SendFriendApply { m_nRoleID = wax.RoleID });
            wax.Receive(GameMsgType.MSG_S2C_FriendApplication);
            wax.Send(new GameMsg_C2S_AcceptApplication { m_nRoleID = wick.RoleID });
            wick.Receive(GameMsgType.MSG_S2C_NotifyHasBeenAccepted);
            wick.Send(new GameMsg_C2S_GiveVitToFriend { m_SendIdList = { wax.RoleID } });
            Assert.Equal("Wick", wax.Receive<GameMsg_S2C_GiveVitToFriendNotice>(GameMsgType.MSG_S2C_GiveVitToFriendNotice).m_RoleName);
            wax.Send(new GameMsg_C2S_GetFriendContactInfo());
            LanternVitFriendInfo giver = wax.Receive<GameMsg_S2C_GetFriendContactInfoResult>(GameMsgType.MSG_S2C_GetFriendContactInfoResult).m_FriendList[0];
            Assert.Equal(wick.RoleID, giver.m_nFriendRoleID);
            Assert.Equal(2, giver.m_nGetVitNum);
            wax.Send(new GameMsg_C2S_GetVitFromFrined { m_AcceptIdList = { wick.RoleID } });
            Assert.Equal(new[] { wick.RoleID }, wax.Receive<GameMsg_S2C_GetVitFromFrined>(GameMsgType.MSG_S2C_GetVitFromFrined).m_AcceptSucIdList);
            Assert.Equal(12, wax.Receive<GameMsg_S2C_CrystalRecover>(GameMsgType.MSG_S2C_CrystalRecover).m_CurCrystal);
            wax.Send(new GameMsg_C2S_GetVitFromFrined { m_AcceptIdList = { wick.RoleID } });
            Assert.Contains(wick.RoleID, wax.Receive<GameMsg_S2C_GetVitFromFrined>(GameMsgType.MSG_S2C_GetVitFromFrined).m_AcceptFailIdDic.Keys);
        }
    }

    /// <summary>
    /// When every dancer of a heart-beat room has ended the song each chooses a partner; two who chose each
    /// other make a team, the one left the other, each team gets its marks and the two are offered as friends.
    /// </summary>
    [Fact]
    public void HeartBeatDancersWhoChooseEachOtherMakeATeamAndAreOfferedAsFriends()
    {
        using (Peer romeo = new Peer("Romeo"))
        using (Peer julia = new Peer("Julia", 2))
        using (Peer paris = new Peer("Paris"))
        {
            string stage = Path.Combine(Application.dataPath, "Data", "Stage", "Mode5.txt");
            bool made = !File.Exists(stage);
            if (made)
            {
                File.Copy(Path.Combine(Application.dataPath, "Data", "Stage", "Mode6.txt"), stage);
            }
            try
            {
                romeo.Send(new GameMsg_C2S_CreateRoom { m_strRoomName = "Balcony", m_nRoomType = (byte)CreateRoomType.Normal });
                uint roomID = romeo.Receive<GameMsg_S2C_CreateRoomSuc>(GameMsgType.MSG_S2C_CreateRoomSuc).m_RoomInfo.m_nRoomID;
                foreach (Peer guest in new[] { julia, paris })
                {
                    guest.Send(new GameMsg_C2S_EnterRoom { m_nRoomID = roomID });
                    guest.Receive(GameMsgType.MSG_S2C_CreateRoomSuc);
                    guest.Send(new GameMsg_C2S_ChangeRoleRoomState { m_RoomType = (byte)CreateRoomType.Normal, m_nRoleRoomState = (byte)RoleRoomState.Ready });
                    // each connection is served on its own: the host starts once it has seen the guest ready
                    romeo.Receive(GameMsgType.MSG_S2C_ChangeRoleRoomStateSuc);
                }
                romeo.Send(new GameMsg_C2S_ChangeMusicInfo { m_nScene = 1, m_nMusic = 1, m_nMode = (byte)SongMode.HeartBeat, m_nLevel = 1 });
                romeo.Send(new GameMsg_C2S_StartRoom());
                foreach (Peer dancer in new[] { romeo, julia, paris })
                {
                    dancer.Receive(GameMsgType.MSG_S2C_PrepareRoom);
                    dancer.Send(new GameMsg_C2S_LoadingStartRoomProgress { m_nRate = 100 });
                }
                romeo.Send(new GameMsg_C2S_ReportRoundMark { m_nRound = 1, m_nMark = 800, m_lstRoundRank = { (byte)BeatResultRank.Perfect } });
                foreach (Peer dancer in new[] { romeo, julia, paris })
                {
                    dancer.Send(new GameMsg_C2S_EndRoom());
                }
                julia.Send(new GameMsg_C2S_SelectPartner { m_PartnerID = paris.RoleID + 100 });
                julia.Send(new GameMsg_C2S_SelectPartner { m_PartnerID = romeo.RoleID });
                romeo.Send(new GameMsg_C2S_SelectPartner { m_PartnerID = julia.RoleID });
                paris.Send(new GameMsg_C2S_SelectPartner { m_PartnerID = julia.RoleID });

                List<HeartBeatTeamInfo> teams = julia.Receive<GameMsg_S2C_EndToSelectPartner>(GameMsgType.MSG_S2C_EndToSelectPartner).m_HBTeamInfo;
                Assert.True(teams[0].m_SelectEachOther);
                Assert.Equal(new[] { romeo.RoleID, julia.RoleID }.OrderBy(id => id), teams[0].m_TeamMember.OrderBy(id => id));
                Assert.Equal(new[] { paris.RoleID }, teams[1].m_TeamMember);
                Assert.False(teams[1].m_SelectEachOther);
                HeartBeatMarkInfo left = julia.Receive<GameMsg_S2C_EndRoomSuc>(GameMsgType.MSG_S2C_EndRoomSuc).m_HeartBeatMarkInfo[0];
                Assert.Equal(800, left.m_HeartBeatTeamMark);
                Assert.Equal(2, left.m_HeartBeatMark);
                Assert.Equal("Romeo", julia.Receive<GameMsg_S2C_HeartBeatMakeFriend>(GameMsgType.MSG_S2C_HeartBeatMakeFriend).m_PartnerName);
                Assert.Equal("Julia", romeo.Receive<GameMsg_S2C_HeartBeatMakeFriend>(GameMsgType.MSG_S2C_HeartBeatMakeFriend).m_PartnerName);
            }
            finally
            {
                if (made)
                {
                    File.Delete(stage);
                }
            }
        }
    }
}
