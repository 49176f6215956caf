/*
 * Keeps the mail rows in step with MailData. The window registers three server replies once on
 * awake, and each reply, as well as each show, rebuilds the rows from MailData.GetBaseMailsSorted.
 * m_nReadingID ties the reading panel to one mail: OpenMail sets it, the delete button sends it,
 * and a mailbox change that drops that mail from MailData resets it and hides the panel.
 */
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Logic.Mail;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Mail;
using UnityEngine;

/// <summary>
/// The mailbox (UIFlag.UI_Mail, from the personal board's mail button): the mails MailData keeps, newest
/// first, asked of the server when the window opens; a mail tapped is read (its content asked for once) and
/// can be deleted; the write button opens the writer.
/// </summary>
public class MailUI_Control : UIWnd
{
    [SerializeField]
    private UISimpleGrid m_Grid;
    [SerializeField]
    private GameObject m_ItemPrefab;
    [SerializeField]
    private GameObject m_GoRead;
    [SerializeField]
    private UILabel m_LabelTitle;
    [SerializeField]
    private UILabel m_LabelSender;
    [SerializeField]
    private UILabel m_LabelContent;

    private readonly List<MailUI_Item> m_Items = new List<MailUI_Item>();
    /// <summary>
    /// Zero when no mail is open; OnClickDeleteBtn sends nothing in that case.
    /// </summary>
    private long m_nReadingID = 0;

    public override void OnAwake()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetMailBox, OnMailBoxChanged);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DeleteMailResult, OnMailBoxChanged);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetMailInfo, OnGetMailInfo);
    }

    public override void OnShowWnd(WndData wndData)
    {
        m_nReadingID = 0;
        m_GoRead.SetActive(false);
        // The rows are drawn at once from whatever MailData already holds, then again when the
        // GetMailBox reply arrives.
        RefreshList();
        NetworkMgr.SendMsg(new GameMsg_C2S_GetMailBox());
        base.OnShowWnd(wndData);
    }

    /// <summary>
    /// Serves both the mailbox reply and the delete result. Once the open mail has been deleted,
    /// GetBaseMail no longer finds it, so the reading panel closes.
    /// </summary>
    private void OnMailBoxChanged(GameMsgBase msg)
    {
        if (MailData.GetBaseMail(m_nReadingID) == null)
        {
            m_nReadingID = 0;
            m_GoRead.SetActive(false);
        }
        RefreshList();
    }

    private void OnGetMailInfo(GameMsgBase msg)
    {
        // The reply itself is not read. The panel shows whatever MailData now holds for
        // m_nReadingID, if anything.
        MailInfo mail = MailData.GetMail(m_nReadingID);
        if (mail != null)
        {
            ShowMail(mail);
        }
        RefreshList();
    }

    /// <summary>
    /// Reuses rows: it grows the pool from the prefab until it matches the mail count, trims from
    /// the end, then re-inits every row in order. Example: 5 rows and 3 mails destroy the rows at
    /// index 4 and then 3, leaving indexes 0 to 2 for the three mails.
    /// </summary>
    private void RefreshList()
    {
        List<MailBaseInfo> mails = MailData.GetBaseMailsSorted();
        while (m_Items.Count < mails.Count)
        {
            GameObject go = (GameObject)Instantiate(m_ItemPrefab);
            go.SetActive(true);
            m_Grid.AddItemToGrid(go);
            m_Items.Add(go.GetComponent<MailUI_Item>());
        }
        while (m_Items.Count > mails.Count)
        {
            Destroy(m_Items[m_Items.Count - 1].gameObject);
            m_Items.RemoveAt(m_Items.Count - 1);
        }
        for (int i = 0; i < mails.Count; ++i)
        {
            m_Items[i].Init(this, mails[i]);
        }
    }

    /// <summary>
    /// A mail already loaded is shown at once; another is asked for.
    /// </summary>
    public void OpenMail(long mailID)
    {
        // Set before the lookup so that OnGetMailInfo, which checks m_nReadingID, shows this mail
        // when its content arrives.
        m_nReadingID = mailID;
        MailInfo mail = MailData.GetMail(mailID);
        if (mail != null)
        {
            ShowMail(mail);
        }
        else
        {
            // The panel stays as it was until OnGetMailInfo finds this mail in MailData.
            NetworkMgr.SendMsg(new GameMsg_C2S_GetMailInfo() { m_nMailID = mailID });
        }
    }

    private void ShowMail(MailInfo mail)
    {
        m_GoRead.SetActive(true);
        m_LabelTitle.text = mail.m_strTitle;
        m_LabelSender.text = mail.m_strSenderName;
        m_LabelContent.text = mail.m_strContent;
    }

    private void OnClickDeleteBtn()
    {
        // The delete result comes back through OnMailBoxChanged, which closes the panel once the
        // mail is gone from MailData.
        if (m_nReadingID != 0)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_DeleteMail() { m_nMailID = m_nReadingID });
        }
    }

    private void OnClickWriteBtn()
    {
        UIMgr.ShowUISync(UIFlag.UI_MailWriter, null);
    }

    private void OnClickCloseBtn()
    {
        UIMgr.HideUI(UIID);
    }
}
