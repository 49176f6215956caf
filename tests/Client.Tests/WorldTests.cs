using System.IO;
using LoveDance.Client.Data.Setting;
using LoveDance.Client.Network;
using LoveDance.Client.Network.SwitchLine;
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
            StartGame();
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

    /// <summary>
    /// The world UI as the server's answers set it: with recharge open in this build, the first
    /// recharge's button (the server: no recharge yet); the icon box comes out with its buttons and sends
    /// the main icons bar back, the bar's tap brings it out again and sends the box back.
    /// </summary>
    [Fact]
    public void TheWorldUIShowsTheFirstRechargeAndItsIconBoxComesOutAndGoesBack()
    {
        LoopbackServer.Start();
        string settings = Path.Combine(Application.dataPath, SystemSetting.FILE_NAME);
        string own = File.ReadAllText(settings);
        try
        {
            File.WriteAllText(settings, own.Replace("IsOpenCharge\t0", "IsOpenCharge\t1"));
            SystemSetting.Reload();
            EnterWorld("Worlder");
            Assert.True(WaitForText("m_OtherLabel  label \"x100\""), Show());
            Do("press UI_Signin OnClickCloseBtn");
            Assert.True(WaitForText("UI_World/m_RechangeLabel  label \"First Recharge\""), Show("UI_World"));
            Assert.Contains("UI_World/m_RechargeBtn/Background  sprite shouchong_1", Show("UI_World"));

            Do("click UI_World/IconBox");
            Assert.Contains("UI_World/IconBox/Box/SettingBtn", Show("UI_World"));
            Assert.DoesNotContain("UI_World/MainIcons/Icons/LobbyBtn", Show("UI_World"));
            Do("click UI_World/MainIcons");
            Assert.Contains("UI_World/MainIcons/Icons/LobbyBtn", Show("UI_World"));
            Assert.DoesNotContain("UI_World/IconBox/Box/SettingBtn", Show("UI_World"));
        }
        finally
        {
            File.WriteAllText(settings, own);
            SystemSetting.Reload();
            End();
        }
    }

    /// <summary>
    /// The line switch window lists the server's lines with their roles; the line chosen is the one the
    /// role enters the world on again.
    /// </summary>
    [Fact]
    public void TheLineSwitchWindowListsTheLinesAndMovesTheRoleToTheOneChosen()
    {
        try
        {
            EnterWorld("Liner");
            Assert.True(WaitForText("m_OtherLabel  label \"x100\""), Show());
            Do("press UI_Signin OnClickCloseBtn");
            Assert.True(WaitForText("UI_World/m_CurrentLine  label \"1\""), Show("UI_World"));
            Do("click UI_World/SwitchLineBtn");
            Assert.True(WaitForText("UI_SwitchLine/m_LineGrid/Line3/Label  label \"3  0/1\""), Show());
            Do("click UI_SwitchLine/m_LineGrid/Line2");
            Assert.True(WaitForText("UI_World/m_CurrentLine  label \"2\""), Show());
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// A line takes no more roles than its most: the second role asking for the one-role line is refused
    /// as full; a line that is not there is refused as such.
    /// </summary>
    [Fact]
    public void AFullLineOrNoSuchLineIsRefused()
    {
        using (Peer first = new Peer("LineOne"))
        using (Peer second = new Peer("LineTwo"))
        {
            first.Send(new GameMsg_C2S_SwitchLine { m_LineId = 3 });
            Assert.Equal(0, first.Receive<GameMsg_S2C_SwitchLineRes>(GameMsgType.MSG_S2C_SwitchLineRes).m_Res);
            second.Send(new GameMsg_C2S_SwitchLine { m_LineId = 3 });
            Assert.Equal(2, second.Receive<GameMsg_S2C_SwitchLineRes>(GameMsgType.MSG_S2C_SwitchLineRes).m_Res);
            second.Send(new GameMsg_C2S_SwitchLine { m_LineId = 9 });
            Assert.Equal(1, second.Receive<GameMsg_S2C_SwitchLineRes>(GameMsgType.MSG_S2C_SwitchLineRes).m_Res);
        }
    }

    /// <summary>
    /// The settings window from the icon box: the cloth effect level chosen is kept on the device and shown
    /// again at the next start.
    /// </summary>
    [Fact]
    public void TheClothEffectLevelChosenInTheSettingsIsShownAgainAtTheNextStart()
    {
        int before = PlayerSetting.ClothEffectLevel;
        try
        {
            EnterWorld("Setter");
            Assert.True(WaitForText("m_OtherLabel  label \"x100\""), Show());
            Do("press UI_Signin OnClickCloseBtn");
            Assert.True(WaitFor("UI_World/IconBox"), Show());
            Do("click UI_World/IconBox");
            Do("click UI_World/IconBox/Box/SettingBtn");
            Assert.True(WaitForText("m_GameSetting/m_lblShowText  label \"Medium\""), Show());
            Do("click UI_AllGameSetting/m_GameSetting/m_DropdownGrid/ClothEffectItem(Clone)");
            Assert.Contains("m_lblShowText  label \"High\"", Show("UI_AllGameSetting"));

            EnterWorld("Setter2");
            Assert.True(WaitForText("m_OtherLabel  label \"x100\""), Show());
            Do("press UI_Signin OnClickCloseBtn");
            Assert.True(WaitFor("UI_World/IconBox"), Show());
            Do("click UI_World/IconBox");
            Do("click UI_World/IconBox/Box/SettingBtn");
            Assert.True(WaitForText("m_GameSetting/m_lblShowText  label \"High\""), Show());
        }
        finally
        {
            PlayerSetting.ClothEffectLevel = before;
            End();
        }
    }
}
