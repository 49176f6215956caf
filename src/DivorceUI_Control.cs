/*
 * Drives the divorce window: it decides which child panel shows, sends divorce requests to the
 * server and routes the server's replies back into those panels. OnShowWnd shows either the
 * fingerprint panel (for signing) or the action panel (for an existing divorce). It also stores
 * the partner id in m_CoupleId, which the divorce and gift requests read later. Start registers
 * one handler per reply type, and most requests pair NetworkMgr.SendMsg with
 * MsgWaitControl.StartWaiting on the reply types they expect. Failure handlers build a tips key by
 * appending "_" and the reply's m_ErrorType.
 */
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Data;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Couple;
using LoveDance.Client.Network.Divorce;
using LoveDance.Client.Network.Mall;
using UnityEngine;

public class DivorceUI_Control : UIWnd
{
    [SerializeField]
    private DivorceUI_Fingerprint m_Fingerprint;

    [SerializeField]
    private DivorceUI_ActionInfo m_ActionInfo;

    [SerializeField]
    private DivorceUI_DetailInfo m_DetailInfo;

    [SerializeField]
    private DivorceUI_GiftInfo m_GiftInfo;

    [SerializeField]
    private DivorceUI_GiftSend m_GiftSend;

    [SerializeField]
    private DivorceUI_Music m_Music;

    [SerializeField]
    private GameObject m_Envelope;

    [SerializeField]
    private Glob_HelpCtrl m_DivorceHelp;

    [SerializeField]
    private UIInput m_DivorceChatInput;

    /// <summary>
    /// Role id that the divorce and gift requests target: either the current couple partner or,
    /// once a divorce exists, DivorceData.m_ExRoleId. Only OnShowWnd writes it, and when
    /// CoupleData.m_MyCoupleInfo is null it keeps its previous value (0 before the first
    /// assignment).
    /// </summary>
    private uint m_CoupleId;


    /// <summary>
    /// All panel setup runs only when ExData is set, and ExData must then be a boxed bool or the
    /// unboxing cast throws. base.OnShowWnd runs in every case, after the setup.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        if ((wndData != null) && (wndData.ExData != null))
        {
            DynamicPrefabMgr.Instance.DivorceNotice.DivorceDisNotice();
            MediaPlayerControl.StopMusic();     // 关闭大厅背景音乐
            m_Music.PlayDivorceMusic();

            // The detail, gift-list and gift-send panels start hidden on every show; only the
            // button handlers and the server replies open them again.
            m_DetailInfo.gameObject.SetActive(false);
            m_GiftInfo.gameObject.SetActive(false);
            m_GiftSend.gameObject.SetActive(false);

            // When this is true, the player goes straight to signing, the same path as state 0.
            // When it is false and the state is anything else, the action panel shows the existing
            // divorce against the ex partner.
            bool isBlindBtn = (bool)wndData.ExData;
            if (isBlindBtn)
            {
                if (CoupleData.m_MyCoupleInfo != null)
                {
                    m_CoupleId = CoupleData.m_MyCoupleInfo.m_CoupleRoleId;
                }
                m_ActionInfo.gameObject.SetActive(false);
                m_Fingerprint.gameObject.SetActive(true);
                m_Fingerprint.InitFingerprint();
            }
            else
            {
                if (DivorceData.m_DivorceState == 0)   // 没有离婚
                {
                    if (CoupleData.m_MyCoupleInfo != null)
                    {
                        m_CoupleId = CoupleData.m_MyCoupleInfo.m_CoupleRoleId;
                    }
                    m_ActionInfo.gameObject.SetActive(false);
                    m_Fingerprint.gameObject.SetActive(true);
                    m_Fingerprint.InitFingerprint();
                }
                else
                {
                    m_CoupleId = DivorceData.m_ExRoleId;
                    m_Fingerprint.gameObject.SetActive(false);
                    m_ActionInfo.gameObject.SetActive(true);
                    m_ActionInfo.InitActionInfo();
                }
            }
            
            // The help control gets the rule text with a null first argument. The envelope is
            // shown again because OnClickOpenBtn hides it.
            string rule = DivorceData.m_DivorceRule;
            m_DivorceHelp.SetHelp(null, rule);
            m_Envelope.SetActive(true);
        }

        base.OnShowWnd(wndData);
    }

    /// <summary>
    /// Reverses the music switch made by OnShowWnd: it restarts the shared music and stops the
    /// divorce track, and it calls DivorceDisNotice again.
    /// </summary>
    public override void OnHideWnd()
    {
        DynamicPrefabMgr.Instance.DivorceNotice.DivorceDisNotice();
        MediaPlayerControl.StartMusic();
        m_Music.StopDivorceMusic();

        base.OnHideWnd();
    }

    /// <summary>
    /// Start runs once per component, so each reply handler is registered once. The handlers work
    /// directly on the serialized panels.
    /// </summary>
    private void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestDivorceSuc, OnRequestDivorceSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestDivorceFail, OnRequestDivorceFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestCancelDivorceSuc, OnRequestCancelDivorceSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestCancelDivorceFail, OnRequestCancelDivorceFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestCompulsoryDivorceFail, OnRequestCompulsoryDivorceFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AgreeDivorceSuc, OnAgreeDivorceSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AgreeDivorceFail, OnAgreeDivorceFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DivorceChatSuc, OnDivorceChatSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DivorceChatFail, OnDivorceChatFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestCoupleWishRes, OnGetCoupleWishList);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MallSomeGoodsResult, OnGetSomeGoodsResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DivorceSendGiftSuc, OnDivorceSendGiftSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DivorceSendGiftFail, OnDivorceSendGiftFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ReciveDivorceAction, OnReciveDivorceAction);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterDivorceAnimationFail, OnEnterDivorceAnimationFail);
    }

    /// <summary>
    /// 请求离婚
    /// </summary>
    public void RequestDivorce()
    {
        // Uses m_CoupleId, so OnShowWnd must already have set it. On success the fingerprint panel
        // is swapped for the action panel; on failure the fingerprint panel is reset.
        GameMsg_C2S_RequestDivorce req = new GameMsg_C2S_RequestDivorce();
        req.m_TargetId = m_CoupleId;
        NetworkMgr.SendMsg(req);
        MsgWaitControl.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_RequestDivorceSuc, GameMsgType.MSG_S2C_RequestDivorceFail });
    }

    /// <summary>
    /// 同意离婚
    /// </summary>
    public void AgreeDivorce()
    {
        // Unlike RequestDivorce, this carries no target id. Both replies redraw the detail panel
        // only if it is visible.
        GameMsg_C2S_AgreeDivorce req = new GameMsg_C2S_AgreeDivorce();
        NetworkMgr.SendMsg(req);
        MsgWaitControl.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_AgreeDivorceSuc, GameMsgType.MSG_S2C_AgreeDivorceFail });
    }

    /// <summary>
    /// 请求离婚成功
    /// </summary>
    /// <param name="msg"></param>
    private void OnRequestDivorceSuc(GameMsgBase msg)
    {
        // Same panel switch that OnShowWnd makes when a divorce already exists.
        m_Fingerprint.gameObject.SetActive(false);
        m_ActionInfo.gameObject.SetActive(true);
        m_ActionInfo.InitActionInfo();
    }

    /// <summary>
    /// 请求离婚失败
    /// </summary>
    /// <param name="msg"></param>
    private void OnRequestDivorceFail(GameMsgBase msg)
    {
        // Error 4 opens a Yes/No box whose buy action opens the mall cart for
        // DivorceData.m_DivorceItemID. If that item is not found locally, the box shows the
        // generic text for key Divorce_RequestDivorceError_4 instead of the item's name. Any other
        // code just shows an OK box.
        GameMsg_S2C_RequestDivorceFail res = (GameMsg_S2C_RequestDivorceFail)msg;

        string contentStr = string.Empty;
        if (res.m_ErrorType == 4)     // 道具不足
        {
            CItemInfo itemInfo = ItemDataMgr.GetByID(DivorceData.m_DivorceItemID);
            if (itemInfo != null)
            {
                contentStr = SystemTips.GetTipsContent("Divorce_RequestDivorceNoItem", string.Empty, itemInfo.m_strName);
            }
            else
            {
                contentStr = SystemTips.GetTipsContent("Divorce_RequestDivorceError" + "_" + res.m_ErrorType.ToString());
            }
            
            TipsBoxMgr.ShowYesNoTipsBox(contentStr, SystemTips.GetTipsContent("All_Buy"),
                new CallBKWithData(OnGotoMallCart), DivorceData.m_DivorceItemID);
        }
        else
        {
            contentStr = SystemTips.GetTipsContent("Divorce_RequestDivorceError" + "_" + res.m_ErrorType.ToString());
            TipsBoxMgr.ShowOKTipsBox(contentStr);
        }

        // Resets the fingerprint panel after every error so the player can sign again.
        m_Fingerprint.InitFingerprint();
    }

    /// <summary>
    /// 请求取消离婚成功
    /// </summary>
    /// <param name="msg"></param>
    private void OnRequestCancelDivorceSuc(GameMsgBase msg)
    {
        // Refreshes the detail panel only if it is visible; a hidden one is rebuilt by
        // InitDetailInfo when OnClickOpenBtn shows it.
        if (m_DetailInfo.gameObject.activeSelf)
        {
            m_DetailInfo.InitDetailInfo();
        }
    }

    /// <summary>
    /// 请求取消离婚失败
    /// </summary>
    /// <param name="msg"></param>
    private void OnRequestCancelDivorceFail(GameMsgBase msg)
    {
        GameMsg_S2C_RequestCancelDivorceFail res = (GameMsg_S2C_RequestCancelDivorceFail)msg;

        string contentStr = SystemTips.GetTipsContent("Divorce_CancelDivorceError" + "_" + res.m_ErrorType.ToString());
        TipsBoxMgr.ShowOKTipsBox(contentStr);
    }

    /// <summary>
    /// 强制离婚失败
    /// </summary>
    /// <param name="msg"></param>
    private void OnRequestCompulsoryDivorceFail(GameMsgBase msg)
    {
        // Works like OnRequestDivorceFail, but here the no-item code is 5 and the item is
        // DivorceData.m_CompulsoryItemID. The fingerprint panel is not reset.
        GameMsg_S2C_RequestCompulsoryDivorceFail res = (GameMsg_S2C_RequestCompulsoryDivorceFail)msg;

        string contentStr = string.Empty;
        if (res.m_ErrorType == 5)     // 道具不足
        {
            CItemInfo itemInfo = ItemDataMgr.GetByID(DivorceData.m_CompulsoryItemID);
            if (itemInfo != null)
            {
                contentStr = SystemTips.GetTipsContent("Divorce_CompulsoryDivorceNoItem", string.Empty, itemInfo.m_strName);
            }
            else
            {
                contentStr = SystemTips.GetTipsContent("Divorce_CompulsoryDivorceError" + "_" + res.m_ErrorType.ToString());
            }

            TipsBoxMgr.ShowYesNoTipsBox(contentStr, SystemTips.GetTipsContent("All_Buy"),
                new CallBKWithData(OnGotoMallCart), DivorceData.m_CompulsoryItemID);
        }
        else
        {
            contentStr = SystemTips.GetTipsContent("Divorce_CompulsoryDivorceError" + "_" + res.m_ErrorType.ToString());
            TipsBoxMgr.ShowOKTipsBox(contentStr);
        }
    }


    /// <summary>
    /// 接受离婚成功
    /// </summary>
    /// <param name="msg"></param>
    private void OnAgreeDivorceSuc(GameMsgBase msg)
    {
        if (m_DetailInfo.gameObject.activeSelf)
        {
            m_DetailInfo.InitDetailInfo();
        }
    }

    /// <summary>
    /// 接受离婚失败
    /// </summary>
    /// <param name="msg"></param>
    private void OnAgreeDivorceFail(GameMsgBase msg)
    {
        GameMsg_S2C_AgreeDivorceFail res = (GameMsg_S2C_AgreeDivorceFail)msg;

        string contentStr = SystemTips.GetTipsContent("Divorce_AgreeDivorceError" + "_" + res.m_ErrorType.ToString());
        TipsBoxMgr.ShowOKTipsBox(contentStr);

        // Redraws a visible detail panel even on failure, after the tips box is shown.
        if (m_DetailInfo.gameObject.activeSelf)
        {
            m_DetailInfo.InitDetailInfo();
        }
    }

    /// <summary>
    /// 请求发送聊天内容成功
    /// </summary>
    /// <param name="msg"></param>
    private void OnDivorceChatSuc(GameMsgBase msg)
    {
        // OnClickSendChatBtn already clears the input when it sends, so this clears it a second
        // time when the reply arrives.
        m_DivorceChatInput.text = string.Empty;
    }

    /// <summary>
    /// 请求发送聊天内容失败
    /// </summary>
    /// <param name="msg"></param>
    private void OnDivorceChatFail(GameMsgBase msg)
    {
        GameMsg_S2C_DivorceChatFail res = (GameMsg_S2C_DivorceChatFail)msg;

        string contentStr = SystemTips.GetTipsContent("Divorce_ChatError" + "_" + res.m_ErrorType.ToString());
        TipsBoxMgr.ShowOKTipsBox(contentStr);
    }

    /// <summary>
    /// 收取离婚心愿列表
    /// </summary>
    /// <param name="msg"></param>
    private void OnGetCoupleWishList(GameMsgBase msg)
    {
        // The wish list arrives in answer to OnClickGiftBtn's request for m_CoupleId and opens the
        // gift list panel.
        GameMsg_S2C_RequestCoupleWishRes res = (GameMsg_S2C_RequestCoupleWishRes)msg;

        m_GiftInfo.gameObject.SetActive(true);
        m_GiftInfo.InitGiftInfo(res.m_WishList);
    }

    /// <summary>
    /// 获取礼物信息成功
    /// </summary>
    /// <param name="msg"></param>
    private void OnGetSomeGoodsResult(GameMsgBase msg)
    {
        // goodInfo is the first value that the aGoodMap key enumeration yields. goodList is the
        // first value of the table that MallUtil.CreateTypeGoodMap builds from the same map. The
        // send panel opens only when both are found, so an empty map or a null table leaves it
        // hidden. maxNum is filled by the call but not read here.
        MallGood goodInfo = null;
        XQHashtable goodList = null;

        GameMsg_S2C_MallSomeGoodsResult res = (GameMsg_S2C_MallSomeGoodsResult)msg;
        if (res != null)
        {
            foreach (uint key in res.aGoodMap.Keys)
            {
                goodInfo = (MallGood)res.aGoodMap[key];
                break;
            }

            uint maxNum = 0;
            XQHashtable readTable = MallUtil.CreateTypeGoodMap(res.aGoodMap, ref maxNum);
            if (readTable != null)
            {
                foreach (uint key in readTable.Keys)
                {
                    goodList = (XQHashtable)readTable[key];
                    break;
                }
            }

            if (goodInfo != null && goodList != null)
            {
                m_GiftSend.gameObject.SetActive(true);
                m_GiftSend.InitInfo(m_CoupleId, goodInfo, goodList);
            }
        }
    }

    /// <summary>
    /// 赠送离婚礼物成功
    /// </summary>
    /// <param name="msg"></param>
    private void OnDivorceSendGiftSuc(GameMsgBase msg)
    {
        // A sent gift closes both gift panels; a failed one leaves them open and shows a tips box.
        m_GiftInfo.gameObject.SetActive(false);
        m_GiftSend.gameObject.SetActive(false);
    }

    /// <summary>
    /// 赠送离婚礼物失败
    /// </summary>
    /// <param name="msg"></param>
    private void OnDivorceSendGiftFail(GameMsgBase msg)
    {
        GameMsg_S2C_DivorceSendGiftFail res = (GameMsg_S2C_DivorceSendGiftFail)msg;

        string contentStr = SystemTips.GetTipsContent("Divorce_GiftError" + "_" + res.m_ErrorType.ToString());
        TipsBoxMgr.ShowOKTipsBox(contentStr);
    }

    /// <summary>
    /// 接受离婚行为
    /// </summary>
    /// <param name="msg"></param>
    private void OnReciveDivorceAction(GameMsgBase msg)
    {
        GameMsg_S2C_ReciveDivorceAction res = (GameMsg_S2C_ReciveDivorceAction)msg;

        // Action types 6 and 7 only reload the chat list of a visible detail panel. Any other
        // action re-initialises whichever of the action and detail panels is visible.
        if ((res.m_ActInfo.m_ActionType == 6) || (res.m_ActInfo.m_ActionType == 7))    // 聊天
        {
            if (m_DetailInfo.gameObject.activeSelf)
            {
                m_DetailInfo.RefreshChatInfo();
            }
        }
        else
        {
            if (m_ActionInfo.gameObject.activeSelf)
            {
                m_ActionInfo.InitActionInfo();
            }

            if (m_DetailInfo.gameObject.activeSelf)
            {
                m_DetailInfo.InitDetailInfo();
            }
        }
    }

    /// <summary>
    /// 请求进入离婚剧情失败
    /// </summary>
    /// <param name="msg"></param>
    private void OnEnterDivorceAnimationFail(GameMsgBase msg)
    {
        GameMsg_S2C_EnterDivorceAnimationFail res = (GameMsg_S2C_EnterDivorceAnimationFail)msg;

        string contentStr = SystemTips.GetTipsContent("Divorce_AnimationError" + "_" + res.m_ErrorType.ToString());
        TipsBoxMgr.ShowOKTipsBox(contentStr);
    }

    /// <summary>
    /// Yes callback for the missing-item boxes. idObj is the item id passed as the box data and
    /// must be a boxed uint; it opens the mall cart in search view with that single id.
    /// </summary>
    private void OnGotoMallCart(object idObj)
    {
        uint goodId = (uint)idObj;
        CartControl.CartType cartType = CartControl.CartType.SearchView;

        List<uint> itemIdList = new List<uint>();
        itemIdList.Add(goodId);
        CartControl.CallMallCart(cartType, itemIdList);
    }

    private void OnClickReturnBtn()
    {
        UIMgr.HideUI(UIID);
    }

    private void OnClickHelpBtn()
    {
        m_DivorceHelp.Show();
    }

    /// <summary>
    /// Open and close toggle between two views: the envelope with the action panel, and the detail
    /// panel. Each view is re-initialised when it is shown.
    /// </summary>
    private void OnClickOpenBtn()
    {
        m_Envelope.SetActive(false);
        m_ActionInfo.gameObject.SetActive(false);
        m_DetailInfo.gameObject.SetActive(true);
        m_DetailInfo.InitDetailInfo();
    }

    private void OnClickCloseDetailBtn()
    {
        m_Envelope.SetActive(true);
        m_DetailInfo.gameObject.SetActive(false);
        m_ActionInfo.gameObject.SetActive(true);
        m_ActionInfo.InitActionInfo();
    }

    /// <summary>
    /// Asks for the partner's wish list; the reply is handled by OnGetCoupleWishList.
    /// </summary>
    private void OnClickGiftBtn()
    {
        GameMsg_C2S_RequestCoupleWish req = new GameMsg_C2S_RequestCoupleWish();
        req.m_TargetId = m_CoupleId;
        NetworkMgr.SendMsg(req);
        MsgWaitControl.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_RequestCoupleWishRes });
    }

    private void OnClickSendChatBtn()
    {
        // Empty input sends nothing. Unlike the other requests, this one starts no MsgWaitControl
        // wait.
        if (!string.IsNullOrEmpty(m_DivorceChatInput.text))
        {
            GameMsg_C2S_DivorceChat req = new GameMsg_C2S_DivorceChat();
            req.m_ChatContent = m_DivorceChatInput.text;
            NetworkMgr.SendMsg(req);

            m_DivorceChatInput.text = string.Empty;
        }
    }

    private void OnClickPlayBtn()
    {
        // The checks run in order (normal room, amusement room, wedding room) and only the first
        // match shows a message. The animation is requested only when the player is in none of
        // them.
        if (RoomData.RoomID != 0)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Divorce_InRoom"));
        }
        else if (AmusementData.m_RoomId != 0)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Divorce_InAmuse"));
        }
        else if (MyWeddingRoomData.m_WeddingRoomId != 0)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Divorce_InWedding"));
        }
        else
        {
            GameMsg_C2S_RequestEnterDivorceAnimation req = new GameMsg_C2S_RequestEnterDivorceAnimation();
            NetworkMgr.SendMsg(req);
            MsgWaitControl.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_EnterDivorceAnimationSuc, GameMsgType.MSG_S2C_EnterDivorceAnimationFail });
        }
    }

    private void OnClickRemarryBtn()
    {
        // The confirmation shows m_RemarryRate. Only Yes calls DoRemarry, which sends a
        // cancel-divorce request.
        string contentStr = SystemTips.GetTipsContent("Divorce_Remarry", string.Empty, DivorceData.m_RemarryRate.ToString());
        TipsBoxMgr.ShowYesNoTipsBox(contentStr, new CallBKNoData(DoRemarry), null);
    }

    private void DoRemarry()
    {
        GameMsg_C2S_RequestCancelDivorce req = new GameMsg_C2S_RequestCancelDivorce();
        NetworkMgr.SendMsg(req);
        MsgWaitControl.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_RequestCancelDivorceSuc, GameMsgType.MSG_S2C_RequestCancelDivorceFail });
    }

    private void OnClickDestroyBtn()
    {
        string contentStr = string.Empty;
        // Names the compulsory item in the prompt when it is found locally, otherwise falls back
        // to a text without the name. Yes calls DoDestroy.
        CItemInfo itemInfo = ItemDataMgr.GetByID(DivorceData.m_CompulsoryItemID);
        if (itemInfo != null)
        {
            contentStr = SystemTips.GetTipsContent("Divorce_CompulsoryDivorce_1", string.Empty, itemInfo.m_strName);
        }
        else
        {
            contentStr = SystemTips.GetTipsContent("Divorce_CompulsoryDivorce_2");
        }
        TipsBoxMgr.ShowYesNoTipsBox(contentStr, new CallBKNoData(DoDestroy), null);
    }

    private void DoDestroy()
    {
        // Sends the compulsory divorce request; a failure reply is handled by
        // OnRequestCompulsoryDivorceFail.
        GameMsg_C2S_RequestCompulsoryDivorce req = new GameMsg_C2S_RequestCompulsoryDivorce();
        NetworkMgr.SendMsg(req);
        MsgWaitControl.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_RequestCompulsoryDivorceSuc, GameMsgType.MSG_S2C_RequestCompulsoryDivorceFail });
    }
}
