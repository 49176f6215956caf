using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The way from the start to the world, as a user goes it: the first scene as start/ loads it, the text
/// screen's commands, the game server stand-in on a free loopback port.
/// </summary>
public class StartTests
{
    static string Show()
    {
        StringWriter output = new StringWriter();
        TextScreen.Execute("show", output);
        return output.ToString();
    }

    static void Do(string command)
    {
        TextScreen.Execute(command, TextWriter.Null);
        EngineHost.Step();
    }

    static bool WaitFor(string path)
    {
        return EngineHost.RunUntil(delegate { return TextScreen.Find(path) != null; }, 20f);
    }

    [Fact]
    public void RegisterLogInCreateARoleAndEnterTheWorld()
    {
        LoopbackServer.Start();
        try
        {
            EngineHost.Reset();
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

            Assert.True(EngineHost.RunUntil(delegate { return Show().Contains("m_LabelName  label \"[00ff00]Alice[-]\""); }, 30f), Show());
        }
        finally
        {
            EngineHost.RealTime = false;
            EngineHost.Reset();
        }
    }
}
