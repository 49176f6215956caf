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
}
