/*
 * Drives the top-level overlay of the main world scene. OnShowWnd attaches the shared media
 * player, message box and divorce notice docks, sets each button's visibility from function
 * switches and player or activity data, sends the enter-zone message, adds Messenger listeners and
 * starts InitToShow, which handles first entry into the world and then shows the guide arrow;
 * OnHideWnd detaches those docks and removes the same listeners. Start registers network message
 * processors whose handlers re-run the same setters (SetOnlineState, SetRechargeBtn, SetPuzzleBtn,
 * WelfareEffect, ActivityEffect), so server pushes and OnShowWnd share one refresh path. Many
 * setters end with MathIconBoxMsgCount, which recounts the icon box badge from the time egg, the
 * puzzle particle and the feedback flag. The new-guide region picks a scene node or UI dock for
 * the guide arrow from the current guide step, zone and quest state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using LoveDance.Client.Common;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Data.Setting;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Activity;
using LoveDance.Client.Logic.Friend;
using LoveDance.Client.Logic.GameSetting;
using LoveDance.Client.Logic.GuideArrow;
using LoveDance.Client.Logic.VIP;
using LoveDance.Client.Logic.NewGuide;
using LoveDance.Client.Logic.Puzzle;
using LoveDance.Client.Logic.SwitchLine;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Logic.Signin;
using LoveDance.Client.Logic.TimeEgg;
using LoveDance.Client.Logic.Role;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Activity;
using LoveDance.Client.Network.Charge;
using LoveDance.Client.Network.Friend;
using LoveDance.Client.Network.TimeEgg;
using LoveDance.Client.Network.VIP;
using LoveDance.Client.Network.Player;
using LoveDance.Client.Network.SignIn;
using LoveDance.Client.Network.SystemSetting;
using LoveDance.Client.Network.Item;
using HutongGames.PlayMaker;
using UnityEngine;

/// <summary>
/// 主世界顶层界面
/// </summary>
public class WorldUI_Control : UIWnd
{
    #region 界面属性
    /// <summary>
    /// 当前线路Label
    /// </summary>
    [SerializeField]
    private UILabel m_CurrentLine;

    /// <summary>
    /// 线路剩余时间
    /// </summary>
    [SerializeField]
    private UILabel m_RemainTime;

    /// <summary>
    /// 充值按钮Label
    /// </summary>
    [SerializeField]
    private UILabel m_RechangeLabel;

    /// <summary>
    /// 第三方按钮
    /// </summary>
    [SerializeField]
    private UIImageButton m_ThirdBtn;

    /// <summary>
    /// 时间未到按钮
    /// </summary>
    [SerializeField]
    private UIImageButton m_OnLineNotYet;

    /// <summary>
    /// 时间已到按钮
    /// </summary>
    [SerializeField]
    private UIImageButton m_OnLineTimeUp;

    /// <summary>
    /// Icon shown while ExtraExpData.m_ExtraExpOpen is true; SetDoubleExpState sets it on show and
    /// OnUpdateExtraExpIcon sets it when the extra-exp message arrives.
    /// </summary>
    [SerializeField]
    private UISprite m_DoubleExpIcon;

    /// <summary>
    /// 充值平台按钮
    /// </summary>
    [SerializeField]
    private UIImageButton m_RechargeBtn;

    /// <summary>
    /// 图鉴按钮
    /// </summary>
    [SerializeField]
    private GameObject m_HandBookBtn;

    /// <summary>
    /// 拼图按钮
    /// </summary>
    [SerializeField]
    private GameObject m_PuzzleObject;

    /// <summary>
    /// 拼图粒子特效
    /// </summary>
    [SerializeField]
    private ParticleSystem m_PuzzlePar;

    /// <summary>
    /// 媒体播放器的插入点
    /// </summary>
    [SerializeField]
    private Transform m_MediaPlayerDock;

    /// <summary>
    /// 聊天面板所在节点
    /// </summary>
    [SerializeField]
    private Transform m_BoardBubbleDock;
    /// <summary>
    /// 聊天
    /// </summary>
    [SerializeField]
    private ChatUI_HSCtrl chatUI_HSCtrl;

    /// <summary>
    /// 普通面板插入节点
    /// </summary>
    [SerializeField]
    private Transform m_MsgBoxDock;

    /// <summary>
    /// 离婚提示界面插入节点
    /// </summary>
    [SerializeField]
    private Transform m_DivorceNoticeDock;

    /// <summary>
    /// Lucky draw button: HideBtn shows it only when the LuckyDraw switch is on, HideForIOSReview
    /// forces it off, and OnClickLuckDraw opens UI_LuckDraw.
    /// </summary>
    [SerializeField]
    private GameObject m_BtnLuckDraw;

    /// <summary>
    /// 实名制
    /// </summary>
    [SerializeField]
    private GameObject m_AdultBtn;

    /// <summary>
    /// UI camera used to project the TL/BR corner transforms of the sign-in and fresher-reward
    /// docks to screen points, which bound the guide arrow's blocking rectangle. Scene nodes use
    /// the scene camera instead.
    /// </summary>
    [SerializeField]
    private Camera m_MainCamera;
    //----------------特权按钮-------------
    /// <summary>
    /// 游戏特权对象组
    /// </summary>
    [SerializeField]
    private GameObject m_Recompenstate;

    /// <summary>
    /// May be left unassigned; SetTimeEgg calls Init only when it is present.
    /// </summary>
    [SerializeField]
    private TimeEggBtn_Ctrl m_TimeEggCtrl;

    /// <summary>
    /// lbs按钮
    /// </summary>
    [SerializeField]
    private UIImageButton m_BtnEnterLBS;

    /// <summary>
    /// 福利按钮
    /// </summary>
    [SerializeField]
    private GameObject m_WelfareButton;

    /// <summary>
    /// 意见反馈提示图标
    /// </summary>
    [SerializeField]
    private UISprite m_FeedBack;

    /// <summary>
    /// Shows the number of welfare entries with something pending and swings the welfare button;
    /// WelfareEffect drives it.
    /// </summary>
    [SerializeField]
    private SwingAnimation_Control m_WelfareAniCtrl;

    /// <summary>
    /// Shows the number of claimable activity rewards and swings the activity button;
    /// ActivityEffect drives it.
    /// </summary>
    [SerializeField]
    private SwingAnimation_Control m_ActivityAniCtrl;

    //----------------新手引导指引箭头归一-----------

    /// <summary>
    /// 新手引导声音设置指引箭头节点
    /// </summary>
    [SerializeField]
    private Transform m_NewGuideSettingDock;
    /// <summary>
    /// 新手引导签到指引箭头节点,这个节点通过动画移动位置
    /// </summary>
    [SerializeField]
    private Transform m_NewGuideSignInDock;
    /// <summary>
    /// Corner markers of the sign-in area. When the guide is blocking, their screen positions via
    /// m_MainCamera are passed with the arrow as the open rectangle.
    /// </summary>
    [SerializeField]
    private Transform m_NewGuideSignInDockTL;
    [SerializeField]
    private Transform m_NewGuideSignInDockBR;
    /// <summary>
    /// Arrow dock for the fresher reward, with its TL/BR corners below. It is used only once the
    /// guide quest has reached UnAward, at step GuideGetWelfare, while the current day's fresher
    /// reward is still UnReceived.
    /// </summary>
    [SerializeField]
    private Transform m_NewGuideFresherRewardDock;
    [SerializeField]
    private Transform m_NewGuideFresherRewardDockTL;
    [SerializeField]
    private Transform m_NewGuideFresherRewardDockBR;
    /// <summary>
    /// 新手引导道具箱指引箭头节点
    /// </summary>
    [SerializeField]
    private Transform m_NewGuideIconBoxDock;

    /// <summary>
    /// 道具箱的动画控制器
    /// </summary>
    [SerializeField]
    private PlayMakerFSM m_IconBoxPlayerMaker;

    /// <summary>
    /// 主面板动画的动画控制器
    /// </summary>
    [SerializeField]
    private PlayMakerFSM m_MainIconsPlayMaker;

    /// <summary>
    /// 道具箱的数字组
    /// </summary>
    [SerializeField]
    private GameObject m_objIconBoxGroup;

    /// <summary>
    /// 道具箱数字个数
    /// </summary>
    [SerializeField]
    private UILabel m_txtIconBoxCount;

    /// <summary>
    /// 世界按钮，用来返回主界面
    /// </summary>
    [SerializeField]
    private UIButton m_BtnWorld;

    /// <summary>
    /// 快捷键区域
    /// </summary>
    [SerializeField]
    private WorldUI_ShortCut m_ShortCutArea;

    #endregion

    /// <summary>
    /// OnShowWnd clears this flag. InitToShow sets it when first entry hides this window and walks
    /// into a building, and then skips ShowNewGuideArrow at its end, so no arrow is attached to a
    /// hidden window.
    /// </summary>
    private bool m_bNeedHideGuide;

    /// <summary>
    /// Setup order matters. Docks are attached first. HideBtn runs after SetRechargeBtn and
    /// re-applies the recharge condition, and HideForIOSReview runs after SetThirdBtn, SetPuzzleBtn
    /// and HideBtn so its hiding wins over them.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        // Reset before InitToShow starts, because the coroutine may set it during this show.
        m_bNeedHideGuide = false;
        // Each Attach here has a matching Dettach in OnHideWnd, so the shared panels follow this
        // window while it is shown.
        MediaPlayerControl.AttachMedia(m_MediaPlayerDock);
        MsgBoxUI_BoxCtrl.AttachMsgBox(m_MsgBoxDock);
        DynamicPrefabMgr.Instance.DivorceNotice.AttachDivorceNotice(m_DivorceNoticeDock);

        ShowScreenChatWindow();
        // Only one platform type turns the third-party button on. Every other platform, and
        // HideForIOSReview later, leave it hidden.
        SetThirdBtn();
        SetHandBookBtn();
        SetRechargeBtn();
        // Sent on every show, before InitToShow sends the enter-world message.
        EnterZone();
        // Sets the two online-reward buttons. SetOnlineState also refreshes the activity badge
        // while that activity is open, and ActivityEffect runs again a few lines below.
        SetOnlineState();
        SetDoubleExpState();
        SetPuzzleBtn();

        //----------御神特权界面
        SetRecompenstate();
        // Run now for the current state and again through ThirdData.m_AdultCallBk, which is
        // subscribed below.
        SetAdultBtn();
        SetTimeEgg();
        WelfareEffect();
        ActivityEffect();
        // Initialises the shortcut area on every show. It is not deferred to InitToShow.
        m_ShortCutArea.InitShortCut();
        // Applies the World button's enabled state for the zone the scene is in now. Later changes
        // arrive through the "WORLD_ZONE_CHANGE" listener added below.
        CallZoneChange();
        // Re-applies the recharge, lucky draw and LBS visibility from function switches. This
        // overrides what SetRechargeBtn just set for the recharge button and label, using the same
        // condition.
        HideBtn();
        // Runs after the other setters, so when HideForIos is on the lucky draw, third-party,
        // puzzle and LBS buttons end hidden whatever those setters chose.
        HideForIOSReview();
        // Removed again in OnHideWnd, so each show and hide pair keeps at most one subscription
        // from this window.
        ThirdData.m_AdultCallBk += SetAdultBtn;

        //意见反馈图标提示
        Messenger<bool>.AddListener("Feedback", ShowFeedbackMark);
        // Initial state of the feedback mark. Later changes come through the "Feedback" message,
        // which ShowFeedbackMark handles.
        m_FeedBack.gameObject.SetActive(GameSettingData.IsShowFeedback);

        Messenger.AddListener("WORLD_ZONE_CHANGE", CallZoneChange);
        Messenger.AddListener("TIMEEGG_TIMEOVER", CallTimeEgg_TimeOver);

        // Counted only after the feedback mark and puzzle particle have been set above, since both
        // feed the badge count.
        MathIconBoxMsgCount();
        // Both guide messages re-run ShowNewGuideArrow, so the arrow is recomputed from current
        // guide data whenever either is broadcast.
        Messenger.AddListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);
        Messenger.AddListener("NewGuide_FresherRewardClose", ShowNewGuideArrow);
        // Started on the shared UICoroutine runner, not on this component. InitToShow may hide
        // this window and marks it ready only when it finishes.
        UICoroutine.uiCoroutine.StartCoroutine(InitToShow());
        // The welfare button is hidden whenever the HideForIos switch is on, independent of
        // WelfareEffect's badge.
        m_WelfareButton.gameObject.SetActive(!SystemManager.SysMgr.GetFunctionState(FunctionSwitch.HideForIos));
    }

    /// <summary>
    /// Mirror of OnShowWnd: detaches the docks, unsubscribes the callback and listeners added
    /// there, and removes the guide arrow before calling the base hide.
    /// </summary>
    public override void OnHideWnd()
    {
        MediaPlayerControl.DettachMedia();
        MsgBoxUI_BoxCtrl.DettachMsgBox();
        DynamicPrefabMgr.Instance.DivorceNotice.DettachDivorceNotice();
        // The exit-world message is sent for every platform except Platform_Type.WL91.
        if (GlobalValue.s_Platform != Platform_Type.WL91)
        {
            PCommonLogic.SendExitWorldMessage();
        }
        ThirdData.m_AdultCallBk -= SetAdultBtn;
        // Runs while the guide data still describes the current step, so HideNewGuideArrow
        // detaches only the arrows ShowNewGuideArrow can attach during the in-progress guide.
        HideNewGuideArrow();
        Messenger<bool>.RemoveListener("Feedback", ShowFeedbackMark);
        Messenger.RemoveListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);
        Messenger.RemoveListener("WORLD_ZONE_CHANGE", CallZoneChange);
        Messenger.RemoveListener("TIMEEGG_TIMEOVER", CallTimeEgg_TimeOver);
        Messenger.RemoveListener("NewGuide_FresherRewardClose", ShowNewGuideArrow);
        base.OnHideWnd();
    }

    #region unity回调函数

    /// <summary>
    /// Network processors are registered once per component instance in Start. OnShowWnd and
    /// OnHideWnd, by contrast, add and remove the Messenger listeners on every show.
    /// </summary>
    private void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetOnlineRewardSuc, OnGetOnlineRewardSuc);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendOnlineTimeRewardInfo, OnUpdateOnlineTimeRewardInfo);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendExtraExpInfo, OnUpdateExtraExpIcon);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFirstReChargeGift, OnGetFirstReChargeGift);

        // A puzzle info success re-evaluates the puzzle particle and the icon box count.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetPuzzleInfoSuc, ShowPuzzleBtn);

        // The sync and buy-success messages both just re-run SetRecompenstate; a failure also
        // shows an error tip first.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncRoleRecompenstate, ShowRecompenState);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_buyRecompenstateSuc, ShowRecompenState);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRecompenstateFail, OnGetRecompenstateFail);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncRoleTimeEggInfo, OnSyncRoleTimeEggInfo);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncFirstRechargeGiftState, OnFirstPaymentStateChange);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NearbyPlayers, OnGetNearbyPlayers);

        // Every welfare-related notification goes to one handler that recounts all welfare entries
        // through WelfareEffect.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_WelfareInfoNotify, OnRefreshWelfare);	//福利信息通知
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetMothersDayRewardSuc, OnRefreshWelfare);//领取母亲节奖励
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncSportRewardsState, OnRefreshWelfare);	// 同步运动助力礼包状态
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshGourmetState, OnRefreshWelfare);// 同步美食福利信息
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshDaniuGiftState, OnRefreshWelfare);// 同步大牛礼包状态
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshSlimmingState, OnRefreshWelfare);

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncActivityInfo, OnRefreshActEffect);
        // MSG_S2C_GetOnlineRewardSuc is also registered at the top of Start with
        // OnGetOnlineRewardSuc, so one success refreshes both the online buttons and the activity
        // badge.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetOnlineRewardSuc, OnRefreshActEffect);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetDraw2, OnRefreshActEffect);//领取大乐透奖励
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetColorRewardSuc, OnRefreshActEffect);//领取彩球奖励
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetDraw4, OnRefreshActEffect);//领取刮刮卡奖励
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetDraw6, OnRefreshActEffect);//领取翻翻卡奖励
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetChargeActInfosSuc, OnRefreshActEffect);//累计充值活动
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetConsumeTotalActInfosSuc, OnRefreshActEffect);//累计消费活动
        //接受他人信息
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_OtherPlayerInfo, OnGetOtherPlayerInfo);
    }

    /// <summary>
    /// Polls the online-reward countdown every fifteenth frame, not every frame; at 60 frames per
    /// second that is four refreshes a second.
    /// </summary>
    void Update()
    {
        if (Time.frameCount % 15 == 0)
        {
            // Passes the remaining seconds held in AllActivityData; SetRemaindTime itself checks
            // whether the activity is running.
            SetRemaindTime(AllActivityData.m_OnLineTimeInfo.m_CurTimeRemain);
        }
    }
    #endregion

    /// <summary>
    /// On the first entry after login, hides this window and walks the scene into the sign-in or
    /// activity building; otherwise sends feedback info. The enter-world message, the guide arrow
    /// and the ready flag come after that transition.
    /// </summary>
    IEnumerator InitToShow()
    {
        if (CommonLogicData.MainPlayer != null)
        {
            // Records the player's current line in SwitchLineData and shows its name on the line
            // label.
            SwitchLineData.SetCurrentLine(CommonLogicData.MainPlayer.RoleAttr.CurLineID,
                    CommonLogicData.MainPlayer.RoleAttr.CurLineName, CommonLogicData.MainPlayer.RoleAttr.EnableAudition);
            m_CurrentLine.text = CommonLogicData.MainPlayer.RoleAttr.CurLineName;

            // MainLogic.FirstEnterWorld is cleared below once this branch has run, so only the
            // first call after it is set takes the building path.
            if (MainLogic.FirstEnterWorld)	//首次登陆都会进入这里
            {
                if (CSceneBehaviour.Current != null)
                {
                    WorldScene scene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
                    if (scene != null)
                    {
                        // Set before hiding so the end of this coroutine skips ShowNewGuideArrow
                        // for the hidden window.
                        m_bNeedHideGuide = true;
                        UIMgr.HideUI(UIID);
                        UIFlag gotoFlag = UIFlag.UI_Activity;
                        // Defaults to the activity building. The sign-in building is chosen only
                        // when sign-in is still needed and the new guide is not blocking input.
                        if (SigninData.NeedToSign() && !NewGuideData.m_GuideBlocking)
                        {
                            gotoFlag = UIFlag.UI_Signin;
                        }
                        // The nested enumerator is advanced by hand with MoveNext and one frame is
                        // yielded per step. Values it yields are not passed on, so each inner step
                        // simply waits one frame.
                        IEnumerator itor = scene.InBuilding(gotoFlag);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                    }
                }
            }
            else//非首次登陆
            {
                GlobalFunc.SendFeedBackInfo();
            }
            // Cleared only inside the MainPlayer branch; with no main player the flag stays as it
            // was.
            MainLogic.FirstEnterWorld = false;
        }
        // Sent whether or not a main player exists, and only after any first-entry building
        // transition has finished.
        PCommonLogic.SendEnterWorldMessage();
        if (!m_bNeedHideGuide)
        {
            ShowNewGuideArrow();
        }
        // Marks the window ready only after all of the above, including the walk into a building
        // on first entry.
        m_bReadyShow = true;
    }

    #region 界面方法

    /// <summary>
    /// 设置第三方按钮
    /// </summary>
    private void SetThirdBtn()
    {
        // Only the VIVO case sets isOpen; every other listed platform and the default leave the
        // button hidden.
        bool isOpen = false;
        string buttonName = string.Empty;
        UIAtlas tempAtlas = CommonUI.AtlasTexture1;
        switch (GlobalValue.s_Platform)
        {
            case Platform_Type.NONE:
                break;
            case Platform_Type.BAIDU:
                break;
            case Platform_Type.UC:
                break;
            case Platform_Type.MIUI:
            case Platform_Type.DownJoy:
            case Platform_Type.PPHelp:
            case Platform_Type.IIAPPLE:
            case Platform_Type.ANZHI:
            case Platform_Type.TONGBUTUI:
                break;
            case Platform_Type.VIVO:
                isOpen = true;
                buttonName = "vivologo";
                break;
            case Platform_Type.KUAIYONG:
            case Platform_Type.MUMAYI:
            case Platform_Type.AISI:
                break;
            default:
                break;
        }
        if (isOpen)
        {
            m_ThirdBtn.gameObject.SetActive(true);
            // The atlas and sprite name are set before SpriteScale, which reads them from the
            // target to size it.
            m_ThirdBtn.target.atlas = tempAtlas;
            m_ThirdBtn.target.spriteName = buttonName;
            m_ThirdBtn.target.transform.localScale = GlobalFunc.SpriteScale(m_ThirdBtn.target.atlas, m_ThirdBtn.target.spriteName);
            // All three state sprites use the same name, so the button looks the same when normal,
            // hovered or pressed.
            m_ThirdBtn.normalSprite = buttonName;
            m_ThirdBtn.hoverSprite = buttonName;
            m_ThirdBtn.pressedSprite = buttonName;
        }
        else
        {
            m_ThirdBtn.gameObject.SetActive(false);
        }

    }
    /// <summary>
    /// 设置图鉴按钮
    /// </summary>
    private void SetHandBookBtn()
    {
        // The handbook button simply follows the Handbook function switch.
        bool isOpen = SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Handbook);
        m_HandBookBtn.gameObject.SetActive(isOpen);
    }

    /// <summary>
    /// 设置充值按钮
    /// </summary>
    private void SetRechargeBtn()
    {
        //首充状态开启有直接显示的模式，没有开启则隐藏，改为充值
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge())
        {
            m_RechargeBtn.gameObject.SetActive(true);
            string btnBgName = string.Empty;
            // The first-recharge look is used only when the first-recharge feature is open and the
            // player has not recharged yet. Otherwise the plain recharge sprite and tip text are
            // used.
            if (SystemManager.SysMgr.m_FirstRechargeOpen && !CommonLogicData.MainPlayer.RoleAttr.HasFirstReCharge)
            {
                btnBgName = "shouchong_1";
                m_RechangeLabel.text = SystemTips.GetTipsContent("Recharge_shouchong");
            }
            else
            {
                btnBgName = "chongzhi_1";
                m_RechangeLabel.text = SystemTips.GetTipsContent("Recharge_chongzhi");
            }
            m_RechangeLabel.gameObject.SetActive(true);
            m_RechargeBtn.target.spriteName = btnBgName;
            m_RechargeBtn.normalSprite = btnBgName;
            m_RechargeBtn.hoverSprite = btnBgName;
            m_RechargeBtn.pressedSprite = btnBgName;
            // Scaled after the sprite name changes, because SpriteScale sizes the widget from the
            // sprite now set.
            m_RechargeBtn.target.transform.localScale = GlobalFunc.SpriteScale(m_RechargeBtn.target.atlas, m_RechargeBtn.target.spriteName);
        }
        else
        {
            // The label is hidden together with the button; HideBtn applies the same condition to
            // both later in OnShowWnd.
            m_RechargeBtn.gameObject.SetActive(false);
            m_RechangeLabel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 经验加成状态
    /// </summary>
    private void SetDoubleExpState()
    {
        m_DoubleExpIcon.gameObject.SetActive(ExtraExpData.m_ExtraExpOpen);
    }

    /// <summary>
    /// 在线奖励状态
    /// </summary>
    private void SetOnlineState()
    {
        // With the activity open, a current index of 0 hides both buttons. Any other index shows
        // the not-yet button, and SetRemaindTime swaps it for the time-up button on a later poll
        // once the reward can be claimed.
        if (AllActivityData.m_OnLineTimeInfo.m_ActivityOpen)
        {
            if (AllActivityData.m_OnLineTimeInfo.m_CurIndex == 0)
            {
                m_OnLineNotYet.gameObject.SetActive(false);
                m_OnLineTimeUp.gameObject.SetActive(false);
            }
            else
            {
                m_OnLineNotYet.gameObject.SetActive(true);
                m_OnLineTimeUp.gameObject.SetActive(false);
            }
            ActivityEffect();
        }
        else
        {
            // A closed activity hides both buttons, and the Update poll then leaves them alone.
            m_OnLineNotYet.gameObject.SetActive(false);
            m_OnLineTimeUp.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 设置剩余时间
    /// </summary>
    /// <param name="times">剩余时间</param>
    void SetRemaindTime(float times)
    {
        // Only acts while the activity is open and the index is above 0, matching the case where
        // SetOnlineState shows a button.
        if (AllActivityData.m_OnLineTimeInfo.m_ActivityOpen && AllActivityData.m_OnLineTimeInfo.m_CurIndex > 0)
        {
            if (!AllActivityData.m_OnLineTimeInfo.CanGetReward())
            {
                m_OnLineNotYet.gameObject.SetActive(true);
                m_OnLineTimeUp.gameObject.SetActive(false);
                // Hours wrap every 24 hours and fractions are dropped. Example: times = 3725.9
                // gives hour 1, minute 2 and second 5, shown as "01:02:05"; 90000 seconds gives
                // hour 1.
                int hour = (int)(times % (24 * 3600)) / 3600;
                int minute = (int)(times % 3600) / 60;
                int second = (int)(times) % 60;
                m_RemainTime.text = hour.ToString("D2") + ":" + minute.ToString("D2") + ":" + second.ToString("D2");
            }
            else
            {
                // The active-state checks avoid repeating SetActive on every poll. ActivityEffect
                // still runs on each poll while the reward is claimable.
                if (m_OnLineNotYet.gameObject.activeSelf)
                {
                    m_OnLineNotYet.gameObject.SetActive(false);
                }
                if (!m_OnLineTimeUp.gameObject.activeSelf)
                {
                    m_OnLineTimeUp.gameObject.SetActive(true);
                }
                ActivityEffect();
            }
        }
    }

    /// <summary>
    /// 服务器要求的时间格式
    /// </summary>
    /// <param name="times">时间</param>
    /// <returns>服务器要求格式的时间</returns>
    string SetRequiareTime(int times)
    {
        // Builds text only from non-zero parts, each followed by its unit tip. Example: 3661 gives
        // "1"+hour tip+"1"+minute tip+"1"+second tip, 60 gives just "1"+minute tip, and 0 gives an
        // empty string. Whole days are dropped by the modulo.
        string showTimeStr = string.Empty;
        int hour = (times % (24 * 3600)) / 3600;
        int minute = (times % 3600) / 60;
        int second = times % 60;
        if (hour > 0)
        {
            showTimeStr = showTimeStr + hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour");
        }
        if (minute > 0)
        {
            showTimeStr = showTimeStr + minute.ToString() + SystemTips.GetTipsContent("ItemBag_Minute");
        }
        if (second > 0)
        {
            showTimeStr = showTimeStr + second.ToString() + SystemTips.GetTipsContent("ItemBag_Second");
        }
        return showTimeStr;
    }

    /// <summary>
    /// 设置拼图按钮有无拼图状态
    /// </summary>
    private void SetPuzzleBtn()
    {
        if (PuzzleData.m_PuzzleOpen)
        {
            m_PuzzleObject.gameObject.SetActive(true);
            bool isShow = false;
            // Only puzzles not completed yet (m_CompleteTime <= 0) count. The loop stops at the
            // first one the player can work on.
            for (int i = 0; i < PuzzleData.m_PuzzleList.Count; i++)
            {
                uint normalCount = (uint)CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(PuzzleData.m_PuzzleList[i].m_NormalItem.m_nItemID);
                uint specialCount = (uint)CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(PuzzleData.m_PuzzleList[i].m_SpecialItem.m_nItemID);
                if (PuzzleData.m_PuzzleList[i].m_CompleteTime <= 0)
                {
                    // The player can work on a puzzle with enough normal pieces, or with enough
                    // special pieces when the special requirement is above 0. Without that check,
                    // a requirement of 0 would always match.
                    if (normalCount >= PuzzleData.m_PuzzleList[i].m_NormalItem.m_nCount ||
                        (specialCount >= PuzzleData.m_PuzzleList[i].m_SpecialItem.m_nCount && PuzzleData.m_PuzzleList[i].m_SpecialItem.m_nCount > 0))
                    {
                        isShow = true;
                        break;
                    }
                }
            }
            m_PuzzlePar.gameObject.SetActive(isShow);
        }
        else
        {
            m_PuzzleObject.gameObject.SetActive(false);
        }
        // Recounted because the puzzle particle's active flag is one of the icon box's badge
        // sources.
        MathIconBoxMsgCount();
    }

    /// <summary>
    /// 进入场景
    /// </summary>
    private void EnterZone()
    {
        GameMsg_C2S_EnterZone msg = new GameMsg_C2S_EnterZone();
        // The location field is sent as 0.
        msg.m_nLocation = (byte)0;
        NetworkMgr.SendMsg(msg);
    }

    private void ShowScreenChatWindow()
    {
        // The chat controller is optional; when it is not assigned, the small and horn chat lists
        // are not refreshed.
        if (chatUI_HSCtrl != null)
        {
            chatUI_HSCtrl.smallChatRecord.RefreshSmallWindowList();
            chatUI_HSCtrl.hornChatRecord.RefreshHornWindowList();
        }
    }


    /// <summary>
    /// 点击切换线路按钮
    /// </summary>
    void OnClickSwitchLineBtn()
    {
        // Opens the line switch window with no parameter.
        UIMgr.ShowUISync(UIFlag.UI_SwitchLine, null);
    }

    /// <summary>
    /// 点击在线奖励按钮
    /// </summary>
    void OnClickOnLineRewardBtn()
    {
        // The click does nothing while the online-reward activity is closed.
        if (AllActivityData.m_OnLineTimeInfo.m_ActivityOpen)
        {
            ActCenWndParam param = new ActCenWndParam();
            // This window's UIID and the online-reward type are passed so the activity center
            // opens on that tab.
            param.m_UiId = UIID;
            param.m_ActType = (byte)ActivityCenterType.OnlineReward;
            UIMgr.ShowUISync(UIFlag.UI_ActivityCenter, param);
        }
    }

    /// <summary>
    /// 主世界点击大厅按钮
    /// </summary>
    void ClickLobbyBtn()
    {
        // Like the mall and dance-group clicks below, this needs a current scene with a WorldScene
        // component. Without one the click is ignored.
        if (CSceneBehaviour.Current != null)
        {
            WorldScene scene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
            if (scene != null)
            {
                scene.EnterBuilding(UIFlag.UI_Lobby);
            }
        }
    }

    /// <summary>
    /// 点击商城入口按钮
    /// </summary>
    void ClickMallBtn()
    {
        if (CSceneBehaviour.Current != null)
        {
            WorldScene scene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
            if (scene != null)
            {
                scene.EnterBuilding(UIFlag.UI_Mall);
            }
        }
    }

    /// <summary>
    /// 点击舞团大厅按钮
    /// </summary>
    void ClickDanceGroupHall()
    {
        if (CSceneBehaviour.Current != null)
        {
            WorldScene scene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
            if (scene != null)
            {
                scene.EnterBuilding(UIFlag.UI_DanceGroupHall);
            }
        }
    }

    /// <summary>
    /// 点击第三方按钮
    /// </summary>
    void OnClickThirdBtn()
    {
        // Forwards the click to the platform layer, which opens its user center.
        PCommonLogic.SendUserCenterMessage();
    }

    /// <summary>
    /// 点击充值按钮
    /// </summary>
    void OnClickRecharge()
    {
        // Checks SystemManager.SysMgr.m_RechargeOpen here, while SetRechargeBtn and HideBtn check
        // FunctionSwitch.Recharge.
        if (SystemManager.SysMgr.m_RechargeOpen && SystemSetting.IsOpenCharge())
        {
            //首充开启，而且未领取首充奖励，先界面提示首充礼包
            if (SystemManager.SysMgr.m_FirstRechargeOpen)
            {
                // A player who already recharged requests the recharge reward state and waits for
                // its success message. A player who has not recharged is shown the first-recharge
                // window instead.
                if (CommonLogicData.MainPlayer.RoleAttr.HasFirstReCharge)
                {
                    //此处使用MSG_C2S_RechargeRewardEnable和首充界面领取首充的是同一条协议
                    GameMsg_C2S_RechargeRewardEnable msg = new GameMsg_C2S_RechargeRewardEnable();
                    NetworkMgr.SendMsg(msg);
                    MsgWaitControl.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_RechargeRewardsEnableSuc });
                }
                else
                {
                    UIMgr.ShowUISync(UIFlag.UI_FirstRecharge, null);
                }
            }
            else
            {
                //此处使用MSG_C2S_RechargeRewardEnable和首充界面领取首充的是同一条协议
                GameMsg_C2S_RechargeRewardEnable msg = new GameMsg_C2S_RechargeRewardEnable();
                NetworkMgr.SendMsg(msg);
                MsgWaitControl.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_RechargeRewardsEnableSuc });
            }
        }
        else
        {
            // When recharge is off or closed for this player, a tip box is shown instead.
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Recharge_RechargeNotOpen"), null);
        }
    }

    /// <summary>
    /// 打开图鉴
    /// </summary>
    void OnClickLibrary()
    {
        UIMgr.ShowUISync(UIFlag.UI_Handbook, null);
    }

    /// <summary>
    /// 打开拼图界面
    /// </summary>
    void OnClickPuzzleBtn()
    {
        UIMgr.ShowUISync(UIFlag.UI_Puzzle, null);
        m_PuzzlePar.gameObject.SetActive(false);
        MathIconBoxMsgCount();
    }

    /// <summary>
    /// Handles a result string from the platform. The error marker shows its tip and stops.
    /// Otherwise the text before the first "&amp;@&amp;" is parsed as the VIP level, for example
    /// "3&amp;@&amp;rest" gives level 3, and text that does not parse is dropped without a report.
    /// </summary>
    private void getUCVIPInfoFromUC(string result)
    {
        if (result.Equals("UCNetError"))//检查网络错误
        {
            //停留在网络错误界面
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(result), null);
            return;
        }
        Regex reg = new Regex("&@&");//分割字符串
        // Regex.Split returns the whole string as one element when the separator is missing, so
        // element 0 exists for any non-null input.
        string[] parseResult = reg.Split(result);
        string vipString = (string)parseResult[0];//vip等级字符串
        int level = 0;
        if (int.TryParse(vipString, out level))
        {//尝试转换，转换成功发送服务器数据
            ReportUCVipLevel(level);
        }
    }

    private void ReportUCVipLevel(int vipLevel)
    {
        // Negative levels are dropped. Level 0 is still stored and sent, but only a level above 0
        // starts waiting for the success or fail reply.
        if (vipLevel >= 0)
        {
            UCVIPData.getInstance().UCVIPLevel = vipLevel;
            GameMsg_C2S_GetUCVIPStatue msg = new GameMsg_C2S_GetUCVIPStatue();

            msg.level = vipLevel;
            NetworkMgr.SendMsg(msg);
            if (vipLevel > 0)
            {
                MsgWaitControl.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_GetUCVIPRewardStatueSuc, GameMsgType.MSG_S2C_GetUCVIPRewardStatueFail });
            }
        }
    }

    #endregion

    #region 消息响应

    /// <summary>
    /// The handlers in this region only re-run the matching setter, so what the window shows always
    /// comes from the data classes, not from the message body.
    /// </summary>
    private void OnGetOnlineRewardSuc(GameMsgBase msg)
    {
        SetOnlineState();
    }

    private void OnUpdateOnlineTimeRewardInfo(GameMsgBase msg)
    {
        SetOnlineState();
    }

    private void OnUpdateExtraExpIcon(GameMsgBase msg)
    {
        m_DoubleExpIcon.gameObject.SetActive(ExtraExpData.m_ExtraExpOpen);
    }

    private void OnGetFirstReChargeGift(GameMsgBase msg)
    {
        SetRechargeBtn();
    }
    private void ShowPuzzleBtn(GameMsgBase msg)
    {
        SetPuzzleBtn();
    }
    #endregion

    /// <summary>
    /// 界面基础设置
    /// </summary>
    private void OnClick_GameSetting()
    {
        UIMgr.ShowUISync(UIFlag.UI_AllGameSetting, null);
    }

    /// <summary>
    /// 点击福利按钮
    /// </summary>
    private void OnClickWelfare()
    {
        UIMgr.ShowUISync(UIFlag.UI_Welfare, null);
    }

    /// <summary>
    /// 点击幸运抽奖按钮(m_BtnLuckDraw)
    /// </summary>
    private void OnClickLuckDraw()
    {
        UIMgr.ShowUISync(UIFlag.UI_LuckDraw, null);
    }

    /// <summary>
    /// 审核期间隐藏对应按钮
    /// </summary>
    private void HideForIOSReview()
    {
        // Under review mode these buttons are forced off after their own setters have run, and the
        // badge is recounted.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.HideForIos))
        {
            m_BtnLuckDraw.gameObject.SetActive(false);
            m_ThirdBtn.gameObject.SetActive(false);
            m_PuzzleObject.gameObject.SetActive(false);
            m_BtnEnterLBS.gameObject.SetActive(false);
            MathIconBoxMsgCount();
        }
    }

    /// <summary>
    /// 改用充值接口,不再使用首冲接口
    /// </summary>
    private void HideBtn()
    {
        // Both the recharge button and label follow the same two conditions as in SetRechargeBtn,
        // so the two methods agree on visibility.
        m_RechargeBtn.gameObject.SetActive(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge());
        m_RechangeLabel.gameObject.SetActive(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge());
        m_BtnLuckDraw.gameObject.SetActive(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.LuckyDraw));
        m_BtnEnterLBS.gameObject.SetActive(SystemManager.SysMgr.GetFunctionState(FunctionSwitch.LBS));
        MathIconBoxMsgCount();
    }

    /// <summary>
    /// 设置实名制吐槽
    /// </summary>
    private void SetAdultBtn()
    {
        // The real-name button shows only while ThirdData.Adult is 0. It is re-run through
        // ThirdData.m_AdultCallBk while this window is shown.
        m_AdultBtn.SetActive(ThirdData.Adult == 0 ? true : false);
    }

    /// <summary>
    /// 点击实名制吐槽按钮
    /// </summary>
    private void OnClickAdultBtn()
    {
        // Forwards the click to the platform layer's anti-addiction flow.
        PCommonLogic.SendAntiAddictionMessage();
    }

    //---------------游戏特权按钮响应-----------------------

    /// <summary>
    /// 设置是否显示购买特权按钮
    /// </summary>
    private void SetRecompenstate()
    {
        // Follows RecompenstateData.m_IsOpen first, then the review switch forces it off, so under
        // HideForIos it is always hidden.
        m_Recompenstate.SetActive(RecompenstateData.m_IsOpen);
        //审核期间隐藏对应按钮
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.HideForIos))
        {
            m_Recompenstate.SetActive(false);
        }
    }

    /// <summary>
    /// 购买特权按钮响应
    /// </summary>
    private void OnClickRecompenstate()
    {
        // Sends an empty request. The reply comes back through the buy-success or fail processors
        // registered in Start.
        GameMsg_C2S_GetRecompenstate msg = new GameMsg_C2S_GetRecompenstate();
        NetworkMgr.SendMsg(msg);
    }

    /// <summary>
    /// 响应服务器让界面显示协议
    /// </summary>
    /// <param name="msg"></param>
    private void ShowRecompenState(GameMsgBase msg)
    {
        SetRecompenstate();
    }

    private void OnGetRecompenstateFail(GameMsgBase msg)
    {
        // The error field of the fail message is used as a tip key for the text shown.
        GameMsg_S2C_GetRecompenstateFail fail = msg as GameMsg_S2C_GetRecompenstateFail;
        TipsBoxMgr.ShowOKTipsBox(
            SystemTips.GetTipsContent(fail.m_strError),
            null);
        SetRecompenstate();
    }
    //----------------------吓蛋-----------------------------
    /// <summary>
    /// 设置炸蛋的显示与否
    /// </summary>
    void SetTimeEgg()
    {
        // Re-initialises the time egg button from current data; nothing happens when the
        // controller is not assigned.
        if (m_TimeEggCtrl != null)
        {
            m_TimeEggCtrl.Init();
        }
    }

    /// <summary>
    /// 吓蛋信息改变
    /// </summary>
    /// <param name="msg"></param>
    private void OnSyncRoleTimeEggInfo(GameMsgBase msg)
    {
        // Egg data changed, so the button is re-initialised and the badge recounted, since
        // HasTimeEgg reads the same list.
        SetTimeEgg();
        MathIconBoxMsgCount();
    }
    /// <summary>
    /// 进入附近的人界面
    /// </summary>
    private void OnClickEnterLBS()
    {
        // When the BeforeLbSData setting key is missing, the click does nothing.
        if (PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)GameSettingType.BeforeLbSData))
        {
            // A non-zero setting opens the friend window on the nearby list; 0 shows the disabled
            // tip.
            if (PlayerSetting.m_SomePlayerSetting[(byte)(GameSettingType.BeforeLbSData)] != 0)
            {
                UIMgr.ShowUISync(UIFlag.UI_Friend, FriendType.NearPlayerList);
            }
            else
            {
                //如果关闭，弹出提示
                string tip = SystemTips.GetTipsContent("LBS_Disabled");
                TipsBoxMgr.ShowOKTipsBox(tip, null);
            }
        }
    }

    /// <summary>
    /// 接收服务器下发附近玩家列表
    /// </summary>
    /// <param name="msg"></param>
    private void OnGetNearbyPlayers(GameMsgBase msg)
    {
        GameMsg_S2C_NearbyPlayers recvMsg = msg as GameMsg_S2C_NearbyPlayers;
        // Only info type 0 passes the nearby list on to the Android map; other types are ignored
        // here.
        if (recvMsg.m_LBSGetInfoType == 0)
        {
            OnEnterMap();
        }
    }

    /// <summary>
    /// 请求附近的人
    /// </summary>
    void OnEnterMap()
    {
        // Builds one record per nearby player in the form name,sex,id,x,y#. Example: name "A",
        // m_nSex 1, id 7, x 1.5, y 2 gives "A,0,7,1.5,2#".
        StringBuilder sbPlayersInfo = new StringBuilder();

        List<NearbyPlayer> nearPlayerList = FriendData.m_nearbyPlayerList;
        for (int i = 0, count = nearPlayerList.Count; i < count; i++)
        {
            NearbyPlayer player = nearPlayerList[i];
            if (player != null)
            {
                sbPlayersInfo.Append(player.m_strRoleName + ",");
                // An m_nSex of 1 is written as "0" and any other value as "1". The main player
                // below is written as "0" when IsBoy.
                sbPlayersInfo.Append(player.m_nSex == 1 ? "0," : "1,");
                sbPlayersInfo.Append(player.m_nRoleID.ToString() + ",");
                sbPlayersInfo.Append(player.m_fX.ToString() + ",");
                sbPlayersInfo.Append(player.m_fY.ToString() + "#");
            }
            else
            {
                // Null entries are logged and left out of the string.
                Debug.LogError("WorldUI_Control OnEnterMap failed.NearbyPlayer can not be null.");
            }

        }
        string mainPlayerInfo = string.Empty;
        string name = "default,";
        string sex = "0,";
        string ID = "1,";
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer != null && mainPlayer.RoleAttr != null)
        {
            PlayerAttr roleAttr = mainPlayer.RoleAttr;
            name = roleAttr.RoleName + ",";
            sex = roleAttr.IsBoy ? "0," : "1,";
            ID = roleAttr.RoleID.ToString() + ",";
            // The main player's record uses the same field order, with the position taken from
            // FriendData.m_OwnPlayerPostion.
            mainPlayerInfo = name + sex + ID + FriendData.m_OwnPlayerPostion.x + "," + FriendData.m_OwnPlayerPostion.y + "#";

            //通过jar包跳转
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("getUserLBS", sbPlayersInfo.ToString(), mainPlayerInfo);
            }
        }
        else
        {
            Debug.LogError("MainPlayer reference miss, can not enter map");
        }
    }

    private void OnFirstPaymentStateChange(GameMsgBase msg)
    {
        SetRechargeBtn();
    }

    private void CallTimeEgg_TimeOver()
    {
        // A time egg ending changes HasTimeEgg, so only the badge count needs refreshing.
        MathIconBoxMsgCount();
    }

    private void CallZoneChange()
    {
        if (CSceneBehaviour.Current != null)
        {
            WorldScene scene = CSceneBehaviour.Current.GetComponent<WorldScene>();
            if (scene != null)
            {
                EWorldSceneZone zone = scene.GetCurZone();
                // The World button is enabled in the square and activity zones and disabled in the
                // main zone. Other zones leave it unchanged. ClickWorldBtn acts only in the two
                // enabled zones.
                switch (zone)
                {
                    case EWorldSceneZone.Zone_Square:
                    case EWorldSceneZone.Zone_Activity:
                        m_BtnWorld.isEnabled = true;
                        break;
                    case EWorldSceneZone.Zone_Main:
                        m_BtnWorld.isEnabled = false;
                        break;
                }
            }
        }
    }

    #region 新手引导
    /*
     * 在主界面的广场和活动场景做新手引导
     */

    /// <summary>
    /// 根据当前的新手引导状态加载对应的箭头
    /// </summary>
    private void ShowNewGuideArrow()
    {
        // Needs a current WorldScene whose StandPlayerPosition has a non-null entry 1. Entry 1
        // holds the arrow anchor nodes, and entry 2 holds the corner pairs for the blocking
        // rectangles.
        if (CSceneBehaviour.Current != null)
        {
            WorldScene scene = CSceneBehaviour.Current.GetComponent<WorldScene>();
            if (scene != null
                && CSceneBehaviour.Current.StandPlayerPosition.Length > 1
                && CSceneBehaviour.Current.StandPlayerPosition[1] != null)
            {
                StandPlayerPosition[] m_StandPlayerPos = CSceneBehaviour.Current.StandPlayerPosition;
                //还在新手引导对话框中
                if (NewGuideData.m_GuideQuestState < (int)LoveDance.Client.Data.Quest.QuestState.UnAward)
                {
                    NewGuideStep step = NewGuideData.m_CurrentGuideStep;

                    if (NeedShowGuide(step))
                    {
                        //需要显示对话框且已经显示了对应的任务的对话框了，这时候暂时不显示任何界面。
                        if (NeedShowDialog(step)
                            && UIMgr.IsUIShowing(UIFlag.UI_World)
                            && !UIMgr.IsUIShowing(UIFlag.UI_Quest)
                            && !NewGuideData.m_HasShowDialog)
                        {
                            PlayerBase mainPlayer = CommonLogicData.MainPlayer;

                            #region 首次登录，则不弹任务开始的对话框
                            // The start dialog is suppressed on the first world entry. For steps
                            // other than the cloth-effect ones it also needs level 14 or below.
                            // Example: level 15 at GuideMall shows no dialog, while level 20 at
                            // GuideOpenClothEffect still shows it.
                            bool showQuestStart = !MainLogic.FirstEnterWorld;
                            //衣物任务单独处理，因为任务到了第6步才正式开启
                            if (!InClothEffectGuide(step))
                            {
                                showQuestStart &= (mainPlayer != null && mainPlayer.RoleAttr.Level <= 14);
                            }
                            if (showQuestStart)
                            {
                                NewGuideData.ShowQuestStartDialog();
                            }
                            #endregion
                            return;
                        }
                        //对话框正在显示中，跳出
                        if (NewGuideData.m_InShowDialog)
                        {
                            return;
                        }


                        EWorldSceneZone zone = scene.GetCurZone();

                        #region 显示对应的界面
                        // For the photo step, the square zone points at node 3 and the activity
                        // zone at node 1. Any other zone attaches nothing.
                        if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuidePhoto)
                        {
                            if (zone == EWorldSceneZone.Zone_Square)
                            {
                                if (m_StandPlayerPos[1].m_PlayerPosition.Length > 3)
                                {
                                    Transform arrowNodeS = m_StandPlayerPos[1].m_PlayerPosition[3];

                                    if (arrowNodeS != null)
                                    {
                                        DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(arrowNodeS, GuideArrowDir.T2B, GameLayer.Scene);
                                    }
                                }
                                else
                                {
                                    Debug.LogError("ShowGuide Square: WorldUI_Control StandPlayerPosition OverFlow");
                                }
                                //显示Photo的指引箭头
                            }
                            //活动那里有两个拍照界面指引
                            else if (zone == EWorldSceneZone.Zone_Activity)
                            {
                                //指向第二个的指引箭头
                                if (m_StandPlayerPos[1].m_PlayerPosition.Length > 1)
                                {
                                    Transform arrowNodeA = m_StandPlayerPos[1].m_PlayerPosition[1];
                                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(arrowNodeA, GuideArrowDir.T2B, GameLayer.Scene);
                                }
                                else
                                {
                                    Debug.LogError("ShowGuide Photo: WorldUI_Control StandPlayerPosition OverFlow");
                                }
                            }
                        }
                        else if (step == NewGuideStep.GuideMall)
                        {
                            // The mall step uses node 2. When blocking, corners 2 and 3 of entry 2
                            // are projected with the scene camera to give the open rectangle.
                            if (m_StandPlayerPos[1].m_PlayerPosition.Length > 2)
                            {
                                Transform arrowNode = m_StandPlayerPos[1].m_PlayerPosition[2];
                                if (NewGuideData.m_GuideBlocking)
                                {
                                    Vector3 topLeft = m_StandPlayerPos[2].m_PlayerPosition[2].position;
                                    Vector3 botRight = m_StandPlayerPos[2].m_PlayerPosition[3].position;
                                    Vector3 screenTopleft = CSceneBehaviour.Current.CameraControl.TargetCamera.WorldToScreenPoint(topLeft);
                                    Vector3 screenBotRight = CSceneBehaviour.Current.CameraControl.TargetCamera.WorldToScreenPoint(botRight);
                                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(arrowNode, GuideArrowDir.T2B, screenTopleft, screenBotRight, GameLayer.Scene);
                                }
                                else
                                {
                                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(arrowNode, GuideArrowDir.T2B, GameLayer.Scene);
                                }
                            }
                            else
                            {
                                Debug.LogError("ShowGuide Mall: WorldUI_Control StandPlayerPosition OverFlow");
                            }
                        }
                        else if (step == NewGuideStep.GuideGetWelfare)
                        {
                            //签到还没有完成,完成后移动位置
                            if (GetSignInState())
                            {
                                if (NewGuideData.m_GuideBlocking)
                                {
                                    Vector3 tempScreenPosS = Vector3.zero;
                                    Vector3 tempScreenPosE = Vector3.zero;
                                    // These docks belong to the UI, so their corners are projected
                                    // with m_MainCamera, not the scene camera.
                                    tempScreenPosS = m_MainCamera.WorldToScreenPoint(m_NewGuideSignInDockTL.position);
                                    tempScreenPosE = m_MainCamera.WorldToScreenPoint(m_NewGuideSignInDockBR.position);
                                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideSignInDock, GuideArrowDir.T2B, tempScreenPosS, tempScreenPosE);
                                }
                                else
                                {
                                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideSignInDock, GuideArrowDir.T2B);
                                }
                            }
                        }
                        else if (step == NewGuideStep.GuideViewGuideTradition)
                        {
                            // A missing icon box FSM stops the method after a log, with no arrow.
                            if (m_IconBoxPlayerMaker == null)
                            {
                                Debug.Log("WorldUI_Control OnClick_IconBox,m_IconBoxPlayerMaker can not be null.");
                                return;
                            }
                            ///任务没有整体完成的时候显示，否则主动藏起道具，不用设置
                            if (NewGuideData.m_GuideQuestState < (int)LoveDance.Client.Data.Quest.QuestState.UnAward)
                            {
                                // Same rule as OnClick_IconBox: with the icon box extended the
                                // arrow points at the settings dock, and with it retracted it
                                // points at the icon box dock.
                                FsmBool isAppear = m_IconBoxPlayerMaker.FsmVariables.FindFsmBool("bool");
                                if (isAppear != null)
                                {
                                    //道具箱伸出来，则显示设置箭头
                                    if (isAppear.Value)
                                    {
                                        DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideSettingDock, GuideArrowDir.L2R);
                                    }
                                    else//道具箱箭头缩回去，则显示道具箱指引
                                    {
                                        DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideIconBoxDock, GuideArrowDir.L2R);
                                    }
                                }
                            }
                        }
                        else if (step == NewGuideStep.GuideOpenClothEffect//开启
                            || step == NewGuideStep.GuideClothEffectLevelUp//升级
                            || step == NewGuideStep.GuideClothEffectReplace)//替换
                        {
                            // The three cloth-effect steps share node 4; with fewer nodes nothing
                            // is attached and nothing is logged.
                            if (m_StandPlayerPos[1].m_PlayerPosition.Length > 4)
                            {
                                Transform arrowNode = m_StandPlayerPos[1].m_PlayerPosition[4];
                                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(arrowNode, GuideArrowDir.T2B, GameLayer.Scene);

                            }
                        }
                        //再归一到所有引导任务，不区分任务，显示大厅指引箭头
                        else if (NeedShowGuideHall(NewGuideData.m_CurrentGuideStep))
                        {
                            if (m_StandPlayerPos[1].m_PlayerPosition.Length > 0)
                            {
                                Transform arrowNode = m_StandPlayerPos[1].m_PlayerPosition[0];
                                if (NewGuideData.m_GuideBlocking)
                                {
                                    //所有界面阻挡
                                    Vector3 topLeft = m_StandPlayerPos[2].m_PlayerPosition[0].position;
                                    Vector3 botRight = m_StandPlayerPos[2].m_PlayerPosition[1].position;
                                    Vector3 screenTopleft = CSceneBehaviour.Current.CameraControl.TargetCamera.WorldToScreenPoint(topLeft);
                                    Vector3 screenBotRight = CSceneBehaviour.Current.CameraControl.TargetCamera.WorldToScreenPoint(botRight);
                                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(arrowNode, GuideArrowDir.T2B, screenTopleft, screenBotRight, GameLayer.Scene);
                                }
                                else
                                {
                                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(arrowNode, GuideArrowDir.T2B, GameLayer.Scene);
                                }
                            }
                            else
                            {
                                Debug.LogError("ShowGuide Hall: WorldUI_Control  StandPlayerPosition OverFlow");
                            }
                        }
                    }
                }
                else if (NewGuideData.m_GuideQuestState == (int)LoveDance.Client.Data.Quest.QuestState.UnAward
                    && NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideGetWelfare
                    && HasUnReceivedFresherReward())
                {
                    if (NewGuideData.m_GuideBlocking)
                    {
                        Vector3 tempScreenPosS = Vector3.zero;
                        Vector3 tempScreenPosE = Vector3.zero;
                        tempScreenPosS = m_MainCamera.WorldToScreenPoint(m_NewGuideFresherRewardDockTL.position);
                        tempScreenPosE = m_MainCamera.WorldToScreenPoint(m_NewGuideFresherRewardDockBR.position);
                        DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideFresherRewardDock, GuideArrowDir.T2B, tempScreenPosS, tempScreenPosE);
                    }
                    else
                    {
                        DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideFresherRewardDock, GuideArrowDir.T2B);
                    }
                }
                #endregion
            }
        }
    }
    /// <summary>
    /// 获取是否有未签到的进度条
    /// </summary>
    /// <returns></returns>
    private bool GetSignInState()
    {
        // Counts sign-in entries in the re-sign state, skipping null entries. It returns true for
        // one or more; an empty list gives false.
        bool state = false;
        int count = 0;
        for (int i = 0; i < SigninData.m_SigninParamList.Count; i++)
        {
            SigninParam sgnParm = SigninData.m_SigninParamList[i];
            if (sgnParm != null)
            {
                if (sgnParm.m_SigninState == (SigninState)eSiginState.enum_ReSigninData)
                {
                    count++;
                }
            }
        }
        if (count > 0)
        {
            state = true;
        }
        return state;
    }

    /// <summary>
    /// Detaches only while the guide is in progress and the step is one ShowNewGuideArrow handles.
    /// The fresher-reward arrow, attached in the UnAward state, does not meet this condition.
    /// </summary>
    private void HideNewGuideArrow()
    {
        //还在新手引导阶段
        if (NewGuideData.m_GuideQuestState < (int)LoveDance.Client.Data.Quest.QuestState.UnAward
            && NeedShowGuide(NewGuideData.m_CurrentGuideStep))
        {
            DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
        }
    }

    /// <summary>
    /// 只判断是否为需要遮罩的步骤
    /// </summary>
    /// <param name="step"></param>
    /// <returns></returns>
    private bool NeedShowGuideHall(NewGuideStep step)
    {
        // The four steps that share the hall arrow and the hall blocking rectangle.
        return step == NewGuideStep.GuideDance
            || step == NewGuideStep.GuideTradition
            || step == NewGuideStep.GuideHorn
            || step == NewGuideStep.GuideAddFriend;
    }

    /// <summary>
    /// 需要显示指引的步骤
    /// </summary>
    /// <param name="step"></param>
    /// <returns></returns>
    private bool NeedShowGuide(NewGuideStep step)
    {
        // Steps that get an arrow in the in-progress guide: the named steps plus the hall steps.
        // It gates both ShowNewGuideArrow and HideNewGuideArrow.
        return step == NewGuideStep.GuidePhoto
            || step == NewGuideStep.GuideMall
            || step == NewGuideStep.GuideViewGuideTradition
            || step == NewGuideStep.GuideViewGuideTradition
            || step == NewGuideStep.GuideGetWelfare
            || step == NewGuideStep.GuideOpenClothEffect
            || step == NewGuideStep.GuideClothEffectReplace
            || step == NewGuideStep.GuideClothEffectLevelUp
            || NeedShowGuideHall(step);
    }

    /// <summary>
    /// The three cloth-effect steps, which ShowNewGuideArrow exempts from the level 14 limit on the
    /// start dialog.
    /// </summary>
    private bool InClothEffectGuide(NewGuideStep step)
    {
        if (step == NewGuideStep.GuideOpenClothEffect
            || step == NewGuideStep.GuideClothEffectReplace
            || step == NewGuideStep.GuideClothEffectLevelUp)
        {
            return true;
        }
        return false;
    }
    #endregion

    /// <summary>
    /// The platform switches the account; its logout answer (MainLogic.OnMessageLogout) logs the role out
    /// and goes back to the login.
    /// </summary>
    private void OnClickSwtichPlayer()
    {
        PCommonLogic.SendSwitchAccountMessage();
    }

    /// <summary>
    /// 点击 活动
    /// </summary>
    void OnActivateGift()
    {
        UICoroutine.uiCoroutine.StartCoroutine(OpenActivity());
    }

    /// <summary>
    /// Walks the scene into the activity building with this window's UIID, one frame per inner
    /// step. Unlike InitToShow it does not hide this window first. Only a missing current scene is
    /// logged.
    /// </summary>
    IEnumerator OpenActivity()
    {
        if (CSceneBehaviour.Current != null)
        {
            WorldScene scene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
            if (scene != null)
            {
                IEnumerator itor = scene.InBuilding(UIFlag.UI_Activity, UIID);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
        else
        {
            Debug.LogError("The current script does not exist!");
        }
    }

    /// <summary>
    /// 福利界面闪烁
    /// </summary>
    void WelfareEffect()
    {
        // Loops over every EWelfareType from Checkin up to but not including Max. An entry counts
        // when it exists, is open and its GetState is true.
        int btnNum = 0;
        for (EWelfareType index = EWelfareType.Checkin; index < EWelfareType.Max; index++)
        {
            IWelfare iWelfare = WalfareFactory.GetWalfareByType(index);
            if(iWelfare != null && iWelfare.IsOpening() && iWelfare.GetState())
                btnNum += 1;
        }

        // Example: two counted entries show "2" and start the swing animation. Zero hides the
        // label and stops the swing.
        if (btnNum > 0)
        {
            m_WelfareAniCtrl.ShowTipLabel(btnNum.ToString());
            m_WelfareAniCtrl.PlaySwingAni();
        }
        else
        {
            m_WelfareAniCtrl.HideTipLabel();
            m_WelfareAniCtrl.StopSwingAni();
        }
    }
    /// <summary>
    /// 响应服务器下发让界面显示福利红点协议
    /// </summary>
    /// <param name="msg"></param>
    private void OnRefreshWelfare(GameMsgBase msg)
    {
        WelfareEffect();
    }

    /// <summary>
    /// 活动界面闪烁
    /// </summary>
    void ActivityEffect()
    {
        // Sums claimable rewards across activities. Charge, spend and item add at most 1 each,
        // online adds 1, and each medal entry adds 1. Example: one reachable charge tier, a ready
        // online reward and two medal-buy entries give 4.
        int btnNum = 0;
        // 累充
        if (AllActivityData.m_ChargeRewardInfo.m_ActivityOpen)
        {
            foreach (ChargeRewardInfo iter in AllActivityData.m_ChargeRewardInfo.m_ListRewardInfo)
            {
                // Stops at the first reachable, unclaimed tier, so several such tiers still add
                // only 1.
                if (AllActivityData.m_ChargeRewardInfo.m_nChargeGrandTotal >= iter.m_nTarget && !iter.m_bAlreadyGet)
                {
                    btnNum += 1;
                    break;
                }
            }
        }

        // 在线有礼
        if (AllActivityData.m_OnLineTimeInfo.m_ActivityOpen && AllActivityData.m_OnLineTimeInfo.m_CurIndex != 0 && AllActivityData.m_OnLineTimeInfo.CanGetReward())
        {
            btnNum += 1;
        }

        //消费累计
        if (AllActivityData.m_SpendRewardInfo.m_ActivityOpen)
        {
            List<SpendRewardInfo> spendList = AllActivityData.m_SpendRewardInfo.m_ListSpendInfo;
            for (int i = spendList.Count, j = 0; j < i; j++)
            {
                SpendRewardInfo spendInfo = spendList[j];
                if (spendInfo != null)
                {
                    if (AllActivityData.m_SpendRewardInfo.m_nSpendGrandTotal >= spendInfo.m_nTarget && !spendInfo.m_bAlreadyGet)
                    {
                        btnNum += 1;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("WorldUI_Control ActivityEffect failed.SpendRewardInfo can not be null.");
                }

            }
        }

        //道具达标活动
        if (AllActivityData.m_ItemRewardInfo != null
            && AllActivityData.m_ItemRewardInfo.m_ActivityOpen)
        {
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (mainPlayer != null)
            {
                CItemBase mainPlayerItem = mainPlayer.RoleItem.GetItemByType(AllActivityData.m_ItemRewardInfo.m_ItemType);
                // Only the first tier's target is compared with the player's count of the activity
                // item type.
                if (mainPlayerItem != null && AllActivityData.m_ItemRewardInfo.m_ListRewardInfo.Count > 0
                    && mainPlayerItem.Count >= AllActivityData.m_ItemRewardInfo.m_ListRewardInfo[0].m_nTarget)
                {
                    btnNum += 1;
                }
            }
            else
            {
                Debug.LogError("WorldUI_Control ActivityEffect, PlayerBase can not be null.");
            }
        }
        //购买道具奖章

        if (AllActivityData.m_MedalBuyItemActivitiInfo != null
            && AllActivityData.m_MedalBuyItemActivitiInfo.m_ActivityOpen)
        {
            List<BuyItemGotMedalRewardData> rewardList = AllActivityData.m_MedalBuyItemActivitiInfo.m_listReward;

            // Every finished, unreceived medal-buy entry adds 1, with no early exit.
            for (int i = 0; i < rewardList.Count; i++)
            {
                if (!rewardList[i].m_bHasReceived && rewardList[i].m_nCurrentCount >= rewardList[i].m_nItemCount)
                {
                    btnNum += 1;
                }
            }
        }

        //消费累计领取奖章
        if (AllActivityData.m_MedalSpendActivitiInfo != null
            && AllActivityData.m_MedalSpendActivitiInfo.m_ActivityOpen)
        {
            List<CumulativeSpendForMedalRewardData> awards = AllActivityData.m_MedalSpendActivitiInfo.m_listReward;

            for (int i = 0; i < awards.Count; i++)
            {
                // Compares the cumulative amount with each entry's required number; every
                // unreceived entry that is reached adds 1.
                if (!awards[i].m_bHasReceived && AllActivityData.m_MedalSpendActivitiInfo.m_nCumulativeAmount >= awards[i].m_nRequiredNum)
                {
                    btnNum += 1;
                }
            }
        }
        if (btnNum > 0)
        {
            m_ActivityAniCtrl.ShowTipLabel(btnNum.ToString());
            m_ActivityAniCtrl.PlaySwingAni();
        }
        else
        {
            m_ActivityAniCtrl.HideTipLabel();
            m_ActivityAniCtrl.StopSwingAni();
        }
    }
    /// <summary>
    /// 响应服务器下发让界面显示活动红点协议
    /// </summary>
    /// <param name="msg"></param>
    private void OnRefreshActEffect(GameMsgBase msg)
    {
        ActivityEffect();
    }

    /// <summary>
    /// 接受通用玩家信息
    /// </summary>
    /// <param name="msg"></param>
    private void OnGetOtherPlayerInfo(GameMsgBase msg)
    {
        // Other players' info is passed to the shared GlobalFunc handler.
        GlobalFunc.GetOtherPlayerInfo(msg);
    }

    /// <summary>
    /// 显示意见反馈标记
    /// </summary>
    /// <param name="isShow"></param>
    private void ShowFeedbackMark(bool isShow)
    {
        // The mark is one of the badge sources, so the count is refreshed with it.
        m_FeedBack.gameObject.SetActive(isShow);
        MathIconBoxMsgCount();
    }

    #region 道具箱
    /// <summary>
    /// 判断是否需要显示新手引导对话框
    /// </summary>
    /// <param name="step"></param>
    /// <returns></returns>
    private bool NeedShowDialog(NewGuideStep step)
    {
        // Steps that open a guide dialog before the arrow. GuideAddFriend is a hall step not
        // listed here, so for it ShowNewGuideArrow goes straight to the arrow.
        if (step == NewGuideStep.GuideDance
        || step == NewGuideStep.GuidePhoto
        || step == NewGuideStep.GuideGetWelfare
        || step == NewGuideStep.GuideHorn
        || step == NewGuideStep.GuideViewGuideTradition
        || step == NewGuideStep.GuideTradition
        || step == NewGuideStep.GuideMall
        //衣物
        || step == NewGuideStep.GuideOpenClothEffect
        || step == NewGuideStep.GuideClothEffectReplace
        || step == NewGuideStep.GuideClothEffectLevelUp)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 检查是否有炸蛋
    /// </summary>
    /// <returns></returns>
    private bool HasTimeEgg()
    {
        // Only the first egg in the list is checked. It counts as ready when its m_EndTime is 0 or
        // less, and an empty list gives false.
        TimeEggInfo timeegginfo = null;

        List<TimeEggInfo> timeegg = TimeEggData.GetTimeEggList();

        if (timeegg.Count > 0)
        {
            timeegginfo = timeegg[0];
        }

        if (timeegginfo != null && timeegginfo.m_EndTime <= 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 道具箱的信息数目
    /// </summary>
    private void MathIconBoxMsgCount()
    {
        // One point each for a ready time egg, an active puzzle particle and a pending feedback.
        // Example: egg ready plus feedback gives "2". A total of 0 hides the whole badge group.
        int doorCount = 0;
        if (HasTimeEgg())
        {
            doorCount++;
        }
        // Reads the particle's own active flag, which SetPuzzleBtn sets and OnClickPuzzleBtn
        // clears.
        if (m_PuzzlePar.gameObject.activeSelf)
        {
            doorCount++;
        }

        if (GameSettingData.IsShowFeedback)
        {
            doorCount++;
        }
        if (doorCount == 0)
        {
            m_objIconBoxGroup.SetActive(false);
            return;
        }
        m_objIconBoxGroup.SetActive(true);
        m_txtIconBoxCount.text = doorCount.ToString();
    }
    /// <summary>
    /// 道具箱移动回去的按钮按下
    /// </summary>
    public void OnClick_MainIconsBar()
    {
        if (m_MainIconsPlayMaker == null)
        {
            Debug.Log("WorldUI_Control OnClick_MainIconsBar,m_MainIconsPlayMaker can not be null.");
            return;
        }
        // Reads the main icon bar's "playdir" FSM bool. When it is false, MoveBack is sent to the
        // icon box FSM; OnClick_IconBox does the reverse toward the main icons FSM.
        FsmBool playDir = m_MainIconsPlayMaker.FsmVariables.FindFsmBool("playdir");
        //伸出按钮且新手引导还没完成则隐藏
        if (playDir != null && !playDir.Value)
        {
            m_IconBoxPlayerMaker.SendEvent("MoveBack");
        }
    }

    /// <summary>
    /// 道具箱按钮按下
    /// </summary>
    public void OnClick_IconBox()
    {
        if (m_IconBoxPlayerMaker == null)
        {
            Debug.Log("WorldUI_Control OnClick_IconBox,m_IconBoxPlayerMaker can not be null.");
            return;
        }
        // With the icon box FSM's "bool" true, MoveBack is sent to the main icons FSM. Past this
        // point the click only matters during the GuideViewGuideTradition step.
        FsmBool isAppear = m_IconBoxPlayerMaker.FsmVariables.FindFsmBool("bool");
        //伸出按钮则隐藏主界面伸缩图标
        if (isAppear != null && isAppear.Value)
        {
            m_MainIconsPlayMaker.SendEvent("MoveBack");
        }
        //只有新手引导任务中的特定环节才需要接下来的判断和处理
        if (NewGuideData.m_CurrentGuideStep != NewGuideStep.GuideViewGuideTradition)
        {
            return;
        }
        ///任务没有整体完成的时候显示，否则主动藏起道具，不用设置
        if (NewGuideData.m_GuideQuestState < (int)LoveDance.Client.Data.Quest.QuestState.UnAward
            && isAppear != null)
        {
            // Same arrow choice as in ShowNewGuideArrow, applied at once on click so the arrow
            // follows the box state.
            if (isAppear.Value)
            {
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideSettingDock, GuideArrowDir.L2R);
            }
            else
            {
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideIconBoxDock, GuideArrowDir.L2R);
            }
        }
    }
    #endregion

    private void ClickWorldBtn()
    {
        if (CSceneBehaviour.Current != null)
        {
            WorldScene scene = CSceneBehaviour.Current.GetComponent<WorldScene>();
            if (scene != null)
            {
                EWorldSceneZone zone = scene.GetCurZone();
                // In the square or activity zone, the scene's PlayMaker FSM gets "change_main". In
                // any other zone the click does nothing, matching CallZoneChange disabling the
                // button in the main zone.
                switch (zone)
                {
                    case EWorldSceneZone.Zone_Square:
                    case EWorldSceneZone.Zone_Activity:
                        PlayMakerFSM fsm = CSceneBehaviour.Current.GetComponent<PlayMakerFSM>();
                        if (fsm != null)
                        {
                            fsm.SendEvent("change_main");
                        }
                        break;
                    default:
                        break;
                }

            }
        }
    }

    private bool HasUnReceivedFresherReward()
    {
        bool receivedAllReward = false;
        // Returns true when the fresher reward for the current day is still UnReceived; any other
        // state gives false.
        FresherRewardState state = AllActivityData.m_FresherRewardDataInfo.GetStateById(AllActivityData.m_FresherRewardDataInfo.m_CurrentDay);
        if (state == FresherRewardState.UnReceived)
        {
            receivedAllReward = true;
        }
        return receivedAllReward;
    }
}
