/*
 * Sends login requests for many third-party account channels and reacts to the server's reply.
 * Most OnMessage handlers take one delimited parameter string, split it into token, user id,
 * account name and phone fields, fill a GameMsg_C2S_Login with a fixed PID, and pass it to
 * _SendLoginMsg. _SendLoginMsg stamps package type and version, records the PUID, caches the
 * message in m_LoginMsg, sends it and starts waiting for the login result. The handler then copies
 * PID, PUID and account name into ThirdData. Start wires network processors and Messenger
 * listeners that resend the cached message or restart the login request. A failed login or
 * connection ends the loading state, while a create-role request runs a coroutine that swaps the
 * login UI for the create-role UI.
 */
using UnityEngine;
using System.Collections;
using LoveDance.Client.Common;
using System;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Login;
using LoveDance.Client.Network.Mall;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Data.Setting;
using System.Text.RegularExpressions;
using LoveDance.Client.Logic.Ress;

/// <summary>
/// Every login handler funnels through _SendLoginMsg, so m_LoginMsg and ThirdPlatformFlag.s_PUID
/// always describe the most recently sent request.
/// </summary>
public class ThirdLoginControl : NetMonoBehaviour
{
    /// <summary>
    /// Holds the last login message handed to _SendLoginMsg. It stays null until the first send,
    /// which is why OnLoginGame checks it before resending.
    /// </summary>
    private GameMsg_C2S_Login m_LoginMsg;

    /// <summary>
    /// Registration happens here rather than at construction, so no login result, create-role or
    /// connect message is handled before Unity starts this component.
    /// </summary>
    void Start()
    {
        // A non-zero result code is turned into an error box; a zero result is not acted on in
        // this class.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_ACCOUNT_LoginResult, OnRoleLoginRes);
        // The server asking for a new role leads to the create-role coroutine.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequireCreateRole, OnRequireRole);
        // Only a failed connect is acted on: it cancels the login wait and ends the loading state.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_SYSTEM_connect, OnConnected);
        // Requests the login parameters straight away, so the first login attempt starts as soon
        // as the component starts.
        GetThirdLoginUI();
        // "Third_LoginGame" resends the cached message, and "Show_ThirdLogin" re-runs the whole
        // parameter request.
        Messenger.AddListener("Third_LoginGame", OnLoginGame);
        Messenger.AddListener("Show_ThirdLogin", GetThirdLoginUI);
    }

    /// <summary>
    /// Removes the two Messenger listeners added in Start, so a destroyed component no longer
    /// receives "Third_LoginGame" or "Show_ThirdLogin" broadcasts.
    /// </summary>
    public override void OnDestroyEx()
    {
        Messenger.RemoveListener("Third_LoginGame", OnLoginGame);
        Messenger.RemoveListener("Show_ThirdLogin", GetThirdLoginUI);
        // The base teardown runs last, after this class's own listeners are gone.
        base.OnDestroyEx();
    }

    /// <summary>
    /// Re-runs the same request path as Start and the "Show_ThirdLogin" broadcast.
    /// </summary>
    void Reconnect()
    {
        GetThirdLoginUI();
    }

    /// <summary>
    /// Each of the two recognised platform values passes its own fixed login string to GlobalFunc's
    /// payment-string setter. Any other value skips that call but still resets the three first-time
    /// flags below.
    /// </summary>
    void GetTencentLogin(ThirdData.TencentPlatform platform)
    {
        if (platform == ThirdData.TencentPlatform.QQ)
        {
            GlobalFunc.SetPlatformPaymentStringTencent("qqLogin");
        }
        else if (platform == ThirdData.TencentPlatform.WeChat)
        {
            GlobalFunc.SetPlatformPaymentStringTencent("wxLogin");
        }
        // Setting these three MainLogic flags makes the later world entry, mall opening and
        // personal board count as first-time again for the new login.
        MainLogic.FirstEnterWorld = true;
        MainLogic.FirstEnterMall = true;
        MainLogic.FirstOpenPersonalBoard = true;

    }


    /// <summary>
    /// Hands OnMessageVTCINDONESIA to PCommonLogic as the callback that receives the login
    /// parameter string, then resets the same three first-time flags as GetTencentLogin.
    /// </summary>
    void GetThirdLoginUI()
    {
        // The login message is only built when the callback runs with a non-empty parameter; this
        // call itself sends nothing over the network.
        PCommonLogic.SendLoginMessage(OnMessageVTCINDONESIA);
        MainLogic.FirstEnterWorld = true;
        MainLogic.FirstEnterMall = true;
        MainLogic.FirstOpenPersonalBoard = true;
    }

    /// <summary>
    /// Expects "PUID&amp;token&amp;account&amp;phone", split on a single '&amp;', and logs in with
    /// PID 2. For example "u1&amp;t9&amp;name&amp;123" gives PUID "u1", token "t9", account "name"
    /// and phone "123".
    /// </summary>
    void OnMessageDownjoy(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;

        // The pattern \& matches one literal ampersand. No null or empty check runs before this
        // split, and fewer than four parts make the indexing below throw IndexOutOfRangeException.
        string[] strParams = Regex.Split(strParam, @"\&");
        string strPUID = strParams[0];
        string strToken = strParams[1];
        string strAccountName = strParams[2];
        string phoneNumber = strParams[3];
        // Only an empty token, the second field, stops the login here. The switch-player flag
        // above has already been cleared by then.
        if (string.IsNullOrEmpty(strToken))
        {
            return;
        }

        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        // _SendLoginMsg writes package type and version again, so the values sent are the ones it
        // sets.
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 2;
        loginMsg.m_nPUID = strPUID;
        loginMsg.m_strToken = strToken;
        loginMsg.m_strAccountName = strAccountName;
        // The password field always holds the MD5 hash of the same fixed string, whatever the
        // channel or user. Every handler in this class sets it the same way.
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        loginMsg.m_phoneNumber = phoneNumber;

        // Sending happens before ThirdData is updated. Anything reacting to the send inside
        // _SendLoginMsg still sees the previous login's ThirdData values.
        _SendLoginMsg(loginMsg);

        // ThirdData stores the PID as text, so PID 2 becomes "2".
        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }


    /// <summary>
    /// This is the common send path for every handler, and its steps run in a fixed order. It
    /// stamps the header fields, records the PUID for the platform layer, caches the message for
    /// OnLoginGame, sends it, starts waiting for the result and then broadcasts "Third_LoginSuc".
    /// That broadcast fires as soon as the request is sent, before any server reply.
    /// </summary>
    void _SendLoginMsg(GameMsgBase msg)
    {
        // The cast throws InvalidCastException for anything other than a GameMsg_C2S_Login. All
        // callers in this class pass that type.
        GameMsg_C2S_Login loginMsg = (GameMsg_C2S_Login)msg;
        // Overwrites whatever the caller set, so handlers that skip these two fields still send
        // the current package type and version.
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;

        ThirdPlatformFlag.s_PUID = loginMsg.m_nPUID;

        // Caching the message here is what lets a later "Third_LoginGame" broadcast resend the
        // same credentials without reparsing.
        m_LoginMsg = loginMsg;

        NetworkMgr.SendMsg(loginMsg);
        // The wait is for MSG_ACCOUNT_LoginResult. OnConnected ends it early through StopWaiting
        // when the connection fails.
        MsgWaitControl.StartWaiting(GameMsgType.MSG_ACCOUNT_LoginResult);

        Messenger.Broadcast("Third_LoginSuc");
    }

    /// <summary>
    /// Expects "token&amp;@&amp;phone" and logs in with PID 3, sending PUID and account name as
    /// empty strings.
    /// </summary>
    void OnMessageUCWeb(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;

        // A null or empty parameter returns before anything is sent, but only after the
        // switch-player flag has been cleared.
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // Regex.Split keeps empty parts: "abc&@&" yields ["abc", ""], so a missing phone arrives
        // as an empty string rather than an exception.
        string[] strParams = Regex.Split(strParam, "&@&");
        string strSession = strParams[0];
        string phoneNumber = strParams[1];

        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 3;
        loginMsg.m_nPUID = string.Empty;
        loginMsg.m_strToken = strSession;
        loginMsg.m_strAccountName = string.Empty;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        loginMsg.m_phoneNumber = phoneNumber;

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }

    /// <summary>
    /// Expects "token&amp;@&amp;PUID&amp;@&amp;account&amp;@&amp;phone" and logs in with PID 5.
    /// Four parts are required, or the indexing throws.
    /// </summary>
    void OnMessageWL91(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] strParams = Regex.Split(strParam, "&@&");
        string strSession = strParams[0];
        string strPUID = strParams[1];
        string strAccountName = strParams[2];
        string phoneNumber = strParams[3];

        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 5;
        loginMsg.m_nPUID = strPUID;
        loginMsg.m_strToken = strSession;
        loginMsg.m_strAccountName = strAccountName;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        loginMsg.m_phoneNumber = phoneNumber;

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;

    }

    /// <summary>
    /// Uses the same four-part "token&amp;@&amp;PUID&amp;@&amp;account&amp;@&amp;phone" layout as
    /// the handler above, with PID 6.
    /// </summary>
    void OnMessageMIUI(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] strParams = Regex.Split(strParam, "&@&");
        string strSession = strParams[0];
        string strPUID = strParams[1];
        string strAccountName = strParams[2];
        string phoneNumber = strParams[3];

        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 6;
        loginMsg.m_nPUID = strPUID;
        loginMsg.m_strToken = strSession;
        loginMsg.m_strAccountName = strAccountName;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        loginMsg.m_phoneNumber = phoneNumber;

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;

    }

    /// <summary>
    /// Expects "openId&amp;@&amp;token&amp;@&amp;phone&amp;@&amp;account", with the phone before
    /// the account name. The open id is sent as the PUID, and the login uses PID 4.
    /// </summary>
    void OnMessageTencent(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // For "o1&@&s1&@&555&@&nick", the PUID is "o1", the token "s1", the phone "555" and the
        // account "nick".
        string[] strParams = Regex.Split(strParam, "&@&");
        string strOpenId = strParams[0];
        string strSession = strParams[1];
        string phoneNumber = strParams[2];
        string strAccountName = strParams[3];

        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 4;
        loginMsg.m_nPUID = strOpenId;
        loginMsg.m_strToken = strSession;
        loginMsg.m_strAccountName = strAccountName;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        loginMsg.m_phoneNumber = phoneNumber;

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }

    /// <summary>
    /// Expects "token&amp;@&amp;phone" and logs in with PID 8. PUID and account name are sent
    /// empty, as in the two-part handler with PID 3.
    /// </summary>
    void OnMessageQh360(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] strParams = Regex.Split(strParam, "&@&");
        string strSession = strParams[0];
        string phoneNumber = strParams[1];

        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 8;
        loginMsg.m_nPUID = string.Empty;
        loginMsg.m_strToken = strSession;
        loginMsg.m_strAccountName = string.Empty;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        loginMsg.m_phoneNumber = phoneNumber;

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }

    /// <summary>
    /// Expects "PUID&amp;@&amp;token&amp;@&amp;phone" and logs in with PID 9. The account name is
    /// never assigned, so ThirdData.m_AccountName receives whatever default GameMsg_C2S_Login gives
    /// that field.
    /// </summary>
    void OnMessageBaiDu(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] strParams = Regex.Split(strParam, "&@&");
        string strPid = strParams[0];
        string strToken = strParams[1];
        string phoneNumber = strParams[2];

        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 9;
        loginMsg.m_nPUID = strPid;
        loginMsg.m_strToken = strToken;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        loginMsg.m_phoneNumber = phoneNumber;

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }

    /// <summary>
    /// Expects "token&amp;@&amp;PUID&amp;@&amp;account&amp;@&amp;phone" and logs in with PID 10.
    /// </summary>
    void OnMessageKuWo(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] strParams = Regex.Split(strParam, "&@&");
        string strToken = strParams[0];
        string strPuid = strParams[1];
        string strAccountName = strParams[2];
        string phoneNumber = strParams[3];

        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 10;
        loginMsg.m_nPUID = strPuid;
        loginMsg.m_strToken = strToken;
        loginMsg.m_strAccountName = strAccountName;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        loginMsg.m_phoneNumber = phoneNumber;

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }

    /// <summary>
    /// Uses the same four-part "token&amp;@&amp;PUID&amp;@&amp;account&amp;@&amp;phone" layout as
    /// the handler above, with PID 11.
    /// </summary>
    void OnMessage4399(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] strParams = Regex.Split(strParam, "&@&");
        string strToken = strParams[0];
        string strPuid = strParams[1];
        string strAccountName = strParams[2];
        string phoneNumber = strParams[3];

        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 11;
        loginMsg.m_nPUID = strPuid;
        loginMsg.m_strToken = strToken;
        loginMsg.m_strAccountName = strAccountName;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        loginMsg.m_phoneNumber = phoneNumber;

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }

    /// <summary>
    /// Expects at least five "&amp;@&amp;"-separated parts: token at 0, PUID at 1, phone at 3 and
    /// account at 4. Part 2 is not read. The login uses PID 14.
    /// </summary>
    void OnMessageKingsoft(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // With "t&@&p&@&x&@&555&@&acc", the "x" part is skipped, the phone becomes "555" and the
        // account "acc". Four parts would throw on index 4.
        string[] strParams = Regex.Split(strParam, "&@&");
        string strToken = strParams[0];
        string strPuid = strParams[1];
        string phoneNumber = strParams[3];
        string strAccountName = strParams[4];

        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 14;
        loginMsg.m_nPUID = strPuid;
        loginMsg.m_strToken = strToken;
        loginMsg.m_strAccountName = strAccountName;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        loginMsg.m_phoneNumber = phoneNumber;

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }

    /// <summary>
    /// Reads the token from part 0 and the phone from part 2 and logs in with PID 53. Part 1 is not
    /// read, and PUID and account name keep the message defaults.
    /// </summary>
    void OnMessageYouKu(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] strParams = Regex.Split(strParam, "&@&");
        string strToken = strParams[0];
        // At least three parts are needed here even though only two are used.
        string phoneNumber = strParams[2];

        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 53;
        loginMsg.m_strToken = strToken;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        loginMsg.m_phoneNumber = phoneNumber;

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }

    /// <summary>
    /// Expects "token&amp;@&amp;phone" and logs in with PID 54. PUID and account name keep the
    /// message defaults.
    /// </summary>
    void OnMessageKuPai(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] strParams = Regex.Split(strParam, "&@&");
        string strToken = strParams[0];
        string phoneNumber = strParams[1];

        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 54;
        loginMsg.m_strToken = strToken;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        loginMsg.m_phoneNumber = phoneNumber;

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }

    /// <summary>
    /// Expects "account&amp;&amp;PUID&amp;&amp;token", split on a double ampersand, and logs in
    /// with PID 12. No phone number is set.
    /// </summary>
    void OnMessagePPHelp(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // The separator is "&&", not "&@&". A parameter with "&@&" separators would come back as a
        // single part and throw on index 1.
        string[] strParams = Regex.Split(strParam, "&&");
        string strName = strParams[0];
        string strPuid = strParams[1];
        string strToken = strParams[2];
        
        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 12;
        loginMsg.m_nPUID = strPuid;
        loginMsg.m_strToken = strToken;
        loginMsg.m_strAccountName = strName;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }

    /// <summary>
    /// Expects "token&amp;&amp;PUID" and logs in with PID 61. The account name and phone are left
    /// unset.
    /// </summary>
    void OnMessageIIApple(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] strParams = Regex.Split(strParam, "&&");
        string strUserToken = strParams[0];
        string strPuid = strParams[1];

        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 61;
        loginMsg.m_nPUID = strPuid;
        loginMsg.m_strToken = strUserToken;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }

    /// <summary>
    /// Expects "token&amp;@&amp;account&amp;@&amp;PUID&amp;@&amp;phone", with the account name
    /// before the PUID, and logs in with PID 13.
    /// </summary>
    void OnMessageTTDT(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] strParams = Regex.Split(strParam, "&@&");
        string strToken = strParams[0];
        string strAccountName = strParams[1];
        string strPuid = strParams[2];
        string phoneNumber = strParams[3];


        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 13;
        loginMsg.m_nPUID = strPuid;
        loginMsg.m_strToken = strToken;
        loginMsg.m_strAccountName = strAccountName;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        loginMsg.m_phoneNumber = phoneNumber;

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }

    /// <summary>
    /// Expects "token&amp;@&amp;PUID&amp;@&amp;account" and logs in with PID 15 without a phone
    /// number. This handler does not touch ThirdPlatformFlag.s_bSwitchPlayer at all.
    /// </summary>
    void OnMessageEfunfun(string strParam)
    {
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] strParams = Regex.Split(strParam, "&@&");
        string strSession = strParams[0];
        string strPuid = strParams[1];
        string strAccountName = strParams[2];

        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 15;
        loginMsg.m_nPUID = strPuid;
        loginMsg.m_strToken = strSession;
        loginMsg.m_strAccountName = strAccountName;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }

    /// <summary>
    /// Expects "PUID&amp;@&amp;account" and logs in with PID 16, sending an empty token.
    /// </summary>
    void OnMessageGameCenter(string strParam)
    {
        // The raw parameter is logged before the empty check, so null or empty input is logged
        // too.
        Debug.Log("platform is "+strParam);

        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] strParams = Regex.Split(strParam, "&@&");
        string strPid = strParams[0];
        string AccountName = strParams[1];

        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 16;
        loginMsg.m_nPUID = strPid;
        loginMsg.m_strToken = string.Empty;
        loginMsg.m_strAccountName = AccountName;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }

    /// <summary>
    /// Expects "token&amp;@&amp;account&amp;@&amp;PUID&amp;@&amp;phone" and logs in with PID 18.
    /// </summary>
    void OnMessageDDL(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] strParams = Regex.Split(strParam, "&@&");
        string accessToken = strParams[0];
        string username = strParams[1];
        string dduid = strParams[2];
        string phoneNumber = strParams[3];

        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 18;
        loginMsg.m_nPUID = dduid;
        loginMsg.m_strToken = accessToken;
        loginMsg.m_strAccountName = username;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        loginMsg.m_phoneNumber = phoneNumber;

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }

    /// <summary>
    /// Expects "token&amp;@&amp;account&amp;@&amp;PUID" and logs in with PID 7. No phone number is
    /// set.
    /// </summary>
    void OnMessageIOS(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] strParams = Regex.Split(strParam, "&@&");
        string strToken = strParams[0];
        string username = strParams[1];
        string strPuid = strParams[2];

        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 7;
        loginMsg.m_nPUID = strPuid;
        loginMsg.m_strToken = strToken;
        loginMsg.m_strAccountName = username;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }

    /// <summary>
    /// Expects "account&amp;@&amp;PUID&amp;@&amp;token&amp;@&amp;phone", with the account name
    /// first, and logs in with PID 19.
    /// </summary>
    void OnMessageOPPO(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] strParams = Regex.Split(strParam, "&@&");
        string userName = strParams[0];
        string uid = strParams[1];
        string userToken = strParams[2];
        string phoneNumber = strParams[3];

        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 19;
        loginMsg.m_nPUID = uid;
        loginMsg.m_strToken = userToken;
        loginMsg.m_strAccountName = userName;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        loginMsg.m_phoneNumber = phoneNumber;

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }

    /// <summary>
    /// Expects "account__PUID__token", split on a double underscore, and logs in with PID 45. No
    /// phone number is set.
    /// </summary>
    void OnMessageItools(string strParam)
    {
        Debug.Log("C#-OnMessageItools");

        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        // For "nick__42__tok", the account is "nick", the PUID "42" and the token "tok".
        string[] strParams = Regex.Split(strParam, "__");
        string username = strParams[0];
        string uid = strParams[1];
        string userToken = strParams[2];

        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 45;
        loginMsg.m_nPUID = uid;
        loginMsg.m_strToken = userToken;
        loginMsg.m_strAccountName = username;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }

    /// <summary>
    /// Expects "token&amp;@&amp;account&amp;@&amp;PUID&amp;@&amp;phone" and logs in with PID 20.
    /// </summary>
    void OnMessageWDJ(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] strParams = Regex.Split(strParam, "&@&");
        string accessToken = strParams[0];
        string username = strParams[1];
        string userId = strParams[2];
        string phoneNumber = strParams[3];

        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 20;
        loginMsg.m_nPUID = userId;
        loginMsg.m_strToken = accessToken;
        loginMsg.m_strAccountName = username;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        loginMsg.m_phoneNumber = phoneNumber;

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }

    /// <summary>
    /// Does not split its input: the whole parameter string becomes the token. The login uses PID
    /// 21 with empty PUID and account name.
    /// </summary>
    void OnMessageKuaiyong(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 21;
        loginMsg.m_nPUID = string.Empty;
        loginMsg.m_strToken = strParam;
        loginMsg.m_strAccountName = string.Empty;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }

    /// <summary>
    /// Like the handler above, the whole parameter string is the token. Here the PID is 58, and
    /// package type and version are supplied only by _SendLoginMsg.
    /// </summary>
    void OnMessageKY7659(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_nPID = 58;
        loginMsg.m_nPUID = string.Empty;
        loginMsg.m_strToken = strParam;
        loginMsg.m_strAccountName = string.Empty;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;

        // Logs only after the send and the ThirdData update, so the message is not written when
        // the parameter is empty.
        Debug.Log("strParam received");
    }

    /// <summary>
    /// Uses the same double-underscore "account__PUID__token" layout as the PID 45 handler, with
    /// PID 22.
    /// </summary>
    void OnMessageTongBuTui(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] strParams = Regex.Split(strParam, "__");
        string username = strParams[0];
        string uid = strParams[1];
        string userToken = strParams[2];

        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 22;
        loginMsg.m_nPUID = uid;
        loginMsg.m_strToken = userToken;
        loginMsg.m_strAccountName = username;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }

    /// <summary>
    /// Expects "PUID&amp;@&amp;account&amp;@&amp;token&amp;@&amp;phone" and logs in with PID 23.
    /// </summary>
    void OnMessageAnZhi(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] strParams = Regex.Split(strParam, "&@&");
        string userUin = strParams[0];
        string userName = strParams[1];
        string userToken = strParams[2];
        string phoneNumber = strParams[3];

        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 23;
        loginMsg.m_nPUID = userUin;
        loginMsg.m_strToken = userToken;
        loginMsg.m_strAccountName = userName;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        loginMsg.m_phoneNumber = phoneNumber;

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }

    /// <summary>
    /// Expects "token&amp;@&amp;phone" and logs in with PID 24. PUID and account name keep the
    /// message defaults.
    /// </summary>
    void OnMessageLenovo(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] strParams = Regex.Split(strParam, "&@&");
        string userToken = strParams[0];
        string phoneNumber = strParams[1];

        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 24;
        loginMsg.m_strToken = userToken;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        loginMsg.m_phoneNumber = phoneNumber;

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }

    /// <summary>
    /// Expects "PUID&amp;@&amp;account&amp;@&amp;token&amp;@&amp;phone" and logs in with PID 25.
    /// </summary>
    void OnMessageAliBaBa(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] strParams = Regex.Split(strParam, "&@&");
        string aid = strParams[0];
        string userName = strParams[1];
        string userToken = strParams[2];
        string phoneNumber = strParams[3];

        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 25;
        loginMsg.m_nPUID = aid;
        loginMsg.m_strToken = userToken;
        loginMsg.m_strAccountName = userName;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        loginMsg.m_phoneNumber = phoneNumber;

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }

    /// <summary>
    /// Uses the same four-part "PUID&amp;@&amp;account&amp;@&amp;token&amp;@&amp;phone" layout as
    /// the handler above, with PID 26.
    /// </summary>
    void OnMessageYingYongHui(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] strParams = Regex.Split(strParam, "&@&");
        string pkey = strParams[0];
        string username = strParams[1];
        string userToken = strParams[2];
        string phoneNumber = strParams[3];

        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 26;
        loginMsg.m_nPUID = pkey;
        loginMsg.m_strToken = userToken;
        loginMsg.m_strAccountName = username;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        loginMsg.m_phoneNumber = phoneNumber;

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }

    /// <summary>
    /// Expects "account&amp;@&amp;PUID&amp;@&amp;token&amp;@&amp;phone" and logs in with PID 28.
    /// The parts are read out of order, but each name matches its index.
    /// </summary>
    void OnMessageVivo(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] strParams = Regex.Split(strParam, "&@&");
        string username = strParams[0];
        string userToken = strParams[2];
        string uid = strParams[1];
        string phoneNumber = strParams[3];

        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 28;
        loginMsg.m_nPUID = uid;
        loginMsg.m_strToken = userToken;
        loginMsg.m_strAccountName = username;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        loginMsg.m_phoneNumber = phoneNumber;

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }

    /// <summary>
    /// Expects "token&amp;@&amp;account&amp;@&amp;PUID&amp;@&amp;phone" and logs in with PID 29.
    /// The token is read last, from index 0.
    /// </summary>
    void OnMessageXunLei(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] strParams = Regex.Split(strParam, "&@&");
        string accountName = strParams[1];
        string userId = strParams[2];
        string UUToken = strParams[0];
        string phoneNumber = strParams[3];

        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 29;
        loginMsg.m_nPUID = userId;
        loginMsg.m_strToken = UUToken;
        loginMsg.m_strAccountName = accountName;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        loginMsg.m_phoneNumber = phoneNumber;

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }

    /// <summary>
    /// Uses the same "token&amp;@&amp;account&amp;@&amp;PUID&amp;@&amp;phone" layout as the handler
    /// above, with PID 30.
    /// </summary>
    void OnMessageSy37(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] strParams = Regex.Split(strParam, "&@&");
        string uid = strParams[2];
        string accessToken = strParams[0];
        string accountName = strParams[1];
        string phoneNumber = strParams[3];

        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 30;
        loginMsg.m_nPUID = uid;
        loginMsg.m_strToken = accessToken;
        loginMsg.m_strAccountName = accountName;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        loginMsg.m_phoneNumber = phoneNumber;


        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }

    /// <summary>
    /// Uses the same "token&amp;@&amp;account&amp;@&amp;PUID&amp;@&amp;phone" layout with PID 32.
    /// The first part is sent as the token field.
    /// </summary>
    void OnMessageHuaWei(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] strParams = Regex.Split(strParam, "&@&");
        string playerID = strParams[2];
        string gameAuthSign = strParams[0];
        string accountName = strParams[1];
        string phoneNumber = strParams[3];

        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 32;
        loginMsg.m_nPUID = playerID;
        loginMsg.m_strToken = gameAuthSign;
        loginMsg.m_strAccountName = accountName;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        loginMsg.m_phoneNumber = phoneNumber;

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }

    /// <summary>
    /// This is the callback handed to PCommonLogic in GetThirdLoginUI. It expects
    /// "PUID&amp;@&amp;account&amp;@&amp;token&amp;@&amp;phone" and logs in with PID 66.
    /// </summary>
    void OnMessageVTCINDONESIA(string strParam)
    {
        Debug.Log("C# : login parameters received");
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] strParams = Regex.Split(strParam, "&@&");
        string userId = strParams[0];
        string userName = strParams[1];
        string sessionId = strParams[2];
        // Both switch-player flags are cleared only after a non-empty parameter has been split.
        // Null or empty input returns earlier and leaves both flags unchanged.
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        ThirdPlatformFlag.s_bSwitchPlayer_ID = false;
        string phoneNumber = strParams[3];

        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        // Package type and version are not set here, so the values sent come only from
        // _SendLoginMsg.
        loginMsg.m_nPID = 66;
        loginMsg.m_nPUID = userId;
        loginMsg.m_strToken = sessionId;
        loginMsg.m_strAccountName = userName;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        loginMsg.m_phoneNumber = phoneNumber;

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }


    /// <summary>
    /// Expects "token&amp;@&amp;account&amp;@&amp;PUID&amp;@&amp;phone" and logs in with PID 39.
    /// </summary>
    void OnMessageKuGou(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] strParams = Regex.Split(strParam, "&@&");
        string token = strParams[0];
        string accountName = strParams[1];
        string userId = strParams[2];
        string phoneNumber = strParams[3];

        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 39;
        loginMsg.m_nPUID = userId;
        loginMsg.m_strToken = token;
        loginMsg.m_strAccountName = accountName;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        loginMsg.m_phoneNumber = phoneNumber;

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }

    /// <summary>
    /// Expects "account&amp;@&amp;PUID&amp;@&amp;token&amp;@&amp;phone" and logs in with PID 40.
    /// </summary>
    void OnMessageAmigo(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] strParams = Regex.Split(strParam, "&@&");
        string accessToken = strParams[2];
        string uid = strParams[1];
        string name = strParams[0];
        string phoneNumber = strParams[3];

        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 40;
        loginMsg.m_nPUID = uid;
        loginMsg.m_strToken = accessToken;
        loginMsg.m_strAccountName = name;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        loginMsg.m_phoneNumber = phoneNumber;

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }


    /// <summary>
    /// Expects "account&amp;@&amp;token&amp;@&amp;phone" and logs in with PID 41. The PUID is never
    /// assigned, so ThirdData.m_Puid receives the message default.
    /// </summary>
    void OnMessagePPW(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] strParams = Regex.Split(strParam, "&@&");
        string accessToken = strParams[1];
        string username = strParams[0];
        string phoneNumber = strParams[2];

        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 41;
        loginMsg.m_strToken = accessToken;
        loginMsg.m_strAccountName = username;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        loginMsg.m_phoneNumber = phoneNumber;

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }

    /// <summary>
    /// Does not split its input: the whole parameter is the token. The login uses PID 42 with empty
    /// PUID and account name.
    /// </summary>
    void OnMessageAisi(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string accessToken = strParam;

        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 42;
        loginMsg.m_nPUID = string.Empty;
        loginMsg.m_strToken = accessToken;
        loginMsg.m_strAccountName = string.Empty;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }

    /// <summary>
    /// Expects "PUID&amp;@&amp;account&amp;@&amp;phone" and logs in with PID 43. No token is
    /// assigned.
    /// </summary>
    void OnMessageYYGame(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] strParams = Regex.Split(strParam, "&@&");
        string userID = strParams[0];
        string username = strParams[1];
        string phoneNumber = strParams[2];

        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 43;
        loginMsg.m_nPUID = userID;
        loginMsg.m_strAccountName = username;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        loginMsg.m_phoneNumber = phoneNumber;

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }

    /// <summary>
    /// Expects "content&amp;@&amp;account&amp;@&amp;phone" and logs in with PID 49. The first part
    /// is sent in the PUID field, and no token is assigned.
    /// </summary>
    void OnMessageYOUYOU(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] strParams = Regex.Split(strParam, "&@&");
        string auth_file_content = strParams[0];
        string user_name = strParams[1];
        string phoneNumber = strParams[2];

        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 49;
        loginMsg.m_nPUID = auth_file_content;
        loginMsg.m_strAccountName = user_name;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        loginMsg.m_phoneNumber = phoneNumber;

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }

    /// <summary>
    /// Expects "PUID&amp;@&amp;account&amp;@&amp;token&amp;@&amp;phone" and logs in with PID 47.
    /// </summary>
    void OnMessagePPS(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] strParams = Regex.Split(strParam, "&@&");
        string pcid = strParams[0];
        string username = strParams[1];
        string sid = strParams[2];
        string phoneNumber = strParams[3];

        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 47;
        loginMsg.m_nPUID = pcid;
        loginMsg.m_strAccountName = username;
        loginMsg.m_strToken = sid;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        loginMsg.m_phoneNumber = phoneNumber;

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }

    /// <summary>
    /// Expects "content&amp;@&amp;userId&amp;@&amp;phone" and logs in with PID 48. The first part
    /// goes into the PUID field and the second into the token field. The account name is not set.
    /// </summary>
    void OnMessageDOUDOU(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] strParams = Regex.Split(strParam, "&@&");
        string auth_file_content = strParams[0];
        string user_id = strParams[1];
        string phoneNumber = strParams[2];

        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 48;
        loginMsg.m_nPUID = auth_file_content;
        loginMsg.m_strToken = user_id;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        loginMsg.m_phoneNumber = phoneNumber;

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }

    /// <summary>
    /// Expects "PUID&amp;&amp;token", split on a double ampersand, and logs in with PID 57. The
    /// account name and phone are not set.
    /// </summary>
    void OnMessageXY(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] strParams = Regex.Split(strParam, "&&");
        string strUID = strParams[0];
        string strToken = strParams[1];
        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 57;
        loginMsg.m_nPUID = strUID;
        loginMsg.m_strToken = strToken;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");

        _SendLoginMsg(loginMsg);

        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
    }

    /// <summary>
    /// Expects "token&amp;@&amp;phone" and logs in with PID 52. This is the one handler that fills
    /// ThirdData before sending rather than after.
    /// </summary>
    void OnMessageDIANXIN(string strParam)
    {
        ThirdPlatformFlag.s_bSwitchPlayer = false;
        if (string.IsNullOrEmpty(strParam))
        {
            return;
        }
        string[] strParams = Regex.Split(strParam, "&@&");
        string strToken = strParams[0];
        string strPhoneNumber = strParams[1];
        GameMsg_C2S_Login loginMsg = new GameMsg_C2S_Login();
        loginMsg.m_PackageType = (byte)CommonValue.s_PackageType;
        loginMsg.m_nVID = (byte)GlobalValue.s_Version;
        loginMsg.m_nPID = 52;
        loginMsg.m_strToken = strToken;
        loginMsg.m_arPwd = XQMD5.getMd5Hash("ABC1234567890!@#");
        loginMsg.m_phoneNumber = strPhoneNumber;
        // Because ThirdData is written first here, PID "52" is already stored by the time
        // _SendLoginMsg broadcasts "Third_LoginSuc".
        ThirdData.m_Pid = loginMsg.m_nPID.ToString();
        ThirdData.m_Puid = loginMsg.m_nPUID;
        ThirdData.m_AccountName = loginMsg.m_strAccountName;
        _SendLoginMsg(loginMsg);
    }

    /// <summary>
    /// Reacts only to failure. A non-zero nResult shows the tip text looked up from m_strError in a
    /// yes-box and broadcasts "Game_LoadResEnd" with true.
    /// </summary>
    private void OnRoleLoginRes(GameMsgBase msg)
    {
        GameMsg_LoginResult loginResMsg = (GameMsg_LoginResult)msg;
        if (loginResMsg.nResult != 0)
        {
            GameExitControl.ShowYesBox(SystemTips.GetTipsContent(loginResMsg.m_strError), null);
            // The same broadcast is sent by OnConnected on a failed connect, so both failure paths
            // leave loading in the same state.
            Messenger<bool>.Broadcast("Game_LoadResEnd", true);
            return;
        }
    }

    /// <summary>
    /// The coroutine runs on MainCoroutine.mainCoroutine instead of this component, so its lifetime
    /// is tied to that object.
    /// </summary>
    private void OnRequireRole(GameMsgBase msg)
    {
        MainCoroutine.mainCoroutine.StartCoroutine(OnShowCreateRoleUI());
    }

    /// <summary>
    /// Runs four steps in order: show the switching screen, load shared client resources, replace
    /// all UI with the create-role UI, then store the last server id and hide the switching screen.
    /// Each nested IEnumerator is driven by hand with MoveNext. Its Current value is discarded, so
    /// every inner step takes exactly one frame.
    /// </summary>
    private IEnumerator OnShowCreateRoleUI()
    {
        // The switching screen goes up first, so it covers the resource loading and the UI
        // teardown that follow.
        IEnumerator itor = SwitchingControl.ShowSwitching();
        while (itor.MoveNext())
        {
            yield return null;
        }

        // 加载通用的资源
        itor = ClientResourcesMgr.LoadClientResource();
        // Loading continues only once this enumerator has no more steps, one step per frame.
        while (itor.MoveNext())
        {
            yield return null;
        }

        // All managed UI is destroyed before the create-role UI is shown, so no login windows
        // remain under it.
        UIMgr.DestoryAllUI();

        // GameObject.Find returns null when no active object is named "LoginUI". The null check
        // makes this step a no-op in that case.
        GameObject preObject = GameObject.Find("LoginUI");
        if (preObject != null)
        {
            Destroy(preObject);
        }

        // The create-role UI is shown with a null second argument, one step per frame like the
        // loops above.
        itor = UIMgr.ShowUIAsync(UIFlag.UI_CreateRole, null);
        while (itor.MoveNext())
        {
            yield return null;
        }

        // PlayerSetting.LastServerID is updated only after the create-role UI has been shown, just
        // before the switching screen is hidden.
        PlayerSetting.LastServerID = ThirdData.m_LastServerId;
        SwitchingControl.HideSwitching();
    }

    /// <summary>
    /// Handles the "Third_LoginGame" broadcast by resending the cached message unchanged. It does
    /// not pass through _SendLoginMsg, so package type and version are not restamped and
    /// "Third_LoginSuc" is not broadcast again.
    /// </summary>
    void OnLoginGame()
    {
		// Before any handler has sent a login, m_LoginMsg is null and the broadcast does nothing.
		if (m_LoginMsg != null)
		{
            // s_PUID is restored from the cached message, matching what _SendLoginMsg recorded for
            // the first send.
            ThirdPlatformFlag.s_PUID = m_LoginMsg.m_nPUID;
			NetworkMgr.SendMsg(m_LoginMsg);
			MsgWaitControl.StartWaiting (GameMsgType.MSG_ACCOUNT_LoginResult);
		}
    }

    /// <summary>
    /// Reacts only to a failed connect. It stops the login-result wait started by _SendLoginMsg and
    /// broadcasts "Game_LoadResEnd" with true. A successful connect needs no action here.
    /// </summary>
    void OnConnected(GameMsgBase msg)
    {
        GAMEMSG_SYSTEM_connect backMsg = (GAMEMSG_SYSTEM_connect)msg;
        if (!backMsg.m_bSucceed)
        {
            MsgWaitControl.StopWaiting();
            Messenger<bool>.Broadcast("Game_LoadResEnd", true);
            return;
        }
    }
}
