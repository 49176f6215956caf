using LoveDance.Client.Network;
using LoveDance.Client.Network.Constellation;
using LoveDance.Client.Network.Encounter;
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
    /// the three questions and sees who its partner is.
    /// </summary>
    [Fact]
    public void TheConstellationLobbyMatchesTwoRolesWhoAnswerItsQuestions()
    {
        try
        {
            EnterWorld("Stella");
            using (Peer leo = new Peer("Leo"))
            {
                leo.Send(new GameMsg_C2S_EnterConstellationLobby());
                Do("press UI_Signin OnClickCloseBtn");
                Do("press World OnConstellationClick");
                Assert.True(WaitForText("m_CountLabel  label \"2/3\""), Show("UI_ConstellationLobby"));
                Assert.True(WaitForText("question/question  label \"Where would you go on a first date?\""), Show("UI_ConstellationLobby"));
                Do("click UI_ConstellationLobby/question/A");
                Do("click UI_ConstellationLobby/question/C");
                Do("click UI_ConstellationLobby/question/B");
                Assert.True(WaitForText("m_MatchUI/m_otherName  label \"Leo\""), Show("UI_ConstellationLobby"));
                Assert.Equal("Stella", leo.Receive<GameMsg_S2C_ConstellationMatchSuc>(GameMsgType.MSG_S2C_ConstellationMatchSuc).m_cMatchSucInfo.m_strRoleName);
            }
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The lantern from the world: the themed plot's zone and its stages from res/Data/LanternStage.txt, a
    /// stage's information; a stage that takes more vitality than the role has is refused.
    /// </summary>
    [Fact]
    public void TheLanternShowsAZonesStagesAndRefusesAStageWithoutTheVitality()
    {
        try
        {
            EnterWorld("Lumi");
            Do("press UI_Signin OnClickCloseBtn");
            Do("press World OnLanternClick");
            Assert.True(WaitFor("UI_LanternWorld/ThemedBtn"), Show());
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
                Do("press UI_Signin OnClickCloseBtn");
                Do("press World OnXuliangClick");
                Assert.True(WaitFor("UI_ActivityXuliang"), Show());
                Do("press UI_ActivityXuliang OnGotoEncounterClickEvent");
                Assert.True(WaitFor("UI_EncounterStart/m_AllUI/BackBtn"), Show());
                Assert.Equal(new[] { "Adam", "Eve" }, adam.Receive<GameMsg_S2C_RequestEncounterMatchSuc>(GameMsgType.MSG_S2C_RequestEncounterMatchSuc).m_RoomInfo.m_GuestList.ConvertAll(g => g.m_RoleName));
            }
        }
        finally
        {
            End();
        }
    }
}
