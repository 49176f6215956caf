using System.IO;
using LoveDance.Client.Data.Setting;
using UnityEngine;
using Xunit;
using static Journey;

/// <summary>
/// The world's own jobs from the start: the platform's login, the world UI, zones and lines, settings,
/// switching the role, exiting, downloads and what the world asks for at entry.
/// </summary>
public class WorldTests
{
    /// <summary>
    /// A build for a platform signs in on the platform's screen: its user makes a role, and switching the
    /// role brings the platform's sign-in back, where the same user enters the world with that role.
    /// </summary>
    [Fact]
    public void APlatformsUserSignsInMakesARoleAndSwitchesBackToTheSignIn()
    {
        LoopbackServer.Start();
        string settings = Path.Combine(Application.dataPath, SystemSetting.FILE_NAME);
        string own = File.ReadAllText(settings);
        try
        {
            End();
            File.WriteAllText(settings, own.Replace("Platform\tInternal", "Platform\tBAIDU"));
            SystemSetting.Reload();
            EngineHost.RealTime = true;
            Application.LoadLevel("Start");
            EngineHost.Step();
            Assert.True(WaitFor("PlatformSignIn/m_InputUser"), Show());
            Do("type PlatformSignIn/m_InputUser carol");
            Do("press PlatformSignIn OnSignInClick");
            Assert.True(WaitFor("UI_CreateRole/m_InputRoleName"), Show());
            Do("type UI_CreateRole/m_InputRoleName Carol");
            Do("press UI_CreateRole OnCreateBtnClick");
            Assert.True(WaitForText("m_OtherLabel  label \"x100\""), Show());
            Do("press UI_Signin OnClickCloseBtn");
            Assert.True(WaitFor("UI_World"), Show());

            Do("press UI_World OnClickSwtichPlayer");
            Assert.True(WaitFor("PlatformSignIn/m_InputUser"), Show());
            Do("type PlatformSignIn/m_InputUser carol");
            Do("press PlatformSignIn OnSignInClick");
            Assert.True(WaitForText("label \"[00ff00]Carol[-]\"", 30f), Show());
        }
        finally
        {
            File.WriteAllText(settings, own);
            SystemSetting.Reload();
            End();
        }
    }
}
