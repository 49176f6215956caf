using LoveDance.Client.Common;
using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Lantern;
using LoveDance.Client.Network.Room;
using UnityEngine;
using Xunit;
using static Journey;

/// <summary>
/// Each dance mode from the start: a room of one dancer chooses the mode's song and starts it; the beats come
/// with the match's clock, a touch or key at a beat scores and the others are missed; the server ranks the
/// reported marks, the results show and the room comes back, the role richer by the song's gold.
/// </summary>
public class DanceTests
{
    /// <summary>
    /// Into a new room of the lobby, the song of the mode chosen (the song window steps from rhythm to it) and
    /// started; returns when the match runs.
    /// </summary>
    static void StartSong(string roleName, int modeSteps)
    {
        LobbyTests.EnterLobby(roleName);
        Do("press UI_Lobby OnCreateBtnClick");
        Do("press UI_Lobby/CreateRoom OnConfirmClick");
        Assert.True(WaitFor("UI_Room/m_StartArea/m_StartBtn"), Show());
        Do("press UI_Room OnClickSetBtn");
        Assert.True(WaitFor("UI_MusicChoose/m_LblMode"), Show());
        for (int i = 0; i < modeSteps; i++)
        {
            Do("press UI_MusicChoose OnClickNextMode");
        }
        Do("press UI_MusicChoose OnClickConfirmBtn");
        Assert.True(EngineHost.RunUntil(delegate { return RoomData.ChoosedSongID != 0; }, 10f), Show());
        Do("press UI_Room/m_StartArea OnClickStartBtn");
        Assert.True(EngineHost.RunUntil(delegate { return CMatchBase.Current != null && CMatchBase.Current.IsStart; }, 20f), Show());
    }

    static void WaitMatchTime(float time)
    {
        Assert.True(EngineHost.RunUntil(delegate { return CMatchBase.Current.CurrentTime >= time; }, 20f), Show());
    }

    /// <summary>
    /// The results: the player's marks, its beats by rank (perfect, cool, good, bad, miss).
    /// </summary>
    static void ShowsResults(string mark, params int[] beats)
    {
        Assert.True(WaitFor("UI_Score/Rank0/m_LabelTotalPoint", 30f), Show());
        string results = Show("UI_Score");
        Assert.Contains("Rank0/m_LabelTotalPoint  label \"" + mark, results);
        string[] labels = { "m_MyPerfect", "m_MyGreat", "m_MyGood", "m_MyBad", "m_MyMiss" };
        for (int i = 0; i < beats.Length; i++)
        {
            Assert.Contains(labels[i] + "  label \"" + beats[i] + "\"", results);
        }
    }

    /// <summary>
    /// The two balls of the first traditional round tapped, the drum struck on the round's last slot.
    /// </summary>
    static void DanceTheFirstTraditionalRound(string match)
    {
        WaitMatchTime(2.1f);
        Do("click " + match + "/Balls/Ball(Clone)");
        Do("click " + match + "/Balls/Ball(Clone)#2");
        WaitMatchTime(3.47f);
        Do("click " + match + "/Drum");
    }

    static void ShowsMarks(string match)
    {
        Assert.DoesNotContain("P0/Mark  label \"0\"", Show(match + "/MarkBoard"));
    }

    /// <summary>
    /// Back in the room from the results, with the song's gold; then out of it (the room closes, leaving the lobby's
    /// list to the other tests).
    /// </summary>
    static void BackToTheRoom(int gold = 10)
    {
        Assert.True(EngineHost.RunUntil(delegate { return CommonLogicData.MainPlayer.RoleAttr.Money == gold; }, 10f));
        Do("press UI_Score OnBackClick");
        Assert.True(WaitFor("UI_Room/m_StartArea/m_StartBtn"), Show());
        Do("press UI_Room ClickLobbyBtn");
        Assert.True(WaitFor("UI_Lobby/m_PageLabel"), Show());
    }

    /// <summary>
    /// The first ball of the rhythm stage is tapped on its beat (a perfect 500), the others pass as misses.
    /// </summary>
    [Fact]
    public void RhythmScoresATapOnItsBeat()
    {
        try
        {
            StartSong("Rhythmic", 0);
            WaitMatchTime(2.97f);
            Do("click RhythmMatch(Clone)/Touch");
            Assert.Contains("P0/Mark  label \"500\"", Show("RhythmMatch(Clone)/MarkBoard"));
            ShowsResults("500", 1, 0, 0, 0, 4);
            BackToTheRoom();
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The match's experience and gold open the reward window over the results.
    /// </summary>
    [Fact]
    public void TheMatchsRewardOpensOverTheResults()
    {
        try
        {
            StartSong("Reward29Dancer", 0);
            Assert.True(WaitForText("label \"Dance reward\"", 40f), Show());
            string reward = Show("UI_Reward");
            Assert.Contains("label \"Experience\"", reward);
            Assert.Contains("label \"Gold\"", reward);
            BackToTheRoom();
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The first rainbow ball is red: the red drum tapped as it crosses the check point scores; the blue drum on the
    /// yellow ball that follows is a miss.
    /// </summary>
    [Fact]
    public void RainbowScoresTheDrumOfTheBallsColour()
    {
        try
        {
            StartSong("Rainbowy", 3);
            WaitMatchTime(2.97f);
            Do("click RainbowMatch(Clone)/Drums/Red");
            ShowsMarks("RainbowMatch(Clone)");
            string marks = Show("RainbowMatch(Clone)/MarkBoard");
            WaitMatchTime(4.97f);
            Do("click RainbowMatch(Clone)/Drums/Blue");
            Assert.Equal(marks, Show("RainbowMatch(Clone)/MarkBoard"));
            ShowsResults("");
            Assert.Contains("m_MyMiss  label \"4\"", Show("UI_Score"));
            BackToTheRoom();
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The first audition round's arrows (up, left) entered as the cursor crosses the check line score it; a wrong
    /// pad starts the round's entry again.
    /// </summary>
    [Fact]
    public void AuditionScoresTheRoundsArrowsEnteredAtTheCheckLine()
    {
        try
        {
            StartSong("Auditioner", 2);
            WaitMatchTime(4.08f);
            Assert.Contains("Arrow1  sprite arrow_Left", Show("AuditionMatch(Clone)/Track"));
            Do("click AuditionMatch(Clone)/Pads/Left");
            Do("click AuditionMatch(Clone)/Pads/Up");
            Assert.Contains("P0/Mark  label \"0\"", Show("AuditionMatch(Clone)/MarkBoard"));
            Do("click AuditionMatch(Clone)/Pads/Left");
            ShowsMarks("AuditionMatch(Clone)");
            ShowsResults("");
            Assert.Contains("m_MyMiss  label \"3\"", Show("UI_Score"));
            BackToTheRoom();
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The first taigu ball is red: the red pad struck as it crosses the check point scores; the red pad on the blue
    /// ball that follows is a miss.
    /// </summary>
    [Fact]
    public void TaiguScoresThePadOfTheBallsColour()
    {
        try
        {
            StartSong("Drummer", 5);
            WaitMatchTime(2.97f);
            Do("click TaiguMatch(Clone)/Pads/Red");
            ShowsMarks("TaiguMatch(Clone)");
            string marks = Show("TaiguMatch(Clone)/MarkBoard");
            WaitMatchTime(3.97f);
            Do("click TaiguMatch(Clone)/Pads/Red");
            Assert.Equal(marks, Show("TaiguMatch(Clone)/MarkBoard"));
            ShowsResults("100", 1, 0, 0, 0, 5);
            BackToTheRoom();
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The first traditional round's two balls tapped, the drum struck on the round's last slot scores the round;
    /// the drum struck with the second round's ball untapped is a miss.
    /// </summary>
    [Fact]
    public void TraditionalScoresTheDrumAfterTheRoundsBalls()
    {
        try
        {
            StartSong("Traditionalist", 6);
            DanceTheFirstTraditionalRound("TranditionalMatch(Clone)");
            ShowsMarks("TranditionalMatch(Clone)");
            string marks = Show("TranditionalMatch(Clone)/MarkBoard");
            WaitMatchTime(5.47f);
            Do("click TranditionalMatch(Clone)/Drum");
            Assert.Equal(marks, Show("TranditionalMatch(Clone)/MarkBoard"));
            ShowsResults("900", 1, 0, 0, 0, 3);
            BackToTheRoom();
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// Super osu: the first bubble tapped on its beat scores; the slide bubble that follows (up) slid down is a miss,
    /// the next (right) slid right scores.
    /// </summary>
    [Fact]
    public void SuperOsuScoresABubbleTouchedOnItsBeatAndSlidTowardsItsArrow()
    {
        try
        {
            StartSong("Bubbler", 4);
            WaitMatchTime(2.97f);
            Do("click OsuMatch(Clone)/Bubbles/Tap(Clone)");
            ShowsMarks("OsuMatch(Clone)");
            string marks = Show("OsuMatch(Clone)/MarkBoard");
            WaitMatchTime(3.97f);
            Do("drag OsuMatch(Clone)/Bubbles/Slide(Clone) 0 -50");
            Assert.Equal(marks, Show("OsuMatch(Clone)/MarkBoard"));
            WaitMatchTime(4.97f);
            Do("drag OsuMatch(Clone)/Bubbles/Slide(Clone) 50 0");
            Assert.NotEqual(marks, Show("OsuMatch(Clone)/MarkBoard"));
            ShowsResults("", 2, 0, 0, 0, 4);
            BackToTheRoom();
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// Heart beat, a girl and a boy (Peer) in a room, danced as the traditional: at the song's end the two choose each
    /// other and become one team, its heart value the girl's perfect round doubled, which the results show.
    /// </summary>
    [Fact]
    public void HeartBeatPartnersWhoChooseEachOtherMakeOneTeam()
    {
        try
        {
            LobbyTests.EnterLobby("Sweetheart");
            Do("press UI_Lobby OnCreateBtnClick");
            Do("press UI_Lobby/CreateRoom OnConfirmClick");
            Assert.True(WaitFor("UI_Room/m_StartArea/m_StartBtn"), Show());
            using (Peer beau = new Peer("Beau"))
            {
                beau.Send(new GameMsg_C2S_TryEnterRoom { m_nRoomID = RoomData.RoomID });
                beau.Receive(GameMsgType.MSG_S2C_CreateRoomSuc);
                beau.Send(new GameMsg_C2S_ChangeRoleRoomState { m_RoomType = (byte)CreateRoomType.Normal, m_nRoleRoomState = (byte)RoleRoomState.Ready });
                Assert.True(EngineHost.RunUntil(delegate { RoomPlayer p = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, 1); return p != null && p.RoleState == RoleRoomState.Ready; }, 10f));
                Do("press UI_Room OnClickSetBtn");
                Assert.True(WaitFor("UI_MusicChoose/m_LblMode"), Show());
                Do("press UI_MusicChoose OnClickNextMode");
                Do("press UI_MusicChoose OnClickConfirmBtn");
                Assert.True(EngineHost.RunUntil(delegate { return RoomData.ChoosedSongID != 0; }, 10f), Show());
                Do("press UI_Room/m_StartArea OnClickStartBtn");
                beau.Receive(GameMsgType.MSG_S2C_PrepareRoom);
                beau.Send(new GameMsg_C2S_LoadingStartRoomProgress { m_nRate = 100 });
                beau.Send(new GameMsg_C2S_EndRoom());
                Assert.True(EngineHost.RunUntil(delegate { return CMatchBase.Current != null && CMatchBase.Current.IsStart; }, 20f), Show());

                DanceTheFirstTraditionalRound("UI_HeartBeat/Match");

                Assert.True(WaitFor("UI_HeartBeat/Match/Select/Boy0"), Show());
                Assert.Null(TextScreen.Find("UI_HeartBeat/Match/Select/Girl0"));
                Do("click UI_HeartBeat/Match/Select/Boy0");
                beau.Send(new GameMsg_C2S_SelectPartner { m_PartnerID = CommonLogicData.MainPlayer.RoleAttr.RoleID });
                Assert.True(WaitFor("UI_Score/HeartBeat/m_WinHeartValue", 30f), Show());
                Assert.True(RoomData.GetHeartBeatTeamList()[0].m_SelectEachOther);
                string results = Show("UI_Score/HeartBeat");
                Assert.Contains("m_WinHeartValue  label \"2\"", results);
                Assert.Contains("Win1/m_RoleName  label \"Beau\"", results);
                BackToTheRoom(20);
            }
        }
        finally
        {
            End();
        }
    }
}
