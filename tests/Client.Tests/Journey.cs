using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.NewGuide;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Login;
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs' way in, as a user goes it: the first scene as start/ loads it, the text screen's commands,
/// the game server stand-in (LoopbackServer). Each EnterWorld is a new account with a new role.
/// </summary>
static class Journey
{
    static int s_nAccounts = 0;

    public static string Show(string path = null)
    {
        StringWriter output = new StringWriter();
        TextScreen.Execute(path == null ? "show" : "show " + path, output);
        return output.ToString();
    }

    /// <summary>
    /// One text screen command, then one frame.
    /// </summary>
    public static void Do(string command)
    {
        TextScreen.Execute(command, TextWriter.Null);
        EngineHost.Step();
    }

    public static bool WaitFor(string path, float seconds = 20f)
    {
        return EngineHost.RunUntil(delegate { return TextScreen.Find(path) != null; }, seconds);
    }

    /// <summary>
    /// Runs frames until what show lists holds the text.
    /// </summary>
    public static bool WaitForText(string text, float seconds = 20f)
    {
        return EngineHost.RunUntil(delegate { return Show().Contains(text); }, seconds);
    }

    /// <summary>
    /// Starts the game, registers a new account, creates a role of that name and waits for it in the
    /// world (its name over its head). Returns the account name (the password is secret1).
    /// </summary>
    public static string EnterWorld(string roleName)
    {
        LoopbackServer.Start();
        End();
        StartGame();
        Assert.True(WaitFor("UI_OwnLogin/m_InputAccount"), Show());
        string account = roleName.ToLowerInvariant() + "_" + (++s_nAccounts);
        Do("press UI_OwnLogin OnRegBtnClick");
        Do("type Register/m_InputAccount " + account);
        Do("type Register/m_InputPwd secret1");
        Do("type Register/m_InputConfirm secret1");
        Do("press UI_OwnLogin/Register OnNextBtnClick");
        Assert.True(WaitFor("UI_CreateRole/m_InputRoleName"), Show());
        Do("type UI_CreateRole/m_InputRoleName " + roleName);
        Do("press UI_CreateRole OnFemaleBtnClick");
        Do("press UI_CreateRole OnCreateBtnClick");
        Assert.True(WaitForText("label \"[00ff00]" + roleName + "[-]\"", 30f), Show());
        return account;
    }

    /// <summary>
    /// The errors and exceptions logged from now until the next start ("[Exception] ..." a line).
    /// </summary>
    public static StringWriter LogErrors()
    {
        StringWriter errors = new StringWriter();
        Application.RegisterLogCallback(delegate (string text, string trace, LogType type) { if (type == LogType.Error || type == LogType.Exception) errors.WriteLine("[" + type + "] " + text); });
        return errors;
    }

    /// <summary>
    /// Starts the game again and logs the account (of EnterWorld) in: its role in the world.
    /// </summary>
    public static void LogIn(string account, string roleName)
    {
        End();
        StartGame();
        Assert.True(WaitFor("UI_OwnLogin/m_InputAccount"), Show());
        Retype("UI_OwnLogin/m_InputAccount", account);
        Retype("UI_OwnLogin/m_InputPwd", "secret1");
        Do("press UI_OwnLogin OnLoginBtnClick");
        Assert.True(WaitForText("label \"[00ff00]" + roleName + "[-]\"", 30f), Show());
    }

    /// <summary>
    /// Types into an input what it is to hold, the keyboard's backspaces first taking out what it held (a
    /// remembered account, a wrong password).
    /// </summary>
    public static void Retype(string path, string text)
    {
        GameObject input = TextScreen.Find(path);
        UICamera.Type(input, new string('\b', input.GetComponent<UIInput>().text.Length) + text);
        EngineHost.Step();
    }

    /// <summary>
    /// The program reads its tables once; other tests put their own rows in, so the items and tips of res/
    /// are read again.
    /// </summary>
    public static void LoadTables()
    {
        ItemDataMgr.ParseItemData(File.OpenRead(Path.Combine(Application.dataPath, "Data/ItemData.txt")));
        SystemTipsMgr.ParseSysTip(File.OpenRead(Path.Combine(Application.dataPath, "Data/SystemTips.txt")));
    }

    /// <summary>
    /// Reads a table of res/Data again (the program reads its tables once; other tests put their own rows in).
    /// </summary>
    public static void LoadTable(string table, Action<Stream> parse)
    {
        using (Stream stream = File.OpenRead(Path.Combine(Application.dataPath, "Data", table)))
        {
            parse(stream);
        }
    }

    /// <summary>
    /// Loads the first scene as start/ does, frames in real time.
    /// </summary>
    public static void StartGame()
    {
        LoadTables();
        EngineHost.RealTime = true;
        Application.LoadLevel("Start");
        EngineHost.Step();
    }

    /// <summary>
    /// The sign-in board, come up with its rewards, closed unsigned.
    /// </summary>
    public static void CloseSignin()
    {
        Assert.True(WaitForText("m_OtherLabel  label \"x100\""), Show());
        Do("press UI_Signin OnClickCloseBtn");
        Assert.True(EngineHost.RunUntil(delegate { return TextScreen.Find("UI_Signin") == null; }, 10f), Show());
    }

    /// <summary>
    /// The peer asks the player to be friends and the player agrees (the application in its message box).
    /// </summary>
    public static void BefriendPeer(Peer peer)
    {
        peer.Send(new LoveDance.Client.Network.Friend.GameMsg_C2S_SendFriendApply { m_nRoleID = CommonLogicData.MainPlayerID });
        Assert.True(EngineHost.RunUntil(delegate { return MsgBoxData.GetUnreadCount() > 0; }, 10f));
        NetworkMgr.SendMsg(new LoveDance.Client.Network.Friend.GameMsg_C2S_AcceptApplication { m_nRoleID = peer.RoleID });
        Assert.True(EngineHost.RunUntil(delegate { return LoveDance.Client.Logic.Friend.FriendData.IsInFriendList(peer.RoleID); }, 10f));
    }

    /// <summary>
    /// The notice building entered from the world, with its briefs drawn: UI_Activity asks for the activities
    /// on each show and for its announcements once they have come, so no reply of its own is left to redraw
    /// the activity centre that a next step opens.
    /// </summary>
    public static void EnterNoticeBuilding()
    {
        Do("press World OnNoticeClick");
        Assert.True(WaitForText("UI_Activity/Briefs/Grid/Brief(Clone)/m_Title"), Show());
    }

    /// <summary>
    /// The sign-in board's first day signed (100 gold), its answer's box and the board closed.
    /// </summary>
    public static void SignInFirstDay()
    {
        Assert.True(WaitFor("UI_Signin/m_ItemList/m_ItemsGrid/m_Preb(Clone)"), Show());
        Do("press UI_Signin/m_ItemList/m_ItemsGrid/m_Preb(Clone) OnClickDay");
        Assert.True(WaitFor("TipsBox/Box/BtnOK"), Show());
        Do("press TipsBox/Box/BtnOK OnClick");
        Do("press UI_Signin OnClickCloseBtn");
    }

    /// <summary>
    /// Leaves the game: the player's data goes as at a logout, the windows and the scene are emptied and frames
    /// run in game time again. Other tests' guide step goes too, as a new start has none.
    /// </summary>
    public static void End()
    {
        EngineHost.RealTime = false;
        if (CommonLogicData.MainPlayer != null)
        {
            // a test of the parts may leave a role without the coroutine runner its teardown needs
            MainCoroutine.InitMainCoroutine();
            MainLogic.DestroyMainPlayerData();
        }
        NewGuideData.ClearNewGuideStep();
        UIMgr.DestoryAllUI();
        EngineHost.Reset();
    }
}

/// <summary>
/// A second role at the same server stand-in, for the jobs between two roles: a plain connection that
/// sends the client's requests and reads the server's messages with the client's own factory.
/// </summary>
class Peer : IDisposable
{
    readonly TcpClient m_Client;
    readonly NetworkStream m_Stream;
    readonly List<GameMsgBase> m_Received = new List<GameMsgBase>();

    public uint RoleID;
    public readonly string Account;

    /// <summary>
    /// A new account with a role of that name and sex (1 male, 2 female), in the world.
    /// </summary>
    public Peer(string roleName, byte sex = 1)
    {
        m_Client = new TcpClient("127.0.0.1", LoopbackServer.Start());
        m_Stream = m_Client.GetStream();
        m_Stream.ReadTimeout = 10000;
        Account = "peer_" + roleName.ToLowerInvariant() + "_" + Guid.NewGuid().ToString("N");
        Send(new GameMsg_C2S_CreateAccount { m_strAccount = Account, m_arPwd = XQMD5.getMd5Hash("secret1") });
        Receive(GameMsgType.MSG_S2C_RequireCreateRole);
        Send(new GameMsg_C2S_CreateRole { m_strRoleName = roleName, m_nSex = sex });
        RoleID = Receive<GameMsg_S2C_CreateRoleSuc>(GameMsgType.MSG_S2C_CreateRoleSuc).GetPacketBuffer("Attribute").GetUInt();
    }

    public void Send(GameMsgBase msg)
    {
        NetWriteBuffer body = new NetWriteBuffer();
        msg.doEncode(body);
        byte[] frame = new byte[4 + body.Length];
        BitConverter.GetBytes((ushort)frame.Length).CopyTo(frame, 0);
        BitConverter.GetBytes(msg.m_nMsgType).CopyTo(frame, 2);
        body.ToArray().CopyTo(frame, 4);
        m_Stream.Write(frame, 0, frame.Length);
    }

    /// <summary>
    /// The first message of that type from the server, reading on until it comes (the others are kept).
    /// </summary>
    public GameMsgBase Receive(GameMsgType type)
    {
        while (true)
        {
            GameMsgBase found = m_Received.Find(msg => msg.m_nMsgType == (ushort)type);
            if (found != null)
            {
                m_Received.Remove(found);
                return found;
            }
            byte[] head = Read(4);
            byte[] body = Read(BitConverter.ToUInt16(head, 0) - 4);
            GameMsgBase received = GameMsgFactory.CreateMsg(BitConverter.ToUInt16(head, 2));
            if (received != null)
            {
                received.doDecode(new NetReadBuffer(body));
                m_Received.Add(received);
            }
        }
    }

    public T Receive<T>(GameMsgType type) where T : GameMsgBase
    {
        return (T)Receive(type);
    }

    byte[] Read(int count)
    {
        byte[] buffer = new byte[count];
        int offset = 0;
        while (offset < count)
        {
            int n = m_Stream.Read(buffer, offset, count - offset);
            Assert.True(n > 0, "the server closed the connection");
            offset += n;
        }
        return buffer;
    }

    public void Dispose()
    {
        m_Client.Close();
    }
}
