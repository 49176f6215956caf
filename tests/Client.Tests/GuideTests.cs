using LoveDance.Client.Logic;
using UnityEngine;
using Xunit;
using static Journey;

/// <summary>
/// Guides from the start: the settings' guides tab starts a mode's teaching, whose end tells the server the
/// role's teaching is done and goes back to the world.
/// </summary>
public class GuideTests
{
    [Fact]
    public void TheOsuTeachingFromTheSettingsStepsOnAndItsEndIsKeptByTheServer()
    {
        try
        {
            EnterWorld("Pupil");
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
}
