/*
 * Runs the activity center window, which has a list of activities and one detail panel for the
 * selected activity. When it is opened with an ActCenWndParam whose caller is not UI_Activity, it
 * first asks the server for all activity info and builds the list only when the success reply
 * arrives. Otherwise it builds the list at once. Choosing a list item hides every panel, then
 * activates and initializes the one for that activity type. Each Request method sends a message
 * and starts a wait on its success and failure reply types. The handlers registered in Start show
 * a tip, then refresh the visible panel and the list.
 */
using UnityEngine;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Activity;
using LoveDance.Client.Logic.Activity;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network.SystemSetting;
using LoveDance.Client.Data.Setting;

public class ActivityCenterUI_Control : UIWnd
{
    [SerializeField]
    private ActivityItemListInit m_ActList;
    /// <summary>
    /// Detail panels, one per activity type, set in the Inspector. Which panel's GameObject is
    /// active decides which detail is on screen.
    /// </summary>
    [SerializeField]
    private ActivityUI_ChargeRewardControl m_ChargeReward;
    [SerializeField]
    private ActivityUI_ItemRewardControl m_ItemReward;
    [SerializeField]
    private ActivityUI_HourlyOnlineControl m_HourlyOnline;
    [SerializeField]
    private ActivityUI_PlainTextControl m_PlainText;
    [SerializeField]
    private ActivityUI_OnLineTimeRewardControl m_OnLineTime;
    [SerializeField]
    private ActivityUI_ProprietaryControl m_proprietary;
    [SerializeField]
    private ActivityUI_SpendRewardControl m_SpendReward;
    [SerializeField]
    private ActivityUI_MallShare m_MallShare;
    [SerializeField]
    private ActivityUI_MedalUseMoney m_MedalUseMoney;
    [SerializeField]
    private ActivityUI_MedalBuyPackage m_MedalBuyPackage;
    [SerializeField]
    private ShareUI_StudioRewordControl m_StudioShare;
    [SerializeField]
    private ActivityUI_RedEnvelopeControl m_RedEnvelope;

    /// <summary>
    /// Filled only by SetContentGroup. Until InitGiftList has run once it is empty, so
    /// HideAllContent (and the hiding step of ShowActDetail) does nothing before then.
    /// </summary>
    List<GameObject> m_ContentGroup = new List<GameObject>();

    /// <summary>
    /// Kept after OnShowWnd because OnGetActiveDataSuc reads m_ActType when the server reply
    /// arrives later.
    /// </summary>
    private ActCenWndParam m_WndParam;
    /// <summary>
    /// True only when the window was opened by a UI other than UI_Activity. The OnLineTime case of
    /// ShowActDetail reads it once and then clears it.
    /// </summary>
    private bool m_NeedJump = false;

    #region WndInterface

    public override void OnShowWnd(WndData wndData)
    {
        // With a null wndData or ExData, the list and panels are not rebuilt, so whatever they
        // showed before stays.
        if (wndData != null)
        {
            if (wndData.ExData != null)
            {
                m_WndParam = (ActCenWndParam)wndData.ExData;
                // Opened from elsewhere: fetch all activities and let OnGetActiveDataSuc build the
                // list. Opened from UI_Activity: build the list for m_ActType now, without a new
                // request.
                if (m_WndParam.m_UiId != UIFlag.UI_Activity)
                {
                    m_NeedJump = true;
                    RequestActivity();
                }
                else
                {
                    m_NeedJump = false;
                    InitGiftList(m_WndParam.m_ActType);
                }
            }
        }

        base.OnShowWnd(wndData);
    }

    #endregion

    #region Request
    /// <summary>
    /// 请求活动数据
    /// </summary>
    public void RequestActivity()
    {
        // The reply types are handled by OnGetActiveDataSuc/Fail, registered in Start.
        // ActivityControl also registers handlers for the same two types.
        GameMsg_C2S_GetAllActivitiesInfo _msg = new GameMsg_C2S_GetAllActivitiesInfo();
        NetworkMgr.SendMsg(_msg);
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GetAllActivitiesInfoSuc, GameMsgType.MSG_S2C_GetAllActivitiesInfoFail);
    }

    public void RequestGetChargeReward(byte index)
    {
        // index goes into m_nLevel. The reply goes to OnGetChargeRewardSuc or
        // OnGetChargeRewardFail.
        GameMsg_C2S_GetCumulativeRechargeReward _msg = new GameMsg_C2S_GetCumulativeRechargeReward();
        _msg.m_nLevel = index;
        NetworkMgr.SendMsg(_msg);
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GetCumulativeRechargeRewardSuc, GameMsgType.MSG_S2C_GetCumulativeRechargeRewardFail);
    }

    public void RequestGetSpendReward(byte index)
    {
        // Same pattern as the recharge request. The replies go to OnGetSpendRewardSuc and
        // OnGetSpendRewardFail.
        GameMsg_C2S_GetCumulativeSpendReward _msg = new GameMsg_C2S_GetCumulativeSpendReward();
        _msg.m_nLevel = index;
        NetworkMgr.SendMsg(_msg);
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GetCumulativeSpendRewardSuc, GameMsgType.MSG_S2C_GetCumulativeSpendRewardFail);
    }

    public void RequestGetSpendForMedalReward(byte index)
    {
        // Start registers no handler in this class for this request's reply types.
        GameMsg_C2S_GetCumulativeSpendForMedalReward _msg = new GameMsg_C2S_GetCumulativeSpendForMedalReward();
        _msg.m_nLevel = index;
        NetworkMgr.SendMsg(_msg);
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GetCumulativeSpendForMedalRewardSuc, GameMsgType.MSG_S2C_GetCumulativeSpendForMedalRewardFail);
    }

    public void RequestBuyItemGotMedalReward(byte index)
    {
        // Unlike the level-based requests, the byte is sent as m_nIndex. Start registers no
        // handler here for its replies.
        GameMsg_C2S_RequestBuyItemGotMedalReward _msg = new GameMsg_C2S_RequestBuyItemGotMedalReward();
        _msg.m_nIndex = index;
        NetworkMgr.SendMsg(_msg);
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_RequestBuyItemGotMedalRewardSuc, GameMsgType.MSG_S2C_RequestBuyItemGotMedalRewardFail);
    }

    public void RequestGetItemReward(byte index)
    {
        // The exchange request reuses m_nLevel for the index. The replies go to OnGetItemRewardSuc
        // and OnGetItemRewardFail.
        GameMsg_C2S_ExchangeItem _msg = new GameMsg_C2S_ExchangeItem();
        _msg.m_nLevel = index;
        NetworkMgr.SendMsg(_msg);
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_ExchangeItemSuc, GameMsgType.MSG_S2C_ExchangeItemFail);
    }

    public void RequestGetOnLineTimeReward()
    {
        // Takes no argument. The replies go to OnGetRewardSuc and OnGetRewardFail.
        GameMsg_C2S_GetOnlineReward _msg = new GameMsg_C2S_GetOnlineReward();
        NetworkMgr.SendMsg(_msg);
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GetOnlineRewardSuc, GameMsgType.MSG_S2C_GetOnlineRewardFail);
    }

    public void RequestGetProprietaryReward()
    {

    }
    #endregion

    #region
    private void InitGiftList(byte type)
    {
        // SetContentGroup must run before HideAllContent so that all twelve panels are in the list
        // and get hidden. The activity list is then rebuilt for the given type.
        SetContentGroup();
        HideAllContent();
        m_ActList.InitActivityItemList(type);
    }

    //活动条目刷新
    private void RefreshActItemList()
    {
        m_ActList.RefreshActivityItemList();
    }

    //充值有礼刷新
    private void RefreshChargeReward()
    {
        // Refreshes only if the panel is on screen, passing false where ShowActDetail passes true
        // when it first opens the panel.
        if (m_ChargeReward.gameObject.activeSelf)
        {
            m_ChargeReward.InitChargeReward(false);
        }
    }

    //消费有礼刷新
    private void RefreshSpendReward()
    {
        if (m_SpendReward.gameObject.activeSelf)
        {
            m_SpendReward.InitSpendReward(false);
        }
    }

    //物品兑换刷新
    private void RefreshItemReward()
    {
        if (m_ItemReward.gameObject.activeSelf)
        {
            m_ItemReward.InitItemReward(false);
        }
    }

    //在线奖励刷新
    private void RefreshOnLineTimeReward()
    {
        if (m_OnLineTime.gameObject.activeSelf)
        {
            // Both flags are false, so a refresh after claiming a reward never triggers the jump
            // that ShowActDetail may request.
            m_OnLineTime.InitOnLineReward(false, false);
        }
    }
    #endregion
    #region init
    void Start()
    {
        // Handlers are registered once, in Start. The success handler relies on m_WndParam having
        // been set by OnShowWnd.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetAllActivitiesInfoSuc, OnGetActiveDataSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetAllActivitiesInfoFail, OnGetActiveDataFail);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCumulativeRechargeRewardSuc, OnGetChargeRewardSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCumulativeRechargeRewardFail, OnGetChargeRewardFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CumulativeRechargeNumChange, OnChangeChargeGroundTotal);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ExchangeItemSuc, OnGetItemRewardSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ExchangeItemFail, OnGetItemRewardFail);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetOnlineRewardSuc, OnGetRewardSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetOnlineRewardFail, OnGetRewardFail);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_USERSELFDEFINEDACTIVITYREWARDRESULT, OnProprietaryActivityRewardResult);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCumulativeSpendRewardSuc, OnGetSpendRewardSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCumulativeSpendRewardFail, OnGetSpendRewardFail);

    }

    void SetContentGroup()
    {
        // Clearing first keeps exactly twelve entries however many times InitGiftList runs.
        m_ContentGroup.Clear();
        m_ContentGroup.Add(m_ChargeReward.gameObject);
        m_ContentGroup.Add(m_ItemReward.gameObject);
        m_ContentGroup.Add(m_HourlyOnline.gameObject);
        m_ContentGroup.Add(m_PlainText.gameObject);
        m_ContentGroup.Add(m_OnLineTime.gameObject);
        m_ContentGroup.Add(m_proprietary.gameObject);
        m_ContentGroup.Add(m_SpendReward.gameObject);
        m_ContentGroup.Add(m_MallShare.gameObject);
        m_ContentGroup.Add(m_StudioShare.gameObject);
        m_ContentGroup.Add(m_MedalUseMoney.gameObject);
        m_ContentGroup.Add(m_MedalBuyPackage.gameObject);
        m_ContentGroup.Add(m_RedEnvelope.gameObject);
    }

    void HideAllContent()
    {
        // Deactivates every panel. It is used before showing any single panel, so at most one
        // stays visible.
        int _count = m_ContentGroup.Count;
        for (int i = 0; i < _count; i++)
        {
            m_ContentGroup[i].SetActive(false);
        }
    }
    #endregion

    #region UI event
    void OnClickActItem(GameObject go)
    {
        if (go != null)
        {
            // The clicked object's ActivityItem supplies the AllActivityInfo that selects the
            // panel.
            var _actItem = go.GetComponent<ActivityItem>();
            if (_actItem != null)
            {
                ShowActDetail(_actItem.m_ActInfo);
            }
        }
    }

    void OnClickReturn()
    {
        UIMgr.HideUI(UIID);
    }

    void OnClickRecharge()
    {
        // Both the recharge function switch and the charge setting must be on. Otherwise only a
        // "not open" tip is shown.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge())
        {
            if (SystemManager.SysMgr.m_FirstRechargeOpen)
            {
                PlayerBase _mainPlayer = CommonLogicData.MainPlayer;
                // With the first-recharge feature on, a player who already has HasFirstReCharge
                // goes straight to recharge. A player without it, or a null main player, gets the
                // first-recharge window instead.
                if (_mainPlayer != null && _mainPlayer.RoleAttr.HasFirstReCharge)
                {
                    MainLogic.RequestRecharge();
                }
                else
                {
                    UIMgr.ShowUISync(UIFlag.UI_FirstRecharge);
                }
            }
            else
            {
                MainLogic.RequestRecharge();
            }
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Recharge_RechargeNotOpen"));
        }
    }

    void OnClickShop()
    {
        // Hides this window first. It then moves from the activity building to the mall, but only
        // if the current scene has a WorldScene component.
        UIMgr.HideUI(UIFlag.UI_ActivityCenter);
        if (CSceneBehaviour.Current != null)
        {
            WorldScene _worldScene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
            if (_worldScene != null)
            {
                SwitchInfo _switchInfo = new SwitchInfo(UIFlag.UI_Activity, UIFlag.UI_Mall);
                _worldScene.SwitchBuilding(_switchInfo);
            }
        }
    }

    void ShowActDetail(AllActivityInfo info)
    {
        // Hides every panel first. An activity type with no case below leaves all panels hidden.
        HideAllContent();
        switch (info.m_ActivityType)
        {
            case ActivityType.Charge:
                m_ChargeReward.gameObject.SetActive(true);
                m_ChargeReward.InitChargeReward(true);
                break;
            case ActivityType.ItemReward:
                m_ItemReward.gameObject.SetActive(true);
                m_ItemReward.InitItemReward(true);
                break;
            case ActivityType.HourlyOnline:
                m_HourlyOnline.gameObject.SetActive(true);
                m_HourlyOnline.InitHourlyOnline(true);
                break;
            case ActivityType.PlainText:
                m_PlainText.gameObject.SetActive(true);
                m_PlainText.InitItemReward();
                break;
            case ActivityType.OnLineTime:
                m_OnLineTime.gameObject.SetActive(true);
                // Passes the jump flag and then clears it, so the jump applies only the first time
                // this panel opens after the window was opened from another UI.
                m_OnLineTime.InitOnLineReward(true, m_NeedJump);
                m_NeedJump = false;
                break;
            case ActivityType.Proprietary:
                m_proprietary.gameObject.SetActive(true);
                m_proprietary.InitActivityInfo();
                break;
            case ActivityType.SpendReward:
                m_SpendReward.gameObject.SetActive(true);
                m_SpendReward.InitSpendReward(true);
                break;
            case ActivityType.MallShare:
                m_MallShare.gameObject.SetActive(true);
                m_MallShare.InitChargeReward(true);
                break;
            case ActivityType.StudioShare:
                m_StudioShare.gameObject.SetActive(true);
                m_StudioShare.InitChargeReward(true);
                break;
            case ActivityType.MedalUseMoney:
                m_MedalUseMoney.gameObject.SetActive(true);
                m_MedalUseMoney.InitMedalUseMoney();
                break;
            case ActivityType.MedalBuyPackage:
                m_MedalBuyPackage.gameObject.SetActive(true);
                m_MedalBuyPackage.InitMedalBuyPackage();
                break;
            case ActivityType.RedEnvelope:
                m_RedEnvelope.gameObject.SetActive(true);
                m_RedEnvelope.InitRedEnvelope();
                break;
        }
    } 
    #endregion

    #region Process
    /// <summary>
    /// 活动主信息获取成功
    /// </summary>
    /// <param name="msg"></param>
    void OnGetActiveDataSuc(GameMsgBase msg)
    {
        // The type comes from the parameters saved in OnShowWnd, not from the message.
        InitGiftList(m_WndParam.m_ActType);
    }

    /// <summary>
    /// 活动主信息获取失败
    /// </summary>
    /// <param name="msg"></param>
    void OnGetActiveDataFail(GameMsgBase msg)
    {
        var _msg = (GameMsg_S2C_GetAllActivitiesInfoFail)msg;
        // The server's error text is shown as it is.
        TipsBoxMgr.ShowOKTipsBox(_msg.m_strError);
    }

    /// <summary>
    /// 获取福利成功
    /// </summary>
    /// <param name="msg"></param>
    void OnGetChargeRewardSuc(GameMsgBase msg)
    {
        // Shows the success tip, refreshes the recharge panel if it is visible, then refreshes the
        // activity list.
        string _sucInfo = SystemTips.GetTipsContent("ChargeReward_GetSuc");
        TipsBoxMgr.ShowOKTipsBox(_sucInfo);
        RefreshChargeReward();
        RefreshActItemList();
    }

    /// <summary>
    /// 获取福利失败
    /// </summary>
    /// <param name="msg"></param>
    void OnGetChargeRewardFail(GameMsgBase msg)
    {
        var _msg = (GameMsg_S2C_GetCumulativeRechargeRewardFail)msg;
        TipsBoxMgr.ShowOKTipsBox(_msg.m_strError);
    }

    /// <summary>
    /// 获取消费有礼成功
    /// </summary>
    /// <param name="msg"></param>
    void OnGetSpendRewardSuc(GameMsgBase msg)
    {
        string _sucInfo = SystemTips.GetTipsContent("SpendReward_GetSuc");
        TipsBoxMgr.ShowOKTipsBox(_sucInfo);
        RefreshSpendReward();
        RefreshActItemList();
    }

    /// <summary>
    /// 获取消费有礼失败
    /// </summary>
    /// <param name="msg"></param>
    void OnGetSpendRewardFail(GameMsgBase msg)
    {
        var _msg = (GameMsg_S2C_GetCumulativeSpendRewardFail)msg;
        TipsBoxMgr.ShowOKTipsBox(_msg.m_strError);
    }

    /// <summary>
    /// 活动刷新
    /// </summary>
    void OnChangeChargeGroundTotal(GameMsgBase msg)
    {
        // A change in the recharge total refreshes only the recharge panel, and only when it is
        // visible. The list is not touched.
        RefreshChargeReward();
    }

    void OnGetItemRewardSuc(GameMsgBase msg)
    {
        string _sucInfo = SystemTips.GetTipsContent("ItemReward_GetSuc");
        TipsBoxMgr.ShowOKTipsBox(_sucInfo);
        RefreshItemReward();
        RefreshActItemList();
    }

    void OnGetItemRewardFail(GameMsgBase msg)
    {
        var _msg = (GameMsg_S2C_ExchangeItemFail)msg;
        TipsBoxMgr.ShowOKTipsBox(_msg.m_strError);
    }

    void OnGetRewardSuc(GameMsgBase msg)
    {
        // Unlike the other success handlers, this one shows no tip. It only refreshes the panel
        // and the list.
        RefreshOnLineTimeReward();
        RefreshActItemList();
    }

    void OnGetRewardFail(GameMsgBase msg)
    {
        var _msg = (GameMsg_S2C_GetOnlineRewardFail)msg;
        // Unlike the other failure handlers, m_strErr is used as a tips key and its looked-up text
        // is shown.
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(_msg.m_strErr));
    }

    private void OnProprietaryActivityRewardResult(GameMsgBase msg)
    {

    } 
    #endregion
}
