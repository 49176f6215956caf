using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Mail;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Mail;
using UnityEngine;

/// <summary>
/// The mail writer (UIFlag.UI_MailWriter, from the mailbox or a role's info card with a MailWriterParam):
/// the receiver, the title and the text; a mail without a receiver is not sent.
/// </summary>
public class MailWriterUI_Control : UIWnd
{
    [SerializeField]
    private UIInput m_InputReceiver;
    [SerializeField]
    private UIInput m_InputTitle;
    [SerializeField]
    private UIInput m_InputContent;

    private MailWriterParam m_Param;

    public override void OnAwake()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendMailResult, OnSendMailResult);
    }

    public override void OnShowWnd(WndData wndData)
    {
        m_Param = wndData != null ? wndData.ExData as MailWriterParam : null;
        m_InputReceiver.text = m_Param != null ? m_Param.m_RoleName : string.Empty;
        m_InputTitle.text = m_Param != null ? m_Param.m_DefaultTitle : string.Empty;
        m_InputContent.text = string.Empty;
        base.OnShowWnd(wndData);
    }

    /// <summary>
    /// To the role of the param while its name is kept, else to the role of the name typed.
    /// </summary>
    private void OnClickSendBtn()
    {
        string receiver = m_InputReceiver.text.Trim();
        if (string.IsNullOrEmpty(receiver))
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Mail_EmptyReceiver"), null);
            return;
        }
        GameMsg_C2S_SendMail msg = new GameMsg_C2S_SendMail();
        msg.m_nReceiverID = (m_Param != null && m_Param.m_RoleName == receiver) ? m_Param.m_RoleId : 0;
        msg.m_strReceiverName = receiver;
        msg.m_strTitle = m_InputTitle.text;
        msg.m_strContent = m_InputContent.text;
        NetworkMgr.SendMsg(msg);
    }

    private void OnSendMailResult(GameMsgBase msg)
    {
        GameMsg_S2C_SendMailResult result = (GameMsg_S2C_SendMailResult)msg;
        if (string.IsNullOrEmpty(result.m_strError))
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Mail_SendSuc"), null);
            UIMgr.HideUI(UIID);
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(result.m_strError), null);
        }
    }

    private void OnClickCloseBtn()
    {
        UIMgr.HideUI(UIID);
    }
}
