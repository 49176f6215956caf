using System.Collections.Generic;
using System.Threading;
using LoveDance.Client.Common;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Login;
using OwnGame;
using UnityEngine;
using Xunit;

/// <summary>
/// NetworkMgr against the game server stand-in: requests out, replies decoded and handed to their processors.
/// Every reply reaches the client in two pieces (LoopbackServer's relay), so each frame here arrives in two reads.
/// </summary>
public class NetworkTests
{
    static T Pump<T>(List<GameMsgBase> got) where T : GameMsgBase
    {
        for (int i = 0; i < 600; i++)
        {
            NetworkMgr.ProcessNetwork();
            GameMsgBase found = got.Find(m => m is T);
            if (found != null)
            {
                got.Remove(found);
                return (T)found;
            }
            Thread.Sleep(25);
        }
        return null;
    }

    static GameMsg_C2S_Login Login(string account, string password)
    {
        return new GameMsg_C2S_Login { m_strAccountName = account, m_arPwd = XQMD5.getMd5Hash(password) };
    }

    /// <summary>
    /// At a later start the login window sends what was typed; a refused login shows the server's reason
    /// in the tips box and leaves the window, the right password goes on to the role in the world.
    /// </summary>
    [Fact]
    public void TheLoginWindowShowsARefusalAndLogsInWithTheRightPassword()
    {
        try
        {
            string account = Journey.EnterWorld("Later");
            Journey.End();
            Journey.StartGame();
            // shown, the window has filled its inputs with a remembered account
            Assert.True(EngineHost.RunUntil(delegate { return UIMgr.IsUIShowing(UIFlag.UI_OwnLogin); }, 20f), Journey.Show());
            Journey.Retype("UI_OwnLogin/m_InputAccount", account);
            Journey.Retype("UI_OwnLogin/m_InputPwd", "wrong1");
            Journey.Do("press UI_OwnLogin OnLoginBtnClick");
            Assert.True(Journey.WaitForText("label \"The password is wrong.\""), Journey.Show());
            Journey.Do("press TipsBox/Box/BtnOK OnClick");
            Assert.NotNull(TextScreen.Find("UI_OwnLogin/m_InputPwd"));

            Journey.Retype("UI_OwnLogin/m_InputPwd", "secret1");
            Journey.Do("press UI_OwnLogin OnLoginBtnClick");
            Assert.True(Journey.WaitForText("label \"[00ff00]Later[-]\"", 30f), Journey.Show());
        }
        finally
        {
            Journey.End();
        }
    }

    [Fact]
    public void AccountAndLoginRepliesReachTheirProcessors()
    {
        LoopbackServer.Start();
        NetworkMgr.InitNetwork();
        List<GameMsgBase> got = new List<GameMsgBase>();
        NetMsgObserver observer = new NetMsgObserver();
        observer.AddNetMsgProcessor(GameMsgType.MSG_SYSTEM_connect, delegate { NetworkMgr.SendLoginMessage(); });
        observer.AddNetMsgProcessor(GameMsgType.MSG_ACCOUNT_CreateAccountResult, got.Add);
        observer.AddNetMsgProcessor(GameMsgType.MSG_ACCOUNT_LoginResult, got.Add);
        observer.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequireCreateRole, got.Add);
        try
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_CreateAccount { m_strAccount = "netuser", m_arPwd = XQMD5.getMd5Hash("secret1") });
            Assert.Equal(1, Pump<GameMsg_S2C_CreateAccountRes>(got).m_nRes);
            Assert.NotNull(Pump<GameMsg_S2C_RequireCreateRole>(got));

            // the role request that follows the login is taken too, so that it reaches no later start
            NetworkMgr.SendMsg(Login("netuser", "secret1"));
            Assert.Equal(0, Pump<GameMsg_LoginResult>(got).nResult);
            Assert.NotNull(Pump<GameMsg_S2C_RequireCreateRole>(got));
        }
        finally
        {
            observer.Release();
        }
    }
}
