/*
 * Runs the activity hall window, which shows an activity picture carousel with spot indicators, an
 * announcement brief list and an announcement tab. Showing the window requests all activity info.
 * The success handler builds the pictures and spots, and both the success and failure handlers
 * then request announcements, so announcements always follow the activity reply. Either
 * announcement reply type rebuilds the brief list. Clicking a picture or the gift button opens the
 * activity center with an ActCenWndParam carrying this window's UIID and an activity type. If that
 * UIID is UI_Activity, the center builds its list without a new request; otherwise it re-requests
 * activity data.
 */
using UnityEngine;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Activity;
using LoveDance.Client.Common;
using LoveDance.Client.Logic.Activity;
using LoveDance.Client.Logic.Announcement;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network.SystemSetting;
using LoveDance.Client.Data.Setting;

public class ActivityControl : UIWnd
{
    [SerializeField]
    private AnnounTab annsTab;
    [SerializeField]
    private ActivityUI_BriefList m_BriefList;
    [SerializeField]
    private ActivityUI_PictureList m_PicList;
    [SerializeField]
    private ActivityUI_PictureSpotList m_SpotList;

    #region WndInterface
    public override void OnShowWnd(WndData wndData)
    {
        base.OnShowWnd(wndData);

        RequestActivity();
    }

    public override void OnHideWnd()
    {
        // Each picture item under the picture list releases its texture before the window hides.
        var _picItemArr = m_PicList.GetComponentsInChildren<ActivityUI_PictureItem>();
        int _count = _picItemArr.Length;
        for (int i = 0; i < _count; i++)
        {
            _picItemArr[i].ReleaseTex();
        }
        base.OnHideWnd();
    }
    #endregion

    #region Init
    void Start()
    {
        // Registers the handlers once. Activity and announcement replies arrive later, through
        // these.
        RegisterNetProcessor();
    }

    private void RegisterNetProcessor()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateAnnouncement, OnGetNewAnnounce);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AnnoucementUpdated, OnGetOldAnnounce);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFirstReChargeGift, OnGetFirstReChargeGift);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetAllActivitiesInfoSuc, OnGetActiveDataSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetAllActivitiesInfoFail, OnGetActiveDataFail);
    }

    /// <summary>
    /// 公告请求
    /// </summary>
    public void RequestAnnounce()
    {
        GameMsg_C2S_GetAnnouncement _msg = new GameMsg_C2S_GetAnnouncement();
        // Sends the announcement version held in AnnouncementData. Both reply types passed to the
        // wait are handled the same way, by SetAnnounce.
        _msg.m_AnnounceVersion = AnnouncementData.AnnounceVersion;
        NetworkMgr.SendMsg(_msg);
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_UpdateAnnouncement, GameMsgType.MSG_S2C_AnnoucementUpdated);
    }

    /// <summary>
    /// 活动请求
    /// </summary>
    public void RequestActivity()
    {
        GameMsg_C2S_GetAllActivitiesInfo _msg = new GameMsg_C2S_GetAllActivitiesInfo();
        NetworkMgr.SendMsg(_msg);
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GetAllActivitiesInfoSuc, GameMsgType.MSG_S2C_GetAllActivitiesInfoFail);
    }
    #endregion

    #region Net Process
    void OnGetNewAnnounce(GameMsgBase pMsgBase)
    {
        SetAnnounce();
    }

    void OnGetOldAnnounce(GameMsgBase pMsgBase)
    {
        SetAnnounce();
    }

    /// <summary>
    /// 获取首次充值奖励
    /// </summary>
    void OnGetFirstReChargeGift(GameMsgBase msg)
    {
        // The first-recharge gift reply is passed on to the announcement tab.
        annsTab.FinishFirstRecharge();
    }

    /// <summary>
    /// 活动主信息获取成功
    /// </summary>
    /// <param name="msg"></param>
    void OnGetActiveDataSuc(GameMsgBase msg)
    {
        // Builds the pictures before requesting announcements, so the announcement request always
        // follows a finished activity request.
        SetActivePic();
        RequestAnnounce();
    }

    /// <summary>
    /// 活动主信息获取失败
    /// </summary>
    /// <param name="msg"></param>
    void OnGetActiveDataFail(GameMsgBase msg)
    {
        var _msg = (GameMsg_S2C_GetAllActivitiesInfoFail)msg;      
        TipsBoxMgr.ShowOKTipsBox(_msg.m_strError);
        // Announcements are still requested after a failed activity request, so the brief list can
        // fill anyway.
        RequestAnnounce();       
    } 
    #endregion

    #region clickevent
    /// <summary>
    /// 点击公告
    /// </summary>
    void OnActivateAnns()
    {
        annsTab.gameObject.SetActive(true);
        // Opens the announcement tab at index 0.
        annsTab.InitAnnounceList(0);
    }

    /// <summary>
    /// 点击活动礼包
    /// </summary>
    void OnActivateGift()
    {
        // Does nothing when the activity list is empty or its first entry is null. Otherwise the
        // center opens on the first activity's type.
        if(AllActivityData.m_AllActList.Count > 0 && AllActivityData.m_AllActList[0] != null)
        {
            ActCenWndParam _wndParam = new ActCenWndParam();
            _wndParam.m_UiId = UIID;
            _wndParam.m_ActType = AllActivityData.m_AllActList[0].m_ActivityType;
            UIMgr.ShowUISync(UIFlag.UI_ActivityCenter, _wndParam);
        }
    }

    void OnClickReturn()
    {
        if (CSceneBehaviour.Current != null)
        {
            WorldScene _worldScene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
            if (_worldScene != null)
            {
                // Leaves the building through the scene's WorldScene, identified by this window's
                // UIID. Without a current scene or WorldScene nothing happens.
                _worldScene.LeaveBuilding(UIID);
            }
        }
    }

    void OnClickMall()
    {
        if (CSceneBehaviour.Current != null)
        {
            WorldScene _worldScene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
            if (_worldScene != null)
            {
                // Same switch from the activity building to the mall as the center's shop button,
                // except that this window is not hidden first.
                SwitchInfo _switchInfo = new SwitchInfo(UIFlag.UI_Activity, UIFlag.UI_Mall);
                _worldScene.SwitchBuilding(_switchInfo);
            }
        }
    }

    void OnClickRecharge()
    {
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge())
        {
            if (SystemManager.SysMgr.m_FirstRechargeOpen)
            {
                PlayerBase _mainPlayer = CommonLogicData.MainPlayer;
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
            TipsBoxMgr.ShowOKTipsBox(LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Recharge_RechargeNotOpen"));
        }
    }

    void SetActivePic()
    {
        m_PicList.InitPictureList();
        m_SpotList.InitPicSpotList();
    }

    void SetAnnounce()
    {
        m_BriefList.InitBriefList();
    }

    /// <summary>
    /// 活动简介
    /// </summary>
    /// <param name="go"></param>
    void OnClickBrief(GameObject go)
    {
        if(go != null)
        {
            var _BriefItem = go.GetComponent<ActivityUI_BriefItem>();
            if(_BriefItem != null)
            {
                annsTab.gameObject.SetActive(true);
                // Opens the announcement tab at the clicked brief's m_nIndex and stops the brief
                // list's movement.
                annsTab.InitAnnounceList(_BriefItem.m_Info.m_nIndex);
                m_BriefList.StopMoveBrief();
            }
        }
    }

    /// <summary>
    /// 点击图片
    /// </summary>
    /// <param name="type"></param>
    void OnClickPicture(byte type)
    {
        ActCenWndParam _wndParam = new ActCenWndParam();
        _wndParam.m_UiId = UIID;
        _wndParam.m_ActType = type;
        UIMgr.ShowUISync(UIFlag.UI_ActivityCenter, _wndParam);
    }

    void OnActPicMove(GameObject go)
    {
        if (go != null)
        {
            var _picItem = go.GetComponent<ActivityUI_PictureItem>();
            if (_picItem != null)
            {
                // After a picture moves, its activity type sets the list's m_index. The spot list
                // is then synced to that index.
                m_PicList.SetIndexByType(_picItem.m_ActInfo.m_ActivityType);
                m_SpotList.CheckSpot(m_PicList.m_index);
            }
        }
    }

    void OnClickPicSpot(GameObject go)
    {
        if (go != null)
        {
            var _spotItem = go.GetComponent<ActivityUI_PictureSpotItem>();
            if (_spotItem != null)
            {
                // A spot click moves the carousel to that spot's index.
                m_PicList.MovePicture(_spotItem.m_PicSpotIndex);
            }
        }
    } 
    #endregion
}
