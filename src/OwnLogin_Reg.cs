/*
 * Registration panel shown over the login window. It checks the new account and password locally,
 * hands them to OwnLoginControl as pending values and sends an account creation request.
 * OwnLoginControl handles the reply and saves the values on success.
 */
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Network;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network.Login;

public class OwnLogin_Reg : MonoBehaviour
{
    [SerializeField] OwnLoginControl    m_MainControl       = null;
    [SerializeField] UIInput            m_InputAccount      = null;
    [SerializeField] UIInput            m_InputPwd          = null;
    [SerializeField] UIInput            m_InputConfirm      = null;

    /// <summary>
    /// Clears all three inputs each time the panel opens, so a previous attempt is never shown.
    /// </summary>
    public void PrepareReg()
    {
        gameObject.SetActive(true);
        m_InputAccount.text = string.Empty;
        m_InputPwd.text = string.Empty;
        m_InputConfirm.text = string.Empty;
    }

    private void OnBackBtnClick()
    {
        gameObject.SetActive(false);
    }

    //下一步
    private void OnNextBtnClick()
    {
        // Starting tip key. Every failing branch below replaces it before the tip is shown.
        const string _ID_ = "Login_Begin";
        string strTipsID = _ID_;
        // Checks run in a fixed order, and the first failure picks the tip: empty account, empty
        // password, empty confirmation, mismatch, Chinese in the account, a password that is not
        // only letters or digits, then a password shorter than six. For example, matching
        // passwords "abc12" pass every check up to the length check and show Login_RegLessPwd.
        if (m_InputAccount.text.Length > 0)
        {
            if (m_InputPwd.text.Length > 0)
            {
                if (m_InputConfirm.text.Length > 0)
                {
                    if (m_InputPwd.text == m_InputConfirm.text)
                    {
                        if (!CommonFunc.HasChinese(m_InputAccount.text))
                        {
                            if (CommonFunc.IsAlphabetOrNumStr(m_InputPwd.text))
                            {
                                if (m_InputPwd.text.Length >= 6)
                                {
                                    // Stored on the main control so that its success handler can
                                    // save these values.
                                    m_MainControl.RemeberTempAcc(m_InputAccount.text, m_InputPwd.text);
                                    
                                    // Only the XQMD5.getMd5Hash result of the password is sent.
                                    // The wait that follows ends on either the creation result or
                                    // a role creation request.
                                    NetworkMgr.SendMsg(new GameMsg_C2S_CreateAccount
                                    {
                                        m_PackageType = (byte)CommonValue.s_PackageType,
                                        m_nVID = (byte)GlobalValue.s_Version,
                                        m_strAccount = m_InputAccount.text,
                                        m_arPwd = XQMD5.getMd5Hash(m_InputPwd.text)
                                    });
                                 
                                    //wait
                                    MsgWaitControl.StartWaiting(GameMsgType.MSG_ACCOUNT_CreateAccountResult, GameMsgType.MSG_S2C_RequireCreateRole);
                                   
                                    // Success returns here, so no tip box is shown.
                                    return;
                                }
                                else
                                {
                                    strTipsID = "Login_RegLessPwd";
                                }
                            }
                            else
                            {
                                strTipsID = "Login_RegChinesePwd";
                            }
                        }
                        else
                        {
                            strTipsID = "Login_RegChineseAcc";
                        }
                    }
                    else
                    {
                        strTipsID = "Login_RegDiffPwd";
                    }
                }
                else
                {
                    strTipsID = "Login_RegEmptyConfirm";
                }
            }
            else
            {
                strTipsID = "Login_RegEmptyPwd";
            }
        }
        else
        {
            strTipsID = "Login_RegEmptyAcc";
        }
        string strContent = SystemTips.GetTipsContent(strTipsID);

        TipsBoxMgr.ShowOKTipsBox(strContent, null);
    }

}
