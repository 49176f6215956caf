/*
 * Drives the player's own dance group window: it shows one of the info, member, manage and
 * activity panels, sends dance-group requests to the server and turns the server's replies into
 * panel refreshes and tip boxes. Each request is a fire-and-forget NetworkMgr.SendMsg call. Its
 * reply arrives later through a handler that Start registers with NetObserver, so the two halves
 * meet only by message type. Most handlers refresh a panel only while its GameObject is active,
 * because the panels reload their data when their tab is chosen. Tab visibility depends on
 * MyDanceGroupData.m_MyPosition and m_MyProperty, and is recomputed on open, on a leader change
 * and when the player's own member record changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using LoveDance.Client.Common;
using LoveDance.Client.Data;
using LoveDance.Client.Data.GeneEffect;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.DanceGroup;
using LoveDance.Client.Network.SystemSetting;
using LoveDance.Client.Network.Chat;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Network.DanceGroupCeremony;
using LoveDance.Client.Network.DanceGroupChallenge;
using UnityEngine;

/// <summary>
/// A UIWnd whose serialized fields must all be assigned in the scene: the show path, the tab
/// handlers and the reply handlers dereference the panels, checkboxes and ceremony widgets without
/// null checks.
/// </summary>
public class MyDanceGroupUI_Control : UIWnd
{
#region 成员

    //子节点
    [SerializeField]
    MyDanceGroupUI_Infomation m_Infomation; //舞团信息界面
    /// <summary>
    /// m_Infomation, m_Member and m_Manage are the three tab bodies; the info, member and manage
    /// tab handlers each leave just one of them active.
    /// </summary>
    [SerializeField]
    MyDanceGroupUI_Member m_Member; //成员界面
    [SerializeField]
    MyDanceGroupUI_Manage m_Manage; //舞团管理界面
    [SerializeField]
    MyDanceGroupUI_Activity m_Activity; //舞团活动之星
    /// <summary>
    /// From here through m_Shop the panels are dialogs that InitAllInfo hides on every open. The
    /// badge, activity and shop reply handlers read their activeSelf to decide whether a reply is
    /// still wanted.
    /// </summary>
    [SerializeField]
    MyDanceGroupUI_ChangePos m_ChangePos; //修改职位界面
    [SerializeField]
    MyDanceGroupUI_KickOut m_KickOut; //踢人界面
    [SerializeField]
    MyDanceGroupUI_ChangeTuanhui m_ChangeTuanhui; //换团徽界面
    [SerializeField]
    MyDanceGroupUI_Upgrade m_Upgrade; //升级舞团界面
    [SerializeField]
    MyDanceGroupUI_Contribute m_Contribute; //贡献界面
    [SerializeField]
    MyDanceGroupUI_Shop m_Shop; //兑换商店界面


    /// <summary>
    /// m_InfoCheckbox is the fallback tab: InitAllInfo checks it when it is not checked, and
    /// UpdateGroupMemberListInfo checks it when the manage tab loses its rights.
    /// </summary>
    [SerializeField]
    UICheckboxExtern m_InfoCheckbox; //舞团信息面板选择按钮
    [SerializeField]
    UICheckboxExtern m_ManageCheckbox; //舞团管理面板选择按钮
    [SerializeField]
    UICheckboxExtern m_ActiveCheckbox; //舞团活动之星选择按钮
    [SerializeField]
    UIImageButton m_BtnFakeManageBtn;//假的管理按钮
    [SerializeField]
    UIImageButton m_BtnFakeActiveBtn;//假的活动按钮

    //舞团祭典提示相关
    [SerializeField]
    GameObject m_GoCeremonyTips;
    /// <summary>
    /// Ceremony prompt: m_GoCeremonyTips is shown or hidden as a whole, and this label carries the
    /// text chosen by ShowCeremonyTips.
    /// </summary>
    [SerializeField]
    UILabel m_LabelCeremonyTips;
    /// <summary>
    /// Its functionName is rewritten at runtime to DoEnterCeremony or DoSwitchLine, replacing
    /// whatever the scene set whenever the prompt is filled.
    /// </summary>
    [SerializeField]
    UIButtonMessage m_BtnGotoCeremony;
    #endregion
    //////////////////////
    //处理UI打开/关闭响应
    //////////////////////

    public override void OnShowWnd( WndData wndData )
    {
        // Panels and tab visibility are rebuilt before the base class handles the show, so dialogs
        // left open last time are closed and the tabs match the player's current rights.
        InitAllInfo();

        base.OnShowWnd( wndData );

        // The ceremony prompt needs the feature switch on and the player outside every room kind
        // checked here: normal, amusement, wedding and ceremony room. Otherwise the prompt is
        // hidden explicitly, so one shown on an earlier opening does not remain.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.DanceGroupCeremony) &&
            RoomData.RoomID == 0 &&
            AmusementData.m_RoomId == 0 &&
            MyWeddingRoomData.m_WeddingRoomId == 0 &&
            !DanceGroupCeremonyData.m_bHasRoom)
        {
            // ShowCeremonyTips still requires the group's ceremony state to be 1.
            ShowCeremonyTips();
        }
        else
        {
            m_GoCeremonyTips.SetActive(false);
        }
    }

    public override void OnHideWnd()
    {
        // The manage panel's effects are released on every hide, whichever tab is showing;
        // OnClickManageBtn does the same when the manage tab is left.
        m_Manage.UnloadEffect();

        base.OnHideWnd();
    }

    //////////////////////////////
    //向服务器发出请求
    //////////////////////////////
    /// <summary>
    /// 申请退出舞团
    /// </summary>
    public void RequestQuitDanceGroup()
    {
        // No reply is awaited here; MSG_S2C_ExitDanceGroupResult goes to OnQuitGroupRes, which
        // closes the window when the success tip is confirmed.
        GameMsg_C2S_ExitDanceGroup msg = new GameMsg_C2S_ExitDanceGroup();
        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// 请求解散舞团
    /// </summary>
    public void RequestDismissGroup()
    {
        string strContent = SystemTips.GetTipsContent("DanceGroup_DismissGroup");
        // Dismissal needs confirmation: DoDismiss sends the request only when the player answers
        // yes, and the no callback is null, so declining sends nothing.
        TipsBoxMgr.ShowYesNoTipsBox(strContent, DoDismiss, null);
    }

    /// <summary>
    /// 请求取消解散舞团
    /// </summary>
    public void RequestCancelDismissGroup()
    {
        // The reply goes to OnCancelDismissGroupRes, which refreshes the dismiss time on the
        // manage panel on success.
        GameMsg_C2S_CancelDismissDanceGroup msg = new GameMsg_C2S_CancelDismissDanceGroup();
        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// 请求修改舞团名称颜色
    /// </summary>
    /// <param name="color"></param>
    public void RequestChangeGroupColor( UInt16 color )
    {
        GameMsg_C2S_UpdateDanceGroupColor msg = new GameMsg_C2S_UpdateDanceGroupColor();
        // The colour travels as a 16-bit value; on success OnChangeNameColorRes refreshes the
        // manage panel.
        msg.m_nColor = color;
        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// 请求修改舞团logo
    /// </summary>
    /// <param name="logoId"></param>
    public void RequestChangeGroupLogo( UInt16 logoId )
    {
        GameMsg_C2S_UpdateDanceGroupBadge msg = new GameMsg_C2S_UpdateDanceGroupBadge();
        // Badge id as a 16-bit value; the reply is handled by OnChangeLogoRes.
        msg.m_nBadge = logoId;
        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// 请求修改自定义职位名称
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="title"></param>
    public void RequestChangePosTitle( UInt16 pos, string title )
    {
        GameMsg_C2S_UpdateDanceGroupTitleName msg = new GameMsg_C2S_UpdateDanceGroupTitleName();
        // pos selects which position's title is renamed and title is the new text; the reply goes
        // to OnChangePosTitleRes.
        msg.m_nTitle = pos;
        msg.m_strTitleName = title;
        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// 请求修改舞团宣言
    /// </summary>
    /// <param name="newIntro"></param>
    public void RequestChangeIntro( string newIntro )
    {
        GameMsg_C2S_UpdateDanceGroupProfile msg = new GameMsg_C2S_UpdateDanceGroupProfile();
        // The direct reply is OnChangeIntroRes; the separate
        // MSG_S2C_UpdateDanceGroupProfileSuccess message reaches UpdateDanceGroupProfile.
        msg.m_strProfile = newIntro;
        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// 请求修改舞团简报
    /// </summary>
    /// <param name="newBrief"></param>
    public void RequestChangeBriefing( string newBrief )
    {
        GameMsg_C2S_UpdateDanceGroupAnnouncement msg = new GameMsg_C2S_UpdateDanceGroupAnnouncement();
        // The direct reply is OnChangeBriefRes; the announcement success message is handled by
        // UpdateDanceGroupAnnounce, which also refreshes the info panel.
        msg.m_strAnnouncement = newBrief;
        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// 查看成员信息卡
    /// </summary>
    /// <param name="roleId"></param>
    public void RequestViewInfocard( UInt32 roleId )
    {
        // Sends nothing itself; viewing an info card is delegated to MainLogic.
        MainLogic.RequestViewInfocard(roleId);
    }

    /// <summary>
    /// 请求修改成员职位
    /// </summary>
    /// <param name="roleId"></param>
    /// <param name="newPos"></param>
    public void RequestChangePosition( UInt32 roleId, UInt32 newPos )
    {
        // OnChangePosRes only shows a tip; member lists are refreshed solely by the separate
        // update messages registered in Start.
        GameMsg_C2S_ChangeDanceGroupTitle msg = new GameMsg_C2S_ChangeDanceGroupTitle();
        msg.m_nTargetRoleID = roleId;
        msg.m_nNewTitle = newPos;
        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// 请求开除成员
    /// </summary>
    /// <param name="roleId"></param>
    public void RequestKickOut( UInt32 roleId )
    {
        // The tip comes from OnKickOutRes, while list refreshes come from
        // MSG_S2C_KickOutDanceGroupMember, routed to UpdateGroupMemberList.
        GameMsg_C2S_KickOutDanceGroupMember msg = new GameMsg_C2S_KickOutDanceGroupMember();
        msg.m_nTargetRoleID = roleId;
        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// 请求回复新成员申请
    /// </summary>
    /// <param name="roleId"></param>
    /// <param name="reply">true:接受 false:拒绝</param>
    public void RequestReplyApplication( UInt32 roleId, bool reply )
    {
        // reply true accepts and false refuses. OnGetApplyRes shows the result tip, and
        // MSG_S2C_ReplyRequestEnterDanceGroup refreshes the apply list.
        GameMsg_C2S_ReplyRequestEnterDanceGroup msg = new GameMsg_C2S_ReplyRequestEnterDanceGroup();
        msg.m_nRoleID = roleId;
        msg.m_bAllow = reply;
        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// 请求转移团长权限
    /// </summary>
    /// <param name="roleId"></param>
    public void RequestChangeLeader( UInt32 roleId )
    {
        // After a successful transfer OnChangeLeaderRes re-runs InitAllInfo, since the manage tab
        // depends on the player's position.
        GameMsg_C2S_ChangeDanceGroupLeader msg = new GameMsg_C2S_ChangeDanceGroupLeader();
        msg.m_nNewLeaderID = roleId;
        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// 请求修改舞团名称
    /// </summary>
    /// <param name="newName"></param>
    public void RequestChangeGroupName( string newName )
    {
        // OnChangeNameRes handles the reply, including its purchase and cooldown cases.
        GameMsg_C2S_RequestChangeDanceGroupName msg = new GameMsg_C2S_RequestChangeDanceGroupName();
        msg.m_strNewName = newName;
        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// 请求舞团升级
    /// </summary>
    public void RequestUpgradeGroup()
    {
        // On success OnUpgradeRes refreshes both the info panel and the member lists, each only if
        // visible.
        GameMsg_C2S_RequestUpgradeGroup msg = new GameMsg_C2S_RequestUpgradeGroup();
        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// 请求贡献舞团
    /// </summary>
    /// <param name="resA"></param>
    /// <param name="resB"></param>
    /// <param name="resC"></param>
    public void RequestContributeRes( uint resA, uint resB, uint resC )
    {
        // The three resource counts are sent as given; OnContributeRes refreshes the info panel on
        // success.
        GameMsg_C2S_RequestContribute msg = new GameMsg_C2S_RequestContribute();
        msg.m_nResACount = resA;
        msg.m_nResBCount = resB;
        msg.m_nResCCount = resC;
        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// 团徽情况
    /// </summary>
    /// <param name="nType"></param>
    public void RequestSelectDanceGroupTuanhui( UInt16 nType )
    {

        // The reply, SelectDanceGroupTuanhuiResult, is used only while the change-badge panel is
        // visible, and an error there closes that panel.
        GameMsg_C2S_SelectDanceGroupTuanhui kResq = new GameMsg_C2S_SelectDanceGroupTuanhui();
        NetworkMgr.SendMsg(kResq);
    }

    /// <summary>
    /// 请求解锁团徽
    /// </summary>
    /// <param name="nEffectId"></param>
    public void RequestUnlockDanceGroupTuanhui( UInt16 nEffectId )
    {
        GameMsg_C2S_UnlockDanceGroupTuanhui kResq = new GameMsg_C2S_UnlockDanceGroupTuanhui();
        // The type is fixed to the effect badge type, so this path unlocks effects;
        // UnlockDanceGroupTuanhuiResult picks its refresh by the type echoed in the reply.
        kResq.m_nTye = (UInt16)DanceGroupTuanhuiType.BadgeType_Effect;
        kResq.m_nUnlockId = nEffectId;
        NetworkMgr.SendMsg(kResq);
    }

    /// <summary>
    /// 请求保存用户选择的团徽和特效
    /// </summary>
    public void RequestSaveDanceGroupTuanhui( System.Object obj )
    {
        GameMsg_C2S_SaveDanceGroupTuanhui kResq = new GameMsg_C2S_SaveDanceGroupTuanhui();
        // The ids come from the change-badge panel's current selection at send time, narrowed to
        // 16 bits. The reply's error code goes straight to m_Manage.ChangeLogoBtnState.
        kResq.m_nBadgeId = (UInt16)m_ChangeTuanhui.m_selectBadgeId;
        kResq.m_nEffectId = (UInt16)m_ChangeTuanhui.m_selectEffectId;
        NetworkMgr.SendMsg(kResq);
    }

    /// <summary>
    /// 舞团活动之星
    /// </summary>
    public void RequestDanceGroupActivityStarGetInfo()
    {

        // Also sent when the activity tab is chosen and when the daily reset message arrives; the
        // reply fills m_Activity only while it is visible.
        GameMsg_C2S_DanceGroupActivityStarGetInfo kReq = new GameMsg_C2S_DanceGroupActivityStarGetInfo();
        NetworkMgr.SendMsg(kReq);
    }

    /// <summary>
    /// 申请注满能量
    /// </summary>
    public void RequestDanceGroupActivityStarAddPower( UInt16 nType )
    {
        GameMsg_C2S_DanceGroupActivityStarAddPower kReq = new GameMsg_C2S_DanceGroupActivityStarAddPower();
        // nType is forwarded unchanged; DanceGroupActivityAddPower turns failures into tips or
        // purchase prompts.
        kReq.m_nType = nType;
        NetworkMgr.SendMsg(kReq);
    }

    /// <summary>
    /// 请求打开红包
    /// </summary>
    public void RequestDanceGroupActivityStarOpenPacket( UInt16 nStarLevel )
    {
        GameMsg_C2S_DanceGroupActivityStarOpenPacket kReq = new GameMsg_C2S_DanceGroupActivityStarOpenPacket();
        // On success DanceGroupActivityStarOpenPacketResult hands the star level from the reply,
        // not this argument, to m_Activity.OpenPacket.
        kReq.m_nStarLevel = nStarLevel;
        NetworkMgr.SendMsg(kReq);
    }

    /// <summary>
    /// 舞团兑换列表
    /// </summary>
    public void RequestDanceGroupGetShopList()
    {
       
        // The list reply is applied only while m_Shop is visible.
        GameMsg_C2S_DanceGroupShopGetInfo kReq = new GameMsg_C2S_DanceGroupShopGetInfo();
        NetworkMgr.SendMsg(kReq);
    }

    /// <summary>
    /// 请求兑换
    /// </summary>
    public void RequestDanceGroupShopExchange( UInt32 nIndex )
    {
        // nIndex is sent as is; a successful reply updates the used count of the item id it names.
        GameMsg_C2S_DanceGroupShopExchange kReq = new GameMsg_C2S_DanceGroupShopExchange();
        kReq.m_nIndex = nIndex;
        NetworkMgr.SendMsg(kReq);
    }

    /// <summary>
    /// 请求舞团记录
    /// </summary>
    public void RequestDanceGroupGetRecords()
    {
      
        // The reply triggers m_Manage.UpdateRecordList without checking that the manage panel is
        // visible.
        GameMsg_C2S_DanceGroupGetRecords kReq = new GameMsg_C2S_DanceGroupGetRecords();
        NetworkMgr.SendMsg(kReq);
    }
    
    #region 服务器响应

    /// <summary>
    /// Unity calls Start once, so handlers are registered a single time, and this class never
    /// removes them. They can therefore run while the window is hidden, which is why most of them
    /// test a panel's activeSelf first. Some message types share a handler; only handlers mapped to
    /// exactly one type cast the message.
    /// </summary>
    private void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ExitDanceGroupResult, OnQuitGroupRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DismissDanceGroupResult, OnDismissGroupRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CancelDismissDanceGroupResult, OnCancelDismissGroupRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateDanceGroupColorResult, OnChangeNameColorRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateDanceGroupBadgeResult, OnChangeLogoRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateDanceGroupTitleNameResult, OnChangePosTitleRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateDanceGroupProfileResult, OnChangeIntroRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateDanceGroupAnnouncementResult, OnChangeBriefRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeDanceGroupTitleResult, OnChangePosRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_KickOutDanceGroupMemberResult, OnKickOutRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeDanceGroupLeaderResult, OnChangeLeaderRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ReplyRequestEnterDanceGroupResult, OnGetApplyRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestChangeDanceGroupNameResult, OnChangeNameRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestContributeResult, OnContributeRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestUpgradeGroupResult, OnUpgradeRes);
        // Both the group-closed and the kicked-out notices close this window through the same
        // handler.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupClosedNotify, DanceGroupRemoved);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_KickOutOfDanceGroupNotify, DanceGroupRemoved);
        // UpdateMyDanceGroupInfo is also called directly by the rename, contribute and upgrade
        // result handlers with their own messages, which works because it never reads its
        // argument.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateMyDanceGroupInfo, UpdateMyDanceGroupInfo);
        // The group info update and the kick-out broadcast both rebuild whichever member lists are
        // visible.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateDanceGroupInfo, UpdateGroupMemberList);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateDanceGroupMember, UpdateGroupMemberListInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_KickOutDanceGroupMember, UpdateGroupMemberList);
        // New applications and replies to applications both refresh the apply list on the manage
        // panel.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestEnterDanceGroup, UpdateApplyMemberList);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ReplyRequestEnterDanceGroup, UpdateApplyMemberList);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateDanceGroupProfileSuccess, UpdateDanceGroupProfile);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateDanceGroupAnnouncementSuccess, UpdateDanceGroupAnnounce);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SelectDanceGroupTuanhuiResult, SelectDanceGroupTuanhuiResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UnlockDanceGroupTuanhuiResult, UnlockDanceGroupTuanhuiResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SaveDanceGroupTuanhuiResult, SaveDanceGroupTuanhuiResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupActivityStarGetInfoResult, DanceGroupActivityStarGetInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupActivityStarGetPowerInfoResult, DanceGroupActivityStarGetPowerInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupActivityStarAddPowerResult, DanceGroupActivityAddPower);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupActivityStarAddPowerMCoin2MoneyResult, DanceGroupActivityAddPowerMCoin2MoneyResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupActivityStarAddPowerNotify, DanceGroupActivityAddPowerNotify);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupActivityStarOpenPacketResult, DanceGroupActivityStarOpenPacketResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupActivityStarReset, DanceGroupActivityReset);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupShopGetInfoResult, DanceGroupShopGetInfoResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupShopExchangeResult, DanceGroupShopExchangeResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DanceGroupGetRecrodsResult, DanceGroupGetRecordsResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ReplyRequestListEnterDanceGroupResult, OnGetListApplyRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestEnterChallengeRes, OnGetEnterChallengeRes);
    }
       
    //界面根据自己舞团能力控制显隐
    private void InitAllInfo()
    {
        // Sub-dialogs and the activity panel are closed on every open, so none survives from a
        // previous session.
        m_ChangePos.gameObject.SetActive(false);
        m_KickOut.gameObject.SetActive(false);
        m_ChangeTuanhui.gameObject.SetActive(false);
        m_Upgrade.gameObject.SetActive(false);
        m_Contribute.gameObject.SetActive(false);
        m_Activity.gameObject.SetActive(false);
        m_Shop.gameObject.SetActive(false);

        if (MyDanceGroupData.m_MyPosition < (UInt32)DanceGroupTitle.Vice_Leader)//非正副团长，不可见
        {
            m_ManageCheckbox.gameObject.SetActive(false);
            m_BtnFakeManageBtn.gameObject.SetActive(false);
        }
        else if (MyDanceGroupData.m_MyProperty == 2)
        {
            m_ManageCheckbox.gameObject.SetActive(false);
            m_BtnFakeManageBtn.gameObject.SetActive(true);
        }
        else
        {
            m_ManageCheckbox.gameObject.SetActive(true);
            m_BtnFakeManageBtn.gameObject.SetActive(false);
        }

        if (MyDanceGroupData.m_MyProperty == 2)
        {
            m_ActiveCheckbox.gameObject.SetActive(false);
            m_BtnFakeActiveBtn.gameObject.SetActive(true);
        }
        else
        {
            m_ActiveCheckbox.gameObject.SetActive(true);
            m_BtnFakeActiveBtn.gameObject.SetActive(false);
        }
      

        // If the info tab is already checked, the panels are arranged and refreshed directly here.
        // Otherwise only the checkbox is checked, and the panel switch is left to whatever reacts
        // to that checkbox.
        if (m_InfoCheckbox.isChecked)
        {
            m_Infomation.gameObject.SetActive(true);
            m_Member.gameObject.SetActive(false);
            m_Manage.gameObject.SetActive(false);
            m_Activity.gameObject.SetActive(false);
            m_Infomation.SetMyDanceGroupInfo();
        }
        else
        {
            m_InfoCheckbox.CheckedInstantly = true;
        }
    }
    #endregion

    #region 事件传递

    //界面选择button响应
    private void OnClickInfoBtn( bool active )
    {
        // Tab handlers receive the checkbox state and act only on true, so leaving a tab does
        // nothing except in the manage and activity handlers.
        if (active)
        {
            m_Infomation.gameObject.SetActive(true);
            m_Member.gameObject.SetActive(false);
            m_Manage.gameObject.SetActive(false);
            m_Infomation.SetMyDanceGroupInfo();
        }
    }

    private void OnClickMemberBtn( bool active )
    {
        if (active)
        {
            m_Member.gameObject.SetActive(true);
            m_Infomation.gameObject.SetActive(false);
            m_Manage.gameObject.SetActive(false);
            m_Member.InitMemberList();
        }
    }

    private void OnClickManageBtn( bool active )
    {
        if (active)
        {
            m_Manage.gameObject.SetActive(true);
            m_Infomation.gameObject.SetActive(false);
            m_Member.gameObject.SetActive(false);
            m_Manage.InitManage();
        }
        else
        {
            // Leaving the manage tab releases its effects, the same step OnHideWnd takes.
            m_Manage.UnloadEffect();
        }
    }

    private void OnClickActivityBtn( bool active )
    {
        if ( active )
        {
            m_Activity.gameObject.SetActive(true);
            m_Manage.gameObject.SetActive(false);
            m_Infomation.gameObject.SetActive(false);
            m_Member.gameObject.SetActive(false);
            // The activity panel is shown first and filled only when the reply reaches
            // DanceGroupActivityStarGetInfo while the panel is still visible.
            RequestDanceGroupActivityStarGetInfo();
        }
        else
        {
            m_Activity.gameObject.SetActive(false);
        }
    }

    //前往舞团大厅
    private void OnClickGoToDanceGroupHallBtn()
    {
        // The window is hidden before the hall is entered. The current scene and its WorldScene
        // are each null-checked, so with no current scene the window just closes.
        UIMgr.HideUI(UIID);
        if (CSceneBehaviour.Current != null)
        {
            WorldScene sc = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
            if (sc != null)
            {
                sc.EnterBuilding(UIFlag.UI_DanceGroupHall);
            }

            UIWnd world = UIMgr.GetUIWnd(UIFlag.UI_World);
            if (world != null)
            {
                WorldUI_Control wcontrol = world.gameObject.GetComponent<WorldUI_Control>();
                if (wcontrol != null)
                {
                }
            }
        }
    }

    //退出舞团界面
    private void OnClickCloseBtn()
    {
        UIMgr.HideUI(UIID);
    }

    //////////////////////////////////////////////////////////////////////////
    //向服务器发送请求
    //////////////////////////////////////////////////////////////////////////
    //直接解散舞团界面
    private void DoDismiss()
    {
        // Reached only from the yes button of the box opened by RequestDismissGroup; the reply is
        // handled by OnDismissGroupRes.
        GameMsg_C2S_DismissDanceGroup msg = new GameMsg_C2S_DismissDanceGroup();
        NetworkMgr.SendMsg(msg);
    }

    #endregion

    #region 处理服务器返回

    //////////////////////////////////////////////////////////////////////////
    //处理服务器返回
    //////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// 退出舞团返回
    /// </summary>
    /// <param name="msg"></param>
    private void OnQuitGroupRes( GameMsgBase msg )
    {
        // Result tips follow one pattern throughout: a fixed key prefix plus the numeric result,
        // so result 3 reads tip DanceGroup_QuitGroupRes_3. Only result 0 ties the OK button to
        // OnClickCloseBtn, closing the window after a successful quit.
        GameMsg_S2C_ExitDanceGroupResult msgRecv = (GameMsg_S2C_ExitDanceGroupResult)msg;
        string content = SystemTips.GetTipsContent("DanceGroup_QuitGroupRes_" + msgRecv.m_nResult);
        if (msgRecv.m_nResult == 0)
        {
            TipsBoxMgr.ShowOKTipsBox(content, OnClickCloseBtn);
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(content, null);
        }
    }

    /// <summary>
    /// 解散舞团返回
    /// </summary>
    /// <param name="msg"></param>
    private void OnDismissGroupRes( GameMsgBase msg )
    {
        GameMsg_S2C_DismissDanceGroupResult msgRecv = (GameMsg_S2C_DismissDanceGroupResult)msg;
        // Only a successful dismiss refreshes the countdown on the manage panel; the tip is shown
        // for every result.
        if (msgRecv.m_nResult == 0)
        {
            m_Manage.UpdateDismissTime();
        }
        string content = SystemTips.GetTipsContent("DanceGroup_DismissGroupRes_" + msgRecv.m_nResult);
        TipsBoxMgr.ShowOKTipsBox(content, null);
    }

    /// <summary>
    /// 取消解散舞团返回
    /// </summary>
    /// <param name="msg"></param>
    private void OnCancelDismissGroupRes( GameMsgBase msg )
    {
        GameMsg_S2C_CancelDismissDanceGroupResult msgRecv = (GameMsg_S2C_CancelDismissDanceGroupResult)msg;
        if (msgRecv.m_nResult == 0)
        {
            m_Manage.UpdateDismissTime();
        }
        string content = SystemTips.GetTipsContent("DanceGroup_CancelDismissGroupRes_" + msgRecv.m_nResult);
        TipsBoxMgr.ShowOKTipsBox(content, null);
    }

    /// <summary>
    /// 修改舞团名称颜色返回
    /// </summary>
    /// <param name="msg"></param>
    private void OnChangeNameColorRes( GameMsgBase msg )
    {
        // The colour, badge, title-name and intro results share this shape: refresh the manage
        // panel on 0, then show the keyed tip.
        GameMsg_S2C_UpdateDanceGroupColorResult msgRecv = (GameMsg_S2C_UpdateDanceGroupColorResult)msg;
        if (msgRecv.m_nResult == 0)
        {
            m_Manage.UpdateChangeInfo();
        }
        string content = SystemTips.GetTipsContent("DanceGroup_ChangeNameColorRes_" + msgRecv.m_nResult);
        TipsBoxMgr.ShowOKTipsBox(content, null);
    }

    /// <summary>
    /// 修改舞团logo返回
    /// </summary>
    /// <param name="msg"></param>
    private void OnChangeLogoRes( GameMsgBase msg )
    {
        GameMsg_S2C_UpdateDanceGroupBadgeResult msgRecv = (GameMsg_S2C_UpdateDanceGroupBadgeResult)msg;
        if (msgRecv.m_nResult == 0)
        {
            m_Manage.UpdateChangeInfo();
        }
        string content = SystemTips.GetTipsContent("DanceGroup_ChangeLogoRes_" + msgRecv.m_nResult);
        TipsBoxMgr.ShowOKTipsBox(content, null);
    }

    /// <summary>
    /// 修改职位称谓返回
    /// </summary>
    /// <param name="msg"></param>
    private void OnChangePosTitleRes( GameMsgBase msg )
    {
        GameMsg_S2C_UpdateDanceGroupTitleNameResult msgRecv = (GameMsg_S2C_UpdateDanceGroupTitleNameResult)msg;
        if (msgRecv.m_nResult == 0)
        {
            m_Manage.UpdateChangeInfo();
        }
        string content = SystemTips.GetTipsContent("DanceGroup_ChangePosTitleRes_" + msgRecv.m_nResult);
        TipsBoxMgr.ShowOKTipsBox(content, null);
    }

    /// <summary>
    /// 修改舞团宣言返回
    /// </summary>
    /// <param name="msg"></param>
    private void OnChangeIntroRes( GameMsgBase msg )
    {
        GameMsg_S2C_UpdateDanceGroupProfileResult msgRecv = (GameMsg_S2C_UpdateDanceGroupProfileResult)msg;
        if (msgRecv.m_nResult == 0)
        {
            m_Manage.UpdateChangeInfo();
        }
        string content = SystemTips.GetTipsContent("DanceGroup_ChangeIntroRes_" + msgRecv.m_nResult);
        TipsBoxMgr.ShowOKTipsBox(content, null);
    }

    /// <summary>
    /// 修改舞团简报返回
    /// </summary>
    /// <param name="msg"></param>
    private void OnChangeBriefRes( GameMsgBase msg )
    {
        GameMsg_S2C_UpdateDanceGroupAnnouncementResult msgRecv = (GameMsg_S2C_UpdateDanceGroupAnnouncementResult)msg;
        if (msgRecv.m_nResult == 0)
        {
            // The announcement result refreshes only the brief area of the manage panel, not its
            // whole change info.
            m_Manage.UpdateBrief();
        }
        string content = SystemTips.GetTipsContent("DanceGroup_ChangeBriefRes_" + msgRecv.m_nResult);
        TipsBoxMgr.ShowOKTipsBox(content, null);
    }

    /// <summary>
    /// 修改职位返回
    /// </summary>
    /// <param name="msg"></param>
    private void OnChangePosRes( GameMsgBase msg )
    {
        // Only the tip is shown; no list is refreshed here.
        GameMsg_S2C_ChangeDanceGroupTitleResult msgRecv = (GameMsg_S2C_ChangeDanceGroupTitleResult)msg;
        string content = SystemTips.GetTipsContent("DanceGroup_ChangePosRes_" + msgRecv.m_nResult);
        TipsBoxMgr.ShowOKTipsBox(content, null);
    }

    /// <summary>
    /// 开除成员返回
    /// </summary>
    /// <param name="msg"></param>
    private void OnKickOutRes( GameMsgBase msg )
    {
        GameMsg_S2C_KickOutDanceGroupMemberResult msgRecv = (GameMsg_S2C_KickOutDanceGroupMemberResult)msg;
        string content = SystemTips.GetTipsContent("DanceGroup_KickOutRes_" + msgRecv.m_nResult);
        TipsBoxMgr.ShowOKTipsBox(content, null);
    }

    /// <summary>
    /// 转移团长权限返回
    /// </summary>
    /// <param name="msg"></param>
    private void OnChangeLeaderRes( GameMsgBase msg )
    {
        GameMsg_S2C_ChangeDanceGroupLeaderResult msgRecv = (GameMsg_S2C_ChangeDanceGroupLeaderResult)msg;
        if (msgRecv.m_nResult == 0)
        {
            // A successful transfer changes the player's position, so InitAllInfo recomputes the
            // tabs; this also closes sub-dialogs and falls back to the info tab.
            InitAllInfo();
        }
        string content = SystemTips.GetTipsContent("DanceGroup_ChangeLeaderRes_" + msgRecv.m_nResult);
        TipsBoxMgr.ShowOKTipsBox(content, null);
    }

    /// <summary>
    /// 回复入团申请返回
    /// </summary>
    /// <param name="msg"></param>
    private void OnGetApplyRes( GameMsgBase msg )
    {
        // Single-application reply; batch replies arrive at OnGetListApplyRes.
        GameMsg_S2C_ReplyRequestEnterDanceGroupResult msgRecv = (GameMsg_S2C_ReplyRequestEnterDanceGroupResult)msg;
        string content = SystemTips.GetTipsContent("DanceGroup_ApplyRes_" + msgRecv.m_nResult);
        TipsBoxMgr.ShowOKTipsBox(content, null);
    }

    //修改舞团名称返回
    private void OnChangeNameRes( GameMsgBase msg )
    {
        GameMsg_S2C_RequestChangeDanceGroupNameResult msgRes = (GameMsg_S2C_RequestChangeDanceGroupNameResult)msg;
        // On success the manage panel is refreshed, and the info panel too if visible, by reusing
        // UpdateMyDanceGroupInfo with this message.
        if (msgRes.m_nResult == 0)
        {
            m_Manage.UpdateChangeInfo();
            UpdateMyDanceGroupInfo(msg);
        }

        string strContent = "";
        // Result 7 offers a purchase: the yes button carries the All_Buy text and calls
        // OnGotoMallCart with goods id 31023. The id is boxed as UInt32 because OnGotoMallCart
        // unboxes it with a UInt32 cast, and unboxing a boxed int that way throws
        // InvalidCastException.
        if (msgRes.m_nResult == 7)
        {
            strContent = SystemTips.GetTipsContent("DanceGroup_ChangeNameRes_7");
            TipsBoxMgr.ShowYesNoTipsBox(strContent, SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, (UInt32)31023);
        }
        else if (msgRes.m_nResult == 6)
        {
            // Result 6 puts the remaining cooldown, formatted by SetCdTime, in the second element
            // of the format arguments. A cooldown of zero or less leaves that element empty.
            string strCdTime = SetCdTime(msgRes.m_nCdTime);
            strContent = SystemTips.GetTipsContent("DanceGroup_ChangeNameRes_6", new string[] { "", strCdTime });
            TipsBoxMgr.ShowOKTipsBox(strContent, null);
        }
        else
        {
            // Every other result, success included, uses the plain keyed tip.
            strContent = SystemTips.GetTipsContent("DanceGroup_ChangeNameRes_" + msgRes.m_nResult);
            TipsBoxMgr.ShowOKTipsBox(strContent, null);
        }
    }

    void OnGotoMallCart(object idObj)
    {
        // idObj must hold a boxed UInt32; the single id becomes a one-item goods list for a
        // package-type mall cart.
        uint costId = (UInt32)idObj;
        CartControl.CartType cartType = CartControl.CartType.PackageType;
        List<uint> goodsIdList = new List<uint>();
        goodsIdList.Add(costId);
        CartControl.CallMallCart(cartType, goodsIdList);
    }

    /// <summary>
    /// Formats seconds as HH:MM:SS after truncating to int. For 3725: hours 3725/3600 = 1, minutes
    /// (3725 % 3600)/60 = 2, seconds 5, giving 01:02:05. Hours come from the remainder within a
    /// day, so 90061 seconds gives 01:01:01. Input of zero or less returns the empty string.
    /// </summary>
    private string SetCdTime(float times)
    {
        string strCdTime = "";
        if (times > 0)
        {
            int h = (int)(times % 86400) / 3600;
            int m = (int)(times % 3600) / 60;
            int s = (int)times % 60;
            strCdTime = h.ToString("D2") + ":" + m.ToString("D2") + ":" + s.ToString("D2");
        }
        return strCdTime;
    }


    /// <summary>
    /// 贡献返回
    /// </summary>
    /// <param name="msg"></param>
    private void OnContributeRes( GameMsgBase msg )
    {
        GameMsg_S2C_RequestContributeResult msgRecv = (GameMsg_S2C_RequestContributeResult)msg;
        // The tip comes first for every result; only result 0 refreshes the info panel.
        string content = SystemTips.GetTipsContent("DanceGroup_ContributeRes_" + msgRecv.m_nResult);
        TipsBoxMgr.ShowOKTipsBox(content, null);
        //更新界面
        if (msgRecv.m_nResult == 0)
        {
            UpdateMyDanceGroupInfo(msg);
        }
    }

    /// <summary>
    /// 升级返回
    /// </summary>
    /// <param name="msg"></param>
    private void OnUpgradeRes( GameMsgBase msg )
    {
        GameMsg_S2C_RequestUpgradeGroupResult msgRecv = (GameMsg_S2C_RequestUpgradeGroupResult)msg;
        string content = SystemTips.GetTipsContent("DanceGroup_UpgradeRes_" + msgRecv.m_nResult);
        TipsBoxMgr.ShowOKTipsBox(content, null);
        //更新界面
        if (msgRecv.m_nResult == 0)
        {
            // A successful upgrade refreshes the info panel and the member lists, each only if
            // visible.
            UpdateMyDanceGroupInfo(msg);
            UpdateGroupMemberList(msg);
        }

    }

    void OnRechargeEvent()
    {
        // Opens recharge and closes this window; used by the prompts shown for a lack of MCoin.
        MainLogic.RequestRecharge();
        UIMgr.HideUI(UIID);
    }

    void OnM2MoneyEvent()
    {
        // Asks the server to convert MCoin to money for the power fill; if the reply fails,
        // DanceGroupActivityAddPowerMCoin2MoneyResult raises the recharge prompt again.
        GameMsg_C2S_DanceGroupActivtyStarAddPowerMCoin2Money msg = new GameMsg_C2S_DanceGroupActivtyStarAddPowerMCoin2Money();
        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// 自己不在舞团了
    /// </summary>
    /// <param name="msg"></param>
    private void DanceGroupRemoved( GameMsgBase msg )
    {
        // Whether the group was closed or the player was kicked, the window is simply hidden.
        UIMgr.HideUI(UIID);
    }

    //更新自己舞团信息
    private void UpdateMyDanceGroupInfo( GameMsgBase msg )
    {
        // Hidden info panels are not refreshed here; OnClickInfoBtn and InitAllInfo reload the
        // panel when its tab is shown again.
        if (m_Infomation.gameObject.activeSelf)
        {
            m_Infomation.SetMyDanceGroupInfo();
        }
    }

    /// <summary>
    /// 更新简报
    /// </summary>
    /// <param name="msg"></param>
    private void UpdateDanceGroupAnnounce( GameMsgBase msg )
    {
        //当信息界面打开时更新
        if (m_Infomation.gameObject.activeSelf)
        {
            m_Infomation.SetMyDanceGroupInfo();
        }
        //当舞团管理界面打开时更新
        if (m_Manage.gameObject.activeSelf)
        {
            m_Manage.UpdateBrief();
        }
    }

    /// <summary>
    /// 更新舞团介绍语
    /// </summary>
    /// <param name="msg"></param>
    private void UpdateDanceGroupProfile( GameMsgBase msg )
    {
        //当舞团管理界面打开时更新
        if (m_Manage.gameObject.activeSelf)
        {
            m_Manage.UpdateChangeInfo();
        }
    }

    /// <summary>
    /// 更新舞团成员列表
    /// </summary>
    /// <param name="msg"></param>
    private void UpdateGroupMemberList( GameMsgBase msg )
    {
        // Both the member tab and the manage panel keep member lists, and each is rebuilt only if
        // visible. The manage list gets false, where UpdateGroupMemberListInfo passes whether the
        // changed member is the player.
        if (m_Member.gameObject.activeSelf)
        {
            //当成员界面打开时更新
            m_Member.InitMemberList();
        }
        if (m_Manage.gameObject.activeSelf)
        {
            m_Manage.UpdateMemberList(false);
        }
    }

    private void UpdateGroupMemberListInfo( GameMsgBase msg )
    {
        // Besides rebuilding lists, this handler checks whether the changed member is the player,
        // because a change to the player's own record can grant or remove management rights while
        // the window is open.
        GameMsg_S2C_UpdateDanceGroupMember msgRecv = (GameMsg_S2C_UpdateDanceGroupMember)msg;

        bool bMain = false;
        //检测是否为自己
        if (CommonLogicData.IsMainPlayer(msgRecv.m_MemberInfo.m_nRoleId))
        {
            bMain = true;
            if (m_Infomation.gameObject.activeSelf)
            {
                //并且时时刻刻将舞团人数表面面板上更新一下
                m_Infomation.SetMyDanceGroupInfo();
            }
            if (MyDanceGroupData.m_MyPosition < (UInt32)DanceGroupTitle.Vice_Leader)//非正副团长，不可见
            {
                // If the manage tab is selected when rights are lost, the info tab is checked
                // first so the selection does not stay on a tab about to be hidden.
                if (m_ManageCheckbox.isChecked)
                {
                    m_InfoCheckbox.CheckedInstantly = true;
                }
                m_ManageCheckbox.gameObject.SetActive(false);
                m_BtnFakeManageBtn.gameObject.SetActive(false);
            }
            else
            {
                // As in InitAllInfo, the fake button stands for the tab while m_MyProperty is 2.
                m_ManageCheckbox.gameObject.SetActive(MyDanceGroupData.m_MyProperty != 2);
                m_BtnFakeManageBtn.gameObject.SetActive(MyDanceGroupData.m_MyProperty == 2);
            }
        }

        if (m_Member.gameObject.activeSelf)
        {
            m_Member.InitMemberList();
        }
        if (m_Manage.gameObject.activeSelf)
        {
            // bMain tells the manage panel whether the update concerned the player.
            m_Manage.UpdateMemberList(bMain);
        }
    }

    /// <summary>
    /// 更新申请列表
    /// </summary>
    /// <param name="msg"></param>
    private void UpdateApplyMemberList( GameMsgBase msg )
    {
        // Only the manage panel shows applications, so nothing happens when it is hidden.
        if (m_Manage.gameObject.activeSelf)
        {
            m_Manage.UpdateApplyList();
        }
    }

    /// <summary>
    /// 返回团徽列表
    /// </summary>
    /// <param name="msg"></param>
    private void SelectDanceGroupTuanhuiResult( GameMsgBase msg )
    {
        // Badge list replies are ignored unless the change-badge panel is open, and a non-zero
        // error closes the panel instead of showing a tip.
        if (m_ChangeTuanhui.gameObject.activeSelf)
        {
            GameMsg_S2C_SelectDanceGroupTuanhuiResult kResp = (GameMsg_S2C_SelectDanceGroupTuanhuiResult)msg;
            if (kResp.m_nErrorCode == 0)
            {
                m_ChangeTuanhui.ShowTuanhuiInfo(1, true);
            }
            else
            {
                m_ChangeTuanhui.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 解锁团徽返回
    /// </summary>
    /// <param name="msg"></param>
    private void UnlockDanceGroupTuanhuiResult( GameMsgBase msg )
    {
        if (m_ChangeTuanhui.gameObject.activeSelf)
        {
            GameMsg_S2C_UnlockDanceGroupTuanhuiResult kResp = (GameMsg_S2C_UnlockDanceGroupTuanhuiResult)msg;
            if (kResp.m_nErrorCode == 0)
            {
                // Reply type 1 refreshes with mode 1 and every other type with mode 2, both
                // passing false as the second argument.
                if (kResp.m_nType == 1)
                {
                    m_ChangeTuanhui.ShowTuanhuiInfo(1, false);
                }
                else
                {
                    m_ChangeTuanhui.ShowTuanhuiInfo(2, false);
                }
            }
            else
            {
                // Only the two listed errors show a tip; any other non-zero code is ignored.
                switch (kResp.m_nErrorCode)
                {
                    case (int)DanceGroup_TanhuiUnlockResult.DanceGroup_TanhuiUnlockFaile_NoEnoughRes:
                        {
                            string kTipsContent = SystemTips.GetTipsContent("DanceGroup_TanhuiEffectUnlock_NoEnoughRes");

                            TipsBoxMgr.ShowOKTipsBox(kTipsContent, null);

                        }
                        break;

                    case (int)DanceGroup_TanhuiUnlockResult.DanceGroup_TanhuiUnlockFaile_HasUnlocked:
                        {
                            string kTipsContent = SystemTips.GetTipsContent("DanceGroup_TanhuiEffectUnlock_HasUnlocked");

                            TipsBoxMgr.ShowOKTipsBox(kTipsContent, null);
                        }
                        break;

                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// 保存团徽返回
    /// </summary>
    /// <param name="msg"></param>
    private void SaveDanceGroupTuanhuiResult( GameMsgBase msg )
    {
        GameMsg_S2C_SaveDanceGroupTuanhuiResult kResp = (GameMsg_S2C_SaveDanceGroupTuanhuiResult)msg;
        // No visibility check: the manage panel gets every save result, error code included, and
        // sets its logo button from it.
        m_Manage.ChangeLogoBtnState(kResp.m_nErrorCode);
    }

    /// <summary>
    /// 舞团活动之星返回
    /// </summary>
    /// <param name="msg"></param>
    private void DanceGroupActivityStarGetInfo( GameMsgBase msg )
    {
        // Only a successful reply while the panel is visible fills it; otherwise the data is
        // dropped, and choosing the tab again requests it anew.
        if (m_Activity.gameObject.activeSelf)
        {
            GameMsg_S2C_DanceGroupActivityStarGetInfoResult rsp = (GameMsg_S2C_DanceGroupActivityStarGetInfoResult)msg;
            if (rsp.m_nErrorCode == 0)
            {
                m_Activity.InitActivity(false);
            }
        }
    }

    private void DanceGroupActivityStarGetPowerInfo( GameMsgBase msg )
    {

    }

    /// <summary>
    /// 申请注满能量返回
    /// </summary>
    /// <param name="msg"></param>
    private void DanceGroupActivityAddPower( GameMsgBase msg )
    {
        // On success the power display is reset, and the first-login reward is shown when the
        // reply flags it.
        if (m_Activity.gameObject.activeSelf)
        {
            GameMg_S2C_DanceGroupActivityAddPowerResult rsp = (GameMg_S2C_DanceGroupActivityAddPowerResult)msg;
            if (rsp.m_nErrorCode == 0)
            {
                m_Activity.ResetPower();
                if (rsp.m_bReward)
                {
                    m_Activity.ShowFirstLoginReward();
                }
            }
            else
            {
                // Each error code maps to a tip, and two lead on to purchase paths: NoEnoughMoney
                // offers MCoin conversion through OnM2MoneyEvent, and NoEnoughMCoin offers
                // recharge through OnRechargeEvent. Unlisted codes are ignored.
                switch (rsp.m_nErrorCode)
                {
                    case (int)DanceGroupActivityStarAddPowerErrorType.DanceGroupActivityStar_AddPower_Faile_AlreadyFull:
                        {
                            string kTipsContent = SystemTips.GetTipsContent("DanceGroup_ActivityNumlimit");
                            TipsBoxMgr.ShowOKTipsBox(kTipsContent, null);
                            break;
                        }
                    case (int)DanceGroupActivityStarAddPowerErrorType.DanceGroupActivityStar_AddPower_Faile_AlreadyMaxStar:
                        {
                            string kTipsContent = SystemTips.GetTipsContent("DanceGroup_ActivityMaxStar");
                            TipsBoxMgr.ShowOKTipsBox(kTipsContent, null);
                            break;
                        }
                    case (int)DanceGroupActivityStarAddPowerErrorType.DanceGroupActivityStar_AddPower_Faile_NoEnoughMoney:
                        {
                            string kTipsContent = SystemTips.GetTipsContent("DanceGroup_ActivityStar_NoEnoughMoney");
                            TipsBoxMgr.ShowYesNoTipsBox(kTipsContent, OnM2MoneyEvent, null);
                            break;
                        }
                    case (int)DanceGroupActivityStarAddPowerErrorType.DanceGroupActivityStar_AddPower_Faile_NoEnoughMCoin:
                        {
                            string kTipsContent = SystemTips.GetTipsContent("DanceGroup_ActivtyStar_NoEnoughMCoin");
                            TipsBoxMgr.ShowYesNoTipsBox(kTipsContent, OnRechargeEvent, null);
                            break;
                        }
                    case (int)DanceGroupActivityStarAddPowerErrorType.DanceGroupActivityStar_AddPower_Faile_JoinDanceGroupTimeNotEnough:
                        {
                            string kTipsContent = SystemTips.GetTipsContent("DanceGroup_ActivtyStar_JoinDGSameDay");
                            TipsBoxMgr.ShowOKTipsBox(kTipsContent, null);
                            break;
                        }
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// 兑换不足，mc币返回、扣除仙草币返回
    /// </summary>
    /// <param name="msg"></param>
    private void DanceGroupActivityAddPowerMCoin2MoneyResult( GameMsgBase msg )
    {
        GameMsg_S2C_DanceGroupActivityStarAddPowerMCoin2MoneyResult rsp = (GameMsg_S2C_DanceGroupActivityStarAddPowerMCoin2MoneyResult)msg;
        // Success needs no UI work here; a failure repeats the not-enough-MCoin prompt with a
        // recharge option.
        if (rsp.m_nErrorCode != 0)
        {
            string kTipsContent = SystemTips.GetTipsContent("DanceGroup_ActivtyStar_NoEnoughMCoin");
            TipsBoxMgr.ShowYesNoTipsBox(kTipsContent, OnRechargeEvent, null);
        }
    }

    /// <summary>
    /// 能量改变
    /// </summary>
    /// <param name="msg"></param>
    private void DanceGroupActivityAddPowerNotify( GameMsgBase msg )
    {
        if (m_Activity.gameObject.activeSelf)
        {
            GameMsg_S2C_DanceGroupActivityStarAddPowerNotify rsp = (GameMsg_S2C_DanceGroupActivityStarAddPowerNotify)msg;
            // The whole notice is passed to the panel, which reads its fields itself.
            m_Activity.AddPowerNotify(rsp);
        }
    }

    /// <summary>
    /// 打开星级红包
    /// </summary>
    /// <param name="msg"></param>
    private void DanceGroupActivityStarOpenPacketResult( GameMsgBase msg )
    {
        if (m_Activity.gameObject.activeSelf)
        {
            GameMsg_S2C_DanceGroupActivityStarOpenPacketResult rsp = (GameMsg_S2C_DanceGroupActivityStarOpenPacketResult)msg;
            if (rsp.m_nErrorCode == 0)
            {
                // The star level opened comes from the reply, so the panel opens what the server
                // confirmed.
                m_Activity.OpenPacket(rsp.m_nStarLevel);
            }
            else
            {
                // Codes other than these two are ignored.
                switch (rsp.m_nErrorCode)
                {
                    case (int)DanceGroupActivityStarOpenPacketError.DanceGroupActivityStar_OpenPacket_Faile_AlreadyOpened:
                        string kTipsContent = SystemTips.GetTipsContent("DanceGroup_ActivityOpenedPacket");
                        TipsBoxMgr.ShowOKTipsBox(kTipsContent, null);
                        break;

                    case (int)DanceGroupActivityStarOpenPacketError.DanceGroupActivityStar_OpenPacket_Faile_JoinDanceGroupTimeNotEnough:
                        string kTipsContent2 = SystemTips.GetTipsContent("DanceGroup_ActivtyStar_JoinDGSameDay");
                        TipsBoxMgr.ShowOKTipsBox(kTipsContent2, null);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// 每天开始刷新
    /// </summary>
    /// <param name="msg"></param>
    private void DanceGroupActivityReset( GameMsgBase msg )
    {
        // Re-requests activity info whether or not the panel is open; the reply handler drops it
        // while the panel is hidden.
        GameMsg_C2S_DanceGroupActivityStarGetInfo kReq = new GameMsg_C2S_DanceGroupActivityStarGetInfo();
        NetworkMgr.SendMsg(kReq);
    }

    /// <summary>
    /// 舞团兑换返回
    /// </summary>
    /// <param name="msg"></param>
    private void DanceGroupShopGetInfoResult( GameMsgBase msg )
    {
        // Shop data is applied only while the shop is visible and the reply succeeded.
        if (m_Shop.gameObject.activeSelf)
        {
            GameMsg_S2C_DanceGroupShopGetInfoResult rsp = (GameMsg_S2C_DanceGroupShopGetInfoResult)msg;
            if (rsp.m_nErrorCode == 0)
            {
                m_Shop.InitShopInfo(rsp);
            }
        }
    }

    /// <summary>
    /// 兑换返回
    /// </summary>
    /// <param name="msg"></param>
    private void DanceGroupShopExchangeResult( GameMsgBase msg )
    {
        if (m_Shop.gameObject.activeSelf)
        {
            GameMsg_S2C_DanceGroupShopExchangeResult rsp = (GameMsg_S2C_DanceGroupShopExchangeResult)msg;
            if (rsp.m_nErrorCode == 0)
            {
               // The reply's item id and used count update one entry in place rather than
               // reloading the list.
               m_Shop.ChangeExchangeCount(rsp.m_nId, rsp.m_nUseCount);
            }
            else
            {
                // Exchange errors other than these two are ignored.
                switch (rsp.m_nErrorCode)
                {
                    case (int)DanceGroupShopExchangResult.DanceGroup_ShopExchange_Faile_NotEnoughContribution:
                        string kTipsContent = SystemTips.GetTipsContent("DanceGroup_ShopNotEnoughContribution");
                        TipsBoxMgr.ShowOKTipsBox(kTipsContent, null);
                        break;

                    case (int)DanceGroupShopExchangResult.DanceGroup_ShopExchange_Faile_LimitExchangeCount:
                        string kTipsContent2 = SystemTips.GetTipsContent("DanceGroup_ShopLimitExchangCount");
                        TipsBoxMgr.ShowOKTipsBox(kTipsContent2, null);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// 批量处理申请
    /// </summary>
    /// <param name="msg"></param>
    private void OnGetListApplyRes( GameMsgBase msg )
    {
        GameMsg_S2C_ReplyRequestListEnterDanceGroupResult msgRecv = (GameMsg_S2C_ReplyRequestListEnterDanceGroupResult)msg;
        // Accepting reports the number actually accepted, and a count of 0 falls back to the
        // DanceGroup_ApplyRes_6 tip. For 3 accepted, the string 3 goes in as the second format
        // element. Refusing always shows the batch-deny tip.
        if (msgRecv.m_bAllow == true)
        {
            string content;
            if (msgRecv.m_nAllowCount != 0)
            {
                string allowCount = msgRecv.m_nAllowCount.ToString();
                content = SystemTips.GetTipsContent("DanceGroup_ApplyRes_BatchAccept", new string[] { "", allowCount });
                TipsBoxMgr.ShowOKTipsBox(content, null);
            }
            else
            {
                content = SystemTips.GetTipsContent("DanceGroup_ApplyRes_6");
                TipsBoxMgr.ShowOKTipsBox(content, null);
            }
        }
        else
        {
            string content = SystemTips.GetTipsContent("DanceGroup_ApplyRes_BatchDeny");
            TipsBoxMgr.ShowOKTipsBox(content, null);
        }

        // 从申请列表中移除已经没有的申请待处理者
        var removeList = new List<MyDanceGroupUI_Manage_ApplyItem>();
        // The cached item list is pruned against m_ApplyMemberMap, dropping entries whose role id
        // is no longer in the map. Removal runs in a second pass: removing inside the first loop,
        // whose length is fixed at the start, would shift later items and index past the end.
        var oldList = MyDanceGroupData.m_ManagerApplyItemList;
        for (int i = 0, iLen = oldList.Count; i < iLen; ++i)
        {
            var item = oldList[i];
            if (item != null)
            {
                if (MyDanceGroupData.m_ApplyMemberMap.ContainsKey(item.m_ApplyInfo.m_nRoleID) == false)
                {
                    removeList.Add(item);
                }
            }
            else
            {
                // Null entries are logged but stay in the list, since they never reach removeList.
                Debug.LogError("MyDanceGroupUI_Control OnGetListApplyRes failed.");
            }
        }

        for (int i = 0, iLen = removeList.Count; i < iLen; ++i)
        {
            var item = removeList[i];
            if (item != null)
            {
                MyDanceGroupData.m_ManagerApplyItemList.Remove(item);
            }
            else
            {
                Debug.LogError("MyDanceGroupUI_Control  OnGetListApplyRes failed.");
            }
        }
    }

    /// <summary>
    /// 请求舞团记录返回
    /// </summary>
    /// <param name="msg"></param>
    private void DanceGroupGetRecordsResult( GameMsgBase msg )
    {
        GameMsg_S2C_DanceGroupGetRecrodsResult rsp = (GameMsg_S2C_DanceGroupGetRecrodsResult)msg;
        if (rsp.m_nErrorCode == 0)
        {
            // On success the manage panel rebuilds its record list with false and null, without a
            // visibility check.
            m_Manage.UpdateRecordList(false, null);
        }
    }



    #endregion

    #region 舞团祭典指挥官传送条
    /// <summary>
    /// 布置一个舞团祭典里的特效
    /// </summary>
    /// <param name="effectBase"></param>
    /// <param name="nEffectId"></param>
    /// <param name="bShowLoading"></param>
    public void AddEffectPartSync(EffectBase effectBase, int nEffectId, bool bShowLoading )
    {
        // The coroutine is owned by MainCoroutine.mainCoroutine rather than this window, so
        // deactivating this window's GameObject does not stop a load in progress.
        MainCoroutine.mainCoroutine.StartCoroutine(LoadEffectPartAsyn(effectBase, nEffectId, bShowLoading));
    }

    public IEnumerator LoadEffectPartAsyn(EffectBase effectBase, int nEffectId, bool bShowLoading)
    {
        // Order matters: the old instance is destroyed and released before the new id is looked
        // up, so an unknown effect id leaves no effect at all. A requested loading screen covers
        // the whole sequence and is hidden at the end.
        if (bShowLoading)
            LoadingControl.ShowLoading(true);

        //如果原来有，则删掉
        UnloadEffectSync(effectBase);

        //特效
        CTuanhuiEffectInfo effectInfo = EffectInfoMgr.GetTuanhuiEffectInfoById((UInt16)nEffectId);
        if (effectInfo != null)
        {
            effectBase.EffectName = effectInfo.m_name;

            // The nested iterator is stepped by hand, and each of its steps becomes a one-frame
            // wait here, whatever value it yields.
            IEnumerator itor = _LoadEffectAsync(effectBase);
            while (itor.MoveNext())
                yield return null;
        }

        if (bShowLoading)
            LoadingControl.ShowLoading(false);
    }

    IEnumerator _LoadEffectAsync(EffectBase effectBase)
    {
        // An empty effect name skips loading entirely.
        if (!string.IsNullOrEmpty(effectBase.EffectName))
        {
            IEnumerator itor = EffectLoader.LoadEffectSync(effectBase.EffectName);
            while (itor.MoveNext())
                yield return null;


            // Once the load finishes, the source asset is fetched by name; if none is found,
            // nothing is instantiated.
            GameObject effectAsset = EffectLoader.GetEffectSource(effectBase.EffectName);
            if (effectAsset != null)
            {
                // The cast requires effectBase to be an EffectElemTuanhui and throws
                // InvalidCastException otherwise. The instance goes under the same parent as the
                // element's transform, at its Pos, with the scale from GetRootScale and the UI
                // layer set.
                EffectElemTuanhui tuanhuiEffect = (EffectElemTuanhui)effectBase;
                effectBase.EffectMain = GameObject.Instantiate(effectAsset) as GameObject;
                effectBase.EffectMain.transform.parent = tuanhuiEffect.tf.parent;
                effectBase.EffectMain.transform.position = tuanhuiEffect.Pos;
                Vector3 scale = Vector3.one;
                scale = LoveDance.Client.Common.CommonFunc.GetRootScale(effectBase.EffectMain.gameObject);
                effectBase.EffectMain.transform.localScale = scale;
                LoveDance.Client.Common.CommonFunc.SetLayer(effectBase.EffectMain, LoveDance.Client.Common.GameLayer.UI, true, LoveDance.Client.Common.GameLayer.NONE);
            }
        }

    }


    /// <summary>
    /// 删掉一个舞团祭典里的特效
    /// </summary>
    /// <param name="effectBase"></param>
    public void UnloadEffectSync(EffectBase effectBase)
    {
        // Acts only when both a name and a live instance exist. The reference is cleared before
        // Destroy, so EffectMain no longer points at a destroyed object, and the asset is released
        // under the name it was loaded by.
        if (effectBase != null && !string.IsNullOrEmpty(effectBase.EffectName))
        {
            GameObject go = effectBase.EffectMain;
            if (go != null)
            {
                effectBase.EffectMain = null;
                UnityEngine.Object.Destroy(go);

                EffectLoader.ReleaseEffect(effectBase.EffectName);
            }
        }
    }

    
    #endregion

    private void OnClickFakeManageBtn()
    {
        string kTipsContent = SystemTips.GetTipsContent("Ceremony_StillNew");
        TipsBoxMgr.ShowOKTipsBox(kTipsContent, null);
    }

    private void OnClickFakeActivity()
    {
        string kTipsContent = SystemTips.GetTipsContent("Ceremony_StillNew");
        TipsBoxMgr.ShowOKTipsBox(kTipsContent, null);
    }

    //////////////////////
    //弹出舞团祭典提示///
    /////////////////////
    private void ShowCeremonyTips()
    {
        // Only ceremony state 1 shows the prompt. On the ceremony's own line the button enters
        // directly; on another line the text names the target line and the button switches lines.
        // Without a main player or role attributes, the prompt shows whatever label and action it
        // had before.
        if (DanceGroupCeremonyData.m_nMyGroupCeremonyState == 1)
        {
            m_GoCeremonyTips.SetActive(true);

            PlayerBase player = CommonLogicData.MainPlayer;
            if (player != null && player.RoleAttr != null)
            {
                if (player.RoleAttr.CurLineID == DanceGroupCeremonyData.m_nMyGroupCeremonyLineID)
                {
                    m_LabelCeremonyTips.text = SystemTips.GetTipsContent("Ceremony_MsgBoxTipsCurLine");
                    // The button reaches these methods through its functionName string, so
                    // renaming DoEnterCeremony or DoSwitchLine breaks the button.
                    m_BtnGotoCeremony.functionName = "DoEnterCeremony";
                }
                else
                {
                    m_LabelCeremonyTips.text = SystemTips.GetTipsContent("Ceremony_MsgBoxTipsOtherLine", new string[] { "", DanceGroupCeremonyData.m_strMyGroupCeremonyLineName });
                    m_BtnGotoCeremony.functionName = "DoSwitchLine";
                }
            }
        }
        else
        {
            m_GoCeremonyTips.SetActive(false);
        }
    }

    //执行进入祭典
    private void DoEnterCeremony()
    {
        // The prompt is closed first, then the request is sent and the wait screen holds until
        // MSG_S2C_EnterCeremonyRes arrives.
        m_GoCeremonyTips.SetActive(false);

        GameMsg_C2S_RequestEnterCeremony req = new GameMsg_C2S_RequestEnterCeremony();
        NetworkMgr.SendMsg(req);

        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_EnterCeremonyRes);
    }

    //执行切线
    private void DoSwitchLine()
    {
        m_GoCeremonyTips.SetActive(false);

        // Switches to the ceremony's line; the wait ends on either a switch-line reply or a
        // role-created message.
        NetworkMgr.SendMsg(new LoveDance.Client.Network.SwitchLine.GameMsg_C2S_SwitchLine() {m_LineId = DanceGroupCeremonyData.m_nMyGroupCeremonyLineID});
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_SwitchLineRes, GameMsgType.MSG_S2C_CreateRoleSuc);
    }

    //不进祭典
    private void OnClickNotGoCeremony()
    {
        // Declining only hides the prompt; OnShowWnd shows it again on the next open if the
        // conditions still hold.
        m_GoCeremonyTips.SetActive(false);
    }

    /// <summary>
    /// 进入挑战赛 返回
    /// </summary>
    private void OnGetEnterChallengeRes( GameMsgBase msg )
    {
        GameMsg_S2C_RequestEnterChallengeRes msgRecv = (GameMsg_S2C_RequestEnterChallengeRes)msg;

        if (msgRecv.m_nError == 0)
        {
            // Success opens the challenge window, passing this window's UIID.
            UIMgr.ShowUISync(UIFlag.UI_DanceGroupChallenge, null, UIID);
        }
        else
        {
            // The open time is converted with GetDateTimeByUnsignedInt32From1970 and formatted as
            // yyyy-MM-dd HH:mm. It becomes the second format element of the tip keyed by the error
            // code.
            string opentime = CommonFunc.GetDateTimeByUnsignedInt32From1970(msgRecv.m_nOpenTime).ToString("yyyy-MM-dd HH:mm");
            string content = SystemTips.GetTipsContent("Challenge_EnterRes_" + msgRecv.m_nError, new string[] { "", opentime });
            TipsBoxMgr.ShowOKTipsBox(content, null);
        }
    }
}
