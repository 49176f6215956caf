using System.IO;
using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.SignIn;
using UnityEngine;
using Xunit;
using static Journey;

/// <summary>
/// The way from the start to the world, as a user goes it: the first scene as start/ loads it, the text
/// screen's commands, the game server stand-in on a free loopback port.
/// </summary>
public class StartTests
{
    [Fact]
    public void RegisterLogInCreateARoleAndEnterTheWorld()
    {
        LoopbackServer.Start();
        try
        {
            End();
            // other tests put their own tips in; the program's start reads them from res/ once
            using (Stream tips = File.OpenRead(Path.Combine(Application.dataPath, "Data/SystemTips.txt")))
            {
                LoveDance.Client.Data.Tips.SystemTipsMgr.ParseSysTip(tips);
            }
            EngineHost.RealTime = true;
            Application.LoadLevel("Start");
            EngineHost.Step();

            Assert.True(WaitFor("UI_OwnLogin/m_InputAccount"), Show());
            Do("press UI_OwnLogin OnLoginBtnClick");
            Assert.Contains("label \"Please enter your account.\"", Show());
            Do("press TipsBox/Box/BtnOK OnClick");

            Do("press UI_OwnLogin OnRegBtnClick");
            Do("type Register/m_InputAccount alice");
            Do("type Register/m_InputPwd secret1");
            Do("type Register/m_InputConfirm secret1");
            Do("press UI_OwnLogin/Register OnNextBtnClick");

            Assert.True(WaitFor("UI_CreateRole/m_InputRoleName"), Show());
            Do("type UI_CreateRole/m_InputRoleName Alice");
            Do("press UI_CreateRole OnFemaleBtnClick");
            Do("press UI_CreateRole OnCreateBtnClick");

            Assert.True(WaitForText("m_LabelName  label \"[00ff00]Alice[-]\"", 30f), Show());
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// A new role signs its first day from the sign-in board that the world opens: the server adds the
    /// day's gold and the client's role has it.
    /// </summary>
    [Fact]
    public void TheSignInRewardRaisesTheRolesGold()
    {
        try
        {
            EnterWorld("Signer");
            Assert.True(WaitFor("UI_Signin"), Show());
            Assert.True(WaitForText("m_OtherLabel  label \"x100\""), Show("UI_Signin"));
            Assert.Equal(0u, CommonLogicData.MainPlayer.RoleAttr.Money);
            Do("press UI_Signin/m_ItemList/m_ItemsGrid/m_Preb(Clone) OnClickDay");
            Assert.True(EngineHost.RunUntil(delegate { return CommonLogicData.MainPlayer.RoleAttr.Money == 100; }, 10f), Show("UI_Signin"));
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// A key name the text screen does not know is answered with a line, and the game goes on.
    /// </summary>
    [Fact]
    public void AKeyTheScreenDoesNotKnowIsAnswered()
    {
        try
        {
            LoopbackServer.Start();
            StartGame();
            StringWriter output = new StringWriter();
            Assert.True(TextScreen.Execute("key Backspace", output));
            Assert.Equal("no key Backspace", output.ToString().Trim());
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The board takes one day a calendar day: the next is refused with why (Signin_FailError1).
    /// </summary>
    [Fact]
    public void ASecondSignInTheSameDayIsRefusedWithWhy()
    {
        using (Peer peer = new Peer("Twice"))
        {
            peer.Send(new GameMsg_C2S_Check { m_nDayId = 1 });
            Assert.Equal(100u, peer.Receive<GameMsg_S2C_CheckInSuc>(GameMsgType.MSG_S2C_CheckInSuc).m_nMoney);
            peer.Send(new GameMsg_C2S_Check { m_nDayId = 2 });
            Assert.Equal(1, peer.Receive<GameMsg_S2C_CheckInFail>(GameMsgType.MSG_S2C_CheckInFail).m_ErrorId);
        }
    }
}
