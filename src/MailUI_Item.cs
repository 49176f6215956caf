using LoveDance.Client.Logic.Mail;
using UnityEngine;

/// <summary>
/// A mail of the mailbox's list: its sender, title and the days left before it expires (MailData), marked
/// while unread; a tap reads it.
/// </summary>
public class MailUI_Item : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LabelSender;
    [SerializeField]
    private UILabel m_LabelTitle;
    [SerializeField]
    private UILabel m_LabelDays;
    [SerializeField]
    private GameObject m_GoUnread;

    private MailUI_Control m_Control;
    private long m_nMailID;

    public void Init(MailUI_Control control, MailBaseInfo mail)
    {
        m_Control = control;
        m_nMailID = mail.m_nMailID;
        m_LabelSender.text = mail.m_strSenderName;
        m_LabelTitle.text = mail.m_strTitle;
        m_LabelDays.text = MailData.CalMatureTime(mail.m_nSendTime).ToString();
        m_GoUnread.SetActive(!mail.m_bRead);
    }

    private void OnClick()
    {
        m_Control.OpenMail(m_nMailID);
    }
}
