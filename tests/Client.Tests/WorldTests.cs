using System.IO;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Setting;
using LoveDance.Client.Logic.GameSetting;
using LoveDance.Client.Network;
using LoveDance.Client.Network.SwitchLine;
using LoveDance.Client.Network.SystemSetting;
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

    /// <summary>
    /// The map's arrow takes the camera to the square: the shortcut bar goes and the world button takes
    /// it back to the main zone, where the bar comes again. The activities button goes into the notice
    /// building (its announcements from the server) and its return back out to the world.
    /// </summary>
    [Fact]
    public void TheZonesChangeWithTheMapAndTheWorldButtonAndTheNoticeBuildingIsEnteredAndLeft()
    {
        try
        {
            EnterWorld("Zoner");
            Assert.True(WaitForText("m_OtherLabel  label \"x100\""), Show());
            Do("press UI_Signin OnClickCloseBtn");
            Assert.True(WaitForText("UI_World/m_BtnWorld  button (disabled)"), Show("UI_World"));
            Do("click World/ToSquare");
            Assert.Contains("UI_World/m_BtnWorld  button\n", Show("UI_World"));
            Assert.DoesNotContain("m_AniCtrlsGrid/Signin", Show("UI_World"));
            Do("click UI_World/m_BtnWorld");
            Assert.Contains("UI_World/m_BtnWorld  button (disabled)", Show("UI_World"));
            Assert.Contains("m_AniCtrlsGrid/Signin", Show("UI_World"));

            Do("press UI_World OnActivateGift");
            Assert.True(WaitForText("Brief(Clone)/m_Title  label \"New lines open\""), Show());
            Assert.DoesNotContain("UI_World/", Show());
            Do("press UI_Activity OnClickReturn");
            Assert.True(WaitFor("UI_World/IconBox"), Show());
            Assert.DoesNotContain("UI_Activity/", Show());
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The world's nearby button opens the friend window, whose nearby tab lists the roles the server
    /// has a shared location of.
    /// </summary>
    [Fact]
    public void TheNearbyTabListsTheRolesThatShareTheirLocation()
    {
        try
        {
            using (Peer near = new Peer("Neighbour"))
            {
                near.Send(new GameMsg_C2S_UpdateLBSPositon { m_fX = 121.5f, m_fY = 31.2f });
                EnterWorld("Looker");
                Assert.True(WaitForText("m_OtherLabel  label \"x100\""), Show());
                Do("press UI_Signin OnClickCloseBtn");
                Do("click UI_World/m_BtnEnterLBS");
                Assert.True(WaitFor("UI_Friend/Tabs/nearbyPlayerCheckBox"), Show());
                Do("click UI_Friend/Tabs/nearbyPlayerCheckBox");
                Assert.True(WaitForText("Player(Clone)/m_Name  label \"Neighbour\""), Show());
            }
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The privilege offered at entry gives its gift of the day (the reward window, its button then
    /// gone); the icon box's puzzle opens the puzzle window with the server's puzzle and the items held.
    /// </summary>
    [Fact]
    public void ThePrivilegeGivesItsGiftAndThePuzzleWindowShowsThePuzzle()
    {
        try
        {
            EnterWorld("Privileged");
            Assert.True(WaitForText("m_OtherLabel  label \"x100\""), Show());
            Do("press UI_Signin OnClickCloseBtn");
            Assert.True(WaitFor("UI_World/m_Recompenstate"), Show());
            Do("press UI_World OnClickRecompenstate");
            Assert.True(WaitForText("UI_Reward/m_Title  label \"Privilege\""), Show());
            Assert.Contains("m_OtherLabel  label \"x100\"", Show("UI_Reward"));
            Do("press UI_Reward OnClickCloseBtn");
            Assert.DoesNotContain("UI_World/m_Recompenstate", Show("UI_World"));

            Do("click UI_World/IconBox");
            Do("click UI_World/IconBox/Box/m_PuzzleObject");
            Assert.True(WaitForText("Puzzle1/Pieces  label \"0/9\""), Show());
            Assert.Contains("Puzzle1/NormalItem  label \"Starlight Seal 1/1\"", Show("UI_Puzzle"));
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The privilege's gift is given once a day: the entry offers it until it is taken, a second ask
    /// is refused.
    /// </summary>
    [Fact]
    public void ThePrivilegesGiftIsGivenOnceADay()
    {
        using (Peer peer = new Peer("OnceADay"))
        {
            peer.Send(new GameMsg_C2S_EnterZone { m_nLocation = 0 });
            Assert.True(peer.Receive<GameMsg_S2C_SyncRecompenstateData>(GameMsgType.MSG_S2C_SyncRoleRecompenstate).m_bIsOpen);
            peer.Send(new GameMsg_C2S_GetRecompenstate());
            GameMsg_S2C_GetRecompenstateSuc gift = peer.Receive<GameMsg_S2C_GetRecompenstateSuc>(GameMsgType.MSG_S2C_buyRecompenstateSuc);
            Assert.Equal(100, gift.m_nMoney);
            Assert.Equal(31020u, gift.mListReward[0].m_nItemID);

            peer.Send(new GameMsg_C2S_EnterZone { m_nLocation = 0 });
            Assert.False(peer.Receive<GameMsg_S2C_SyncRecompenstateData>(GameMsgType.MSG_S2C_SyncRoleRecompenstate).m_bIsOpen);
            peer.Send(new GameMsg_C2S_GetRecompenstate());
            Assert.Equal("Recompenstate_Taken", peer.Receive<GameMsg_S2C_GetRecompenstateFail>(GameMsgType.MSG_S2C_GetRecompenstateFail).m_strError);
        }
    }

    /// <summary>
    /// The announcements are sent to a client whose version is old; one with the current version is
    /// told its list stands.
    /// </summary>
    [Fact]
    public void TheAnnouncementsAreSentOnlyToAnOlderVersion()
    {
        using (Peer peer = new Peer("Announced"))
        {
            peer.Send(new GameMsg_C2S_GetAnnouncement { m_AnnounceVersion = 0 });
            GameMsg_S2C_UpdateAnnouncement update = peer.Receive<GameMsg_S2C_UpdateAnnouncement>(GameMsgType.MSG_S2C_UpdateAnnouncement);
            Assert.Equal(2, update.m_ListAnnounce.Count);
            Assert.True(update.m_ListAnnounce[0].m_bIsHot);

            peer.Send(new GameMsg_C2S_GetAnnouncement { m_AnnounceVersion = update.m_AnnounceVersion });
            peer.Receive(GameMsgType.MSG_S2C_AnnoucementUpdated);
        }
    }

    /// <summary>
    /// With downloading on, the platform names its resource server (a folder here): the line switch
    /// window listed there in a newer version is downloaded into the device's folder and shown; at the
    /// next start it is read from there, with the server's copy gone.
    /// </summary>
    [Fact]
    public void ANewerWindowIsDownloadedFromTheResourceServerAndKeptForTheNextStart()
    {
        LoopbackServer.Start();
        string settings = Path.Combine(Application.dataPath, SystemSetting.FILE_NAME);
        string own = File.ReadAllText(settings);
        string served = Path.Combine(Application.dataPath, "ResServer/UI/UI_SwitchLine.view");
        try
        {
            File.WriteAllText(settings, own.Replace("IsWWWDownLoadOpen\t0", "IsWWWDownLoadOpen\t1"));
            SystemSetting.Reload();
            EnterWorld("Downloader");
            Assert.True(WaitForText("m_OtherLabel  label \"x100\""), Show());
            Do("press UI_Signin OnClickCloseBtn");
            Do("click UI_World/SwitchLineBtn");
            Assert.True(WaitForText("UI_SwitchLine/m_Title  label \"Choose a line\""), Show());
            Assert.Contains("UI/UI_SwitchLine.view", File.ReadAllText(CommonValue.StorageDir + "AssetBundleConfig.txt"));

            File.Move(served, served + ".gone");
            EnterWorld("Downloader2");
            Assert.True(WaitForText("m_OtherLabel  label \"x100\""), Show());
            Do("press UI_Signin OnClickCloseBtn");
            Do("click UI_World/SwitchLineBtn");
            Assert.True(WaitForText("UI_SwitchLine/m_Title  label \"Choose a line\""), Show());
        }
        finally
        {
            File.WriteAllText(settings, own);
            SystemSetting.Reload();
            End();
            if (File.Exists(served + ".gone"))
            {
                File.Move(served + ".gone", served);
            }
            foreach (string downloaded in new string[] { "UI/UI_SwitchLine.view", "Data/LoadingTips.txt", "AssetBundleConfig.txt" })
            {
                if (File.Exists(CommonValue.StorageDir + downloaded))
                {
                    File.Delete(CommonValue.StorageDir + downloaded);
                }
            }
        }
    }

    /// <summary>
    /// The settings' location sharing checkbox turns the sharing off on the server.
    /// </summary>
    [Fact]
    public void TheLocationSharingCheckboxTurnsTheSharingOff()
    {
        try
        {
            EnterWorld("Hider");
            Assert.True(WaitForText("m_OtherLabel  label \"x100\""), Show());
            Do("press UI_Signin OnClickCloseBtn");
            Do("click UI_World/IconBox");
            Do("click UI_World/IconBox/Box/SettingBtn");
            Assert.True(WaitFor("UI_AllGameSetting/m_GameSetting/m_chkOpenLBS"), Show());
            Do("click UI_AllGameSetting/m_GameSetting/m_chkOpenLBS");
            Assert.True(EngineHost.RunUntil(delegate { return PlayerSetting.m_SomePlayerSetting[(byte)GameSettingType.LBS] == 0; }, 10f), Show("UI_AllGameSetting"));
        }
        finally
        {
            End();
        }
    }
}
