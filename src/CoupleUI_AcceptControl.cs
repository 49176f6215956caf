/*
 * Window for an incoming couple application, or for the result of one. OnShowWnd reads a
 * CoupleApplyResData from the window data. A result goes to the m_AppRes panel; otherwise the
 * applicant's name is shown with agree, refuse, ignore and view actions. Agreeing sends an accept
 * message and waits on MsgWaitControl for the success or failure reply, and the handlers
 * registered in Start record the new couple or show the error. Refusing sends the reason and
 * closes.
 */
using UnityEngine;
using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Couple;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Tips;

public class CoupleUI_AcceptControl : UIWnd
{
    [SerializeField]
    private UILabel m_RoleName;
    [SerializeField]
    private GameObject m_GoAccpt;
    [SerializeField]
    private CoupleUI_AppResControl m_AppRes;
    [SerializeField]
    private CoupleUI_AcceptRefuse m_RefuseCon;
    private CoupleApplyResData m_ApplyRole;

    public override void OnShowWnd(WndData wndData)
    {
        // Without window data, m_ApplyRole keeps its previous value; the request methods below
        // read it, so they depend on an earlier show with valid data.
        if (wndData != null && wndData.ExData != null)
        {
            // Direct cast, so ExData of another type throws InvalidCastException.
            m_ApplyRole = (CoupleApplyResData)wndData.ExData;
            if (m_ApplyRole != null)
            {
                // Both panels are hidden first, so only the one chosen below is visible.
                m_GoAccpt.SetActive(false);
                m_AppRes.gameObject.SetActive(false);
                if (m_ApplyRole.m_IsResult == true)
                {
                    m_AppRes.gameObject.SetActive(true);
                    m_AppRes.Show(m_ApplyRole);
                }
                else
                {
                    m_GoAccpt.SetActive(true);
                    m_RoleName.text = m_ApplyRole.m_RoleName;
                    // The refuse-reason panel stays closed until the refuse button opens it.
                    m_RefuseCon.gameObject.SetActive(false);
                }
            }
            else
            {
                Debug.LogError("CoupleUI_AcceptControl.OnShowWnd.m_ApplyRole can not be null");
            }
        }
        base.OnShowWnd(wndData);
    }

    public void CloseAccept()
    {
        UIMgr.HideUI(UIID);
    }

    public void RequestAgree()
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_AcceptCoupleApply()
            {
                m_RoleId = m_ApplyRole.m_RoleId,
            });
        // Both reply types are passed, so whichever arrives first ends the wait.
        MsgWaitControl.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_AcceptCoupleRequestSuc, GameMsgType.MSG_S2C_AcceptCoupleRequestFail });
    }

    public void RequestRefuse(string reason)
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_RefuseCoupleApply()
            {
                m_RoleId = m_ApplyRole.m_RoleId,
                m_Reason = reason,
            });
        // The window closes right after sending; no reply is awaited for a refusal.
        OnClickCloseBtn();
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_AcceptCoupleRequestSuc, OnAcceptSuc);
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_AcceptCoupleRequestFail, OnAcceptFail);
    }

    #region on click functions
    void OnClickViewBtn()
    {
        // Opens the info card only for a known, non-zero role that is not the player.
        if (m_ApplyRole != null && m_ApplyRole.m_RoleId != 0 && !CommonLogicData.IsMainPlayer(m_ApplyRole.m_RoleId))
        {
            MainLogic.RequestViewInfocard(m_ApplyRole.m_RoleId);
        }
    }

    void OnClickAgreeBtn()
    {
        RequestAgree();
    }

    void OnClickRefuseBtn()
    {
        m_RefuseCon.gameObject.SetActive(true);
        m_RefuseCon.InitRefuseInfo(m_ApplyRole.m_RoleName);
    }

    public void OnClickCloseBtn()
    {
        CloseAccept();
    }

    void OnClickIgnorBtn()
    {
        // Ignoring is a refusal with an empty reason.
        RequestRefuse(string.Empty);
        OnClickCloseBtn();
    }

    #endregion

    private void OnAcceptSuc(GameMsgBase msg)
    {
        GameMsg_S2C_AcceptCoupleRequestSuc netMsg = (GameMsg_S2C_AcceptCoupleRequestSuc)msg;

        // Stores the partner's ID, name, date and small role ID with the pair ID before the tip is
        // shown.
        CoupleData.BeCouple(new CoupleInfo() { m_CoupleRoleId = netMsg.m_RoleId, m_CoupleName = netMsg.m_RoleName, m_CoupleDate = netMsg.m_CoupleDate, m_nSmallRoleId = netMsg.m_nSmallRoleId}, netMsg.m_PairId);

        string strSuc = SystemTips.GetTipsContent("Couple_AcceptSuc", new string[] { string.Empty, netMsg.m_RoleName });
        // The window closes only when the player confirms the OK box.
        TipsBoxMgr.ShowOKTipsBox(strSuc, OnClickCloseBtn);
    }

    private void OnAcceptFail(GameMsgBase msg)
    {
        GameMsg_S2C_AcceptCoupleRequestFail netMsg = (GameMsg_S2C_AcceptCoupleRequestFail)msg;

        // The server's error string is used as the tip key.
        string strFail = SystemTips.GetTipsContent(netMsg.m_strError);
        TipsBoxMgr.ShowOKTipsBox(strFail, null);
    }
}
