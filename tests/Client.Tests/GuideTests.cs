using System.IO;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.NewGuide;
using UnityEngine;
using Xunit;
using static Journey;

/// <summary>
/// Guides from the start: the settings' guides tab starts a mode's teaching, whose end tells the server the
/// role's teaching is done and goes back to the world; the guide step of a quest (res/Data/Quest.txt).
/// </summary>
public class GuideTests
{
    [Fact]
    public void TheOsuTeachingFromTheSettingsStepsOnAndItsEndIsKeptByTheServer()
    {
        try
        {
            EnterWorld("Pupil");
            StringWriter errors = LogErrors();
            Assert.True(WaitForText("m_OtherLabel  label \"x100\""), Show());
            Do("press UI_Signin OnClickCloseBtn");
            Do("click UI_World/IconBox");
            Do("click UI_World/IconBox/Box/SettingBtn");
            Assert.True(WaitFor("UI_AllGameSetting/Tabs/Guide"), Show());
            Do("click UI_AllGameSetting/Tabs/Guide");
            Assert.True(WaitFor("UI_AllGameSetting/m_ViewGuid/List/Panel/Grid/Item(Clone)#2"), Show());
            Assert.False(CommonLogicData.MainPlayer.RoleAttr.CompleteTeachGuide);

            Do("click UI_AllGameSetting/m_ViewGuid/List/Panel/Grid/Item(Clone)#2");
            Assert.True(WaitForText("m_Description  label \"Hello Pupil, I am your dance teacher.\""), Show());
            Do("click UI_GuideOsu/m_DialogBox/NextBtn");
            Assert.Contains("m_Description  label \"Watch me dance first.\"", Show("UI_GuideOsu"));

            Do("click UI_GuideOsu/SkipBtn");
            Assert.True(WaitFor("UI_AllGameSetting/CloseBtn"), Show());
            Assert.True(EngineHost.RunUntil(delegate { return CommonLogicData.MainPlayer.RoleAttr.CompleteTeachGuide; }, 10f));
            Assert.Null(TextScreen.Find("UI_GuideOsu"));
            Assert.DoesNotContain("[Exception]", errors.ToString());
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The other modes' teachings are pages: the first listed (super osu) and the third (rhythm) open from the guides
    /// tab and close back to the world and the settings.
    /// </summary>
    [Fact]
    public void TheTeachingPagesOpenFromTheSettingsAndCloseBackToThem()
    {
        try
        {
            EnterWorld("Learner");
            Assert.True(WaitForText("m_OtherLabel  label \"x100\""), Show());
            Do("press UI_Signin OnClickCloseBtn");
            Do("click UI_World/IconBox");
            Do("click UI_World/IconBox/Box/SettingBtn");
            foreach (string[] teaching in new string[][] { new string[] { "1", "UI_GuideSuperOsu", "Tap each bubble" }, new string[] { "3", "UI_GuideRhythm", "Tap each ball" } })
            {
                Assert.True(WaitFor("UI_AllGameSetting/Tabs/Guide"), Show());
                Do("click UI_AllGameSetting/Tabs/Guide");
                Assert.True(WaitFor("UI_AllGameSetting/m_ViewGuid/List/Panel/Grid/Item(Clone)#" + teaching[0]), Show());
                Do("click UI_AllGameSetting/m_ViewGuid/List/Panel/Grid/Item(Clone)#" + teaching[0]);
                Assert.True(WaitForText(teaching[1] + "/Text  label \"" + teaching[2]), Show());
                Do("click " + teaching[1] + "/CloseBtn");
                Assert.True(WaitFor("UI_AllGameSetting/CloseBtn"), Show());
                Assert.Null(TextScreen.Find(teaching[1]));
            }
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The sign-in quest's guide: its NPC speaks when the world comes back, the sign-in done its arrow points
    /// at the fresher gifts, and the quest's reward ends the step (the quest window closed) and takes the arrow away.
    /// </summary>
    [Fact]
    public void TheSignInQuestsGuideSpeaksPointsOnAndEndsWithTheQuestsReward()
    {
        try
        {
            EnterWorld("Newbie");
            Assert.True(WaitForText("m_OtherLabel  label \"x100\""), Show());
            Do("press UI_Signin OnClickCloseBtn");
            Assert.True(WaitForText("m_Content  label \"Welcome! Sign in on the sign-in board each day for a gift.\""), Show());
            Assert.Equal(NewGuideStep.GuideGetWelfare, NewGuideData.m_CurrentGuideStep);
            Do("click UI_GuideDialog/Box");
            Assert.True(EngineHost.RunUntil(delegate { return TextScreen.Find("UI_GuideDialog") == null; }, 10f), Show());

            Do("press UI_World/m_ShortCutArea OnClickSigninBtn");
            SignInFirstDay();
            Assert.True(WaitForText("UI_World/m_NewGuideFresherRewardDock/Arrow/T2B  sprite guide_arrow_t2b"), Show("UI_World"));

            Do("press UI_World/PersonalBoard/m_BoardControl OnClickQuestBtn");
            Assert.True(WaitFor("UI_Quest/Data/m_BtnGetReward"), Show());
            Do("click UI_Quest/Data/m_BtnGetReward");
            Assert.True(WaitFor("UI_RewardLevUp"), Show());
            Do("press UI_Quest OnClick_Close");
            Assert.Equal(NewGuideStep.None, NewGuideData.m_CurrentGuideStep);
            Assert.DoesNotContain("Arrow/T2B", Show("UI_World"));
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// Opens the bag from the world and starts its guide from the help, up to the first bubble.
    /// </summary>
    static void StartBagGuide()
    {
        Do("press UI_World/PersonalBoard/m_BoardControl OnClickBagBtn");
        Assert.True(WaitFor("UI_ItemBag/m_HelpCtrl"), Show());
        Do("press UI_ItemBag OnClickHelp");
        Do("click UI_ItemBag/m_HelpCtrl/m_Content/GuideBtn");
        Assert.True(WaitForText("FunctionGuide/Content/m_txtData  label \"This is your bag"), Show());
    }

    /// <summary>
    /// The item bag's guide from its help: a bubble per step (FunctionGuide), the second hung at the search
    /// button, which the server keeps as the bag's guide seen; the close button stops it.
    /// </summary>
    [Fact]
    public void TheBagsGuideStepsFromItsHelpAndTheServerKeepsItSeen()
    {
        try
        {
            EnterWorld("Packer");
            Assert.True(WaitForText("m_OtherLabel  label \"x100\""), Show());
            Do("press UI_Signin OnClickCloseBtn");
            StartBagGuide();
            Do("click FunctionGuide/Content/m_picBackGround");
            Assert.True(WaitForText("m_GuideNodeBtnSearch/Content/m_txtData  label \"Looking for something?"), Show("UI_ItemBag"));
            GameServer.Role role = GameServer.Program.World.FindRole("Packer");
            Assert.True(EngineHost.RunUntil(delegate { return GameServer.Program.World.Locked(() => role.GuideFlags) == 1u; }, 10f));

            Do("click FunctionGuide/CloseBtn");
            Assert.DoesNotContain("m_txtData", Show("UI_ItemBag"));
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The item bag's guide closed at its first step, a bubble hung at no button: the bubble goes with it.
    /// </summary>
    [Fact]
    public void TheBagsGuideClosedAtItsFirstStepTakesItsBubble()
    {
        try
        {
            EnterWorld("Unpacker");
            CloseSignin();
            StartBagGuide();
            Do("click FunctionGuide/CloseBtn");
            Assert.DoesNotContain("This is your bag", Show());
        }
        finally
        {
            End();
        }
    }
}
