/*
 * Drives the account login window. It fills the inputs from a saved account file, checks what the
 * user types, sends login requests and handles the server's replies. Typed credentials are held as
 * pending values through RemeberTempAcc. The account file is written or removed by _RemeberRealAcc
 * only after the server reports success for a login or an account creation. The registration panel
 * shares these same pending values. When the server asks for a role to be created, a coroutine
 * switches to the role creation UI.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Network;
using LoveDance.Client.Logic;
using OwnGame;
using LoveDance.Client.Data.Setting;
using LoveDance.Client.Data;
using LoveDance.Client.Network.Login;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Ress;

/// <summary>
/// Description:用户登录界面控制
/// </summary>
public class OwnLoginControl : UIWnd
{
    [SerializeField] OwnLogin_Reg   m_RegisterUI        = null;
    [SerializeField] UIInput        m_InputAccount      = null;
    [SerializeField] UIInput        m_InputPwd          = null;
    [SerializeField] UICheckboxExtern  m_RadioRemember     = null;
    [SerializeField] GameObject     m_ForgetPwd         = null;
    [SerializeField] GameObject     m_SinaLoginBtn      = null;

    /// <summary>
    /// Local state of the remember checkbox. It is copied into PlayerSetting.RemeberPwd only when a
    /// server success reply reaches _RemeberRealAcc.
    /// </summary>
    private bool m_bRememberPwd = false;
    /// <summary>
    /// Pending account and password. _InitAcc loads them from the file, every login or registration
    /// attempt replaces them, and they are cleared when remembering is off.
    /// </summary>
    private string m_strAccount = string.Empty;
    private string m_strPwd     = string.Empty;

    /// <summary>
    /// Holds two lines, the account and then the password, each passed through XQConvert.Encrypt.
    /// </summary>
    private readonly string m_strAccFilePath = CommonValue.ConfDir + "AccountSetting"; //记住密码账号信息

    private void Start()
    {
        // Handlers are registered once here and stay for the life of the component. The connect
        // handler ends the wait indicator if the connection fails.
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_SYSTEM_connect, OnConnectRes);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_ACCOUNT_CreateAccountResult, OnCreateAccountRes);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_ACCOUNT_LoginResult, OnRoleLoginRes);
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_RequireCreateRole, OnRequireRole);
    }

    //外部调用
    public override void OnAwake()
    {
        _InitAcc();
    }

    public override void OnShowWnd(WndData wndData)
    {
        m_ForgetPwd.SetActive(false);
        m_SinaLoginBtn.SetActive(false);
        m_RegisterUI.gameObject.SetActive(false);
        
        // Shows the last pending or remembered values, so after a failed login the typed account
        // and password appear again.
        m_InputAccount.text = m_strAccount;
        m_InputPwd.text = m_strPwd;
        m_RadioRemember.CheckedInstantly = m_bRememberPwd;

        //登出游戏后，需要检查这些
        MainLogic.FirstEnterWorld = true;
        MainLogic.FirstEnterMall = true;
        MainLogic.FirstOpenPersonalBoard = true;
        
        base.OnShowWnd(wndData);
    }

    public void RemeberTempAcc(string strAccount, string strPwd)
    {
        m_strAccount = strAccount;
        m_strPwd = strPwd;
    }

    //注册按钮
    void OnRegBtnClick()
    {
        m_RegisterUI.PrepareReg();
    }

    //登入按钮
    void OnLoginBtnClick()
    {
        // Checks run in order: empty account, empty password, then Chinese characters in the
        // password. The first failure shows its tip and nothing is sent.
        if (m_InputAccount.text.Length > 0)
        {
            if (m_InputPwd.text.Length > 0)
            {
                if (!CommonFunc.HasChinese(m_InputPwd.text))
                {
                    // Stored before sending so that a successful OnRoleLoginRes saves exactly what
                    // was submitted.
                    RemeberTempAcc(m_InputAccount.text, m_InputPwd.text);

                    // Only the XQMD5.getMd5Hash result of the password is sent. m_nPUID and
                    // m_strToken are sent empty.
                    NetworkMgr.SendMsg(new GameMsg_C2S_Login
                    {
                        m_PackageType = (byte)CommonValue.s_PackageType,
                        m_nVID = (byte)GlobalValue.s_Version,
                        m_strAccountName = m_InputAccount.text,
                        m_nPID = (int)PlatformType.PT_CLIENT,
                        m_nPUID = string.Empty,
                        m_strToken = string.Empty,
                        m_arPwd = XQMD5.getMd5Hash(m_InputPwd.text)
                    });

                    //wait
                    MsgWaitControl.StartWaiting(GameMsgType.MSG_ACCOUNT_LoginResult);
                }
                else
                {
                    string strRegChinesePwd = SystemTips.GetTipsContent("Login_RegChinesePwd");
                    TipsBoxMgr.ShowOKTipsBox(strRegChinesePwd, null);
                }
            }
            else
            {
                string strMainEmptyPwd = SystemTips.GetTipsContent("Login_MainEmptyPwd");
                TipsBoxMgr.ShowOKTipsBox(strMainEmptyPwd, null);
            }
        }
        else
        {
            string strMainEmptyAcc = SystemTips.GetTipsContent("Login_MainEmptyAcc");
            TipsBoxMgr.ShowOKTipsBox(strMainEmptyAcc, null);
        }
    }

    //记住密码
    void OnRemeberClick()
    {
        // Only flips the local flag. The saved setting and the file stay unchanged until a
        // successful server reply.
        m_bRememberPwd = !m_bRememberPwd;
    }

    #region 记住账号密码
    private void _InitAcc()
    {
        // Called from OnAwake. If the file is missing or has fewer than two lines, the fields keep
        // their current values, which are empty at first load.
        if (PlayerSetting.RemeberPwd)
        {
            m_bRememberPwd = true;
            if (File.Exists(m_strAccFilePath))
            {
                using (StreamReader reader = new StreamReader(m_strAccFilePath, CommonFunc.GetCharsetEncoding()))
                {
                    string strAccount = reader.ReadLine();
                    string strPwd = reader.ReadLine();
                    if (strAccount != null && strPwd != null)
                    {
                        m_strAccount = XQConvert.Decrypt(strAccount);
                        m_strPwd = XQConvert.Decrypt(strPwd);
                    }
                    reader.Close();
                }
            }
        }
        else
        {
            m_bRememberPwd = false;
            m_strAccount = string.Empty;
            m_strPwd = string.Empty;
        }
    }

    private void _RemeberRealAcc()
    {
        PlayerSetting.RemeberPwd = m_bRememberPwd;
        // The setting is updated even when nothing is written. The file is rewritten in full
        // (append false) only when both pending values are non-empty.
        if (PlayerSetting.RemeberPwd)
        {
            if (m_strAccount.Length > 0 && m_strPwd.Length > 0)
            {
                string strAccount = XQConvert.Encrypt(m_strAccount);
                string strPwd = XQConvert.Encrypt(m_strPwd);

                using (StreamWriter fs = new StreamWriter(m_strAccFilePath, false, CommonFunc.GetCharsetEncoding()))
                {
                    fs.WriteLine(strAccount);
                    fs.WriteLine(strPwd);
                    fs.Close();
                }
            }
        }
        else
        {
            // Turning remembering off clears the pending values and removes the saved file.
            m_strAccount = string.Empty;
            m_strPwd = string.Empty;
            File.Delete(m_strAccFilePath);
        }
    }
    #endregion

    #region 网络消息
    private void OnConnectRes(GameMsgBase msg)
    {
        GAMEMSG_SYSTEM_connect _msg = (GAMEMSG_SYSTEM_connect)msg;
        if (_msg.m_bSucceed == false)
        {
            MsgWaitControl.StopWaiting();
        }
    }
    
    private void OnCreateAccountRes(GameMsgBase msg)
    {
        GameMsg_S2C_CreateAccountRes _msg = (GameMsg_S2C_CreateAccountRes)msg;
        // Account creation reports success as 1, while login reports success as 0 in
        // OnRoleLoginRes.
        if (_msg.m_nRes == 1)
        {
            _RemeberRealAcc();           
        }
        else
        {
            // On failure, the server's error string is used as the tips key.
            string strContent = SystemTips.GetTipsContent(_msg.m_strError);
            TipsBoxMgr.ShowOKTipsBox(strContent, null);
        }
    }
    
    private void OnRoleLoginRes(GameMsgBase msg)
    {
        GameMsg_LoginResult _msg = (GameMsg_LoginResult)msg;
        if (_msg.nResult == 0)
        {
            _RemeberRealAcc();
        }
        else
        {
            string strContent = SystemTips.GetTipsContent(_msg.m_strError);
            TipsBoxMgr.ShowOKTipsBox(strContent, null);
        }
    }

    private void OnRequireRole(GameMsgBase msg)
    {
        // Runs on MainCoroutine rather than this component, so the sequence can continue after
        // UIMgr.DestoryAllUI tears down the UI.
        MainCoroutine.mainCoroutine.StartCoroutine(OnShowCreateRoleUI());
        return;
    }  
    #endregion

    private IEnumerator OnShowCreateRoleUI()
    {
        // Each step's enumerator is driven by hand, one MoveNext per frame. Steps therefore finish
        // strictly in order: switching screen, client resources, then the role creation UI.
        IEnumerator itor = SwitchingControl.ShowSwitching();
        while (itor.MoveNext())
        {
            yield return null;
        }

        itor = ClientResourcesMgr.LoadClientResource();
        while (itor.MoveNext())
        {
            yield return null;
        }

        // All existing UI is destroyed before the role creation window is shown, with this
        // window's UIID passed along.
        UIMgr.DestoryAllUI();
        itor = UIMgr.ShowUIAsync(UIFlag.UI_CreateRole, null, UIID);
        while (itor.MoveNext())
        {
            yield return null;
        }
        // Recorded after the new UI is up and before the switching screen is hidden.
        PlayerSetting.LastServerID = ThirdData.m_LastServerId;

        SwitchingControl.HideSwitching();
    }

    private void OnSinaBtnClick()
    {

    }

    private void OnForgetPwdBtnClick()
    {
       
    }

}
