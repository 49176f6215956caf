/*
 * Boots the game client and then drives its per-frame work. It is a component kept alive across
 * scene loads. Awake runs in a fixed order: optional log-file redirection, networking and message
 * routing, coroutine helpers, download control, resource loading, game settings, WWW downloads and
 * third-party callbacks. Start then begins the configuration download. Update pumps the network
 * every frame and advances many countdowns and count-ups that live in static data classes, which
 * other code reads as shared state. The static helpers handle scene and login transitions, chat
 * hints, guide reporting and photo sharing. The transition helpers run child coroutines by calling
 * MoveNext on them directly.
 */
using LoveDance.Client.Common;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Data.Setting;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Activity;
using LoveDance.Client.Logic.CoolDownData;
using LoveDance.Client.Logic.Experience;
using LoveDance.Client.Logic.Friend;
using LoveDance.Client.Logic.Lantern;
using LoveDance.Client.Logic.LuckDraw;
using LoveDance.Client.Logic.Mall;
using LoveDance.Client.Logic.MagicArray;
using LoveDance.Client.Logic.Ress;
using LoveDance.Client.Logic.Share;
using LoveDance.Client.Logic.TimeEgg;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Amusement;
using LoveDance.Client.Network.Chat;
using LoveDance.Client.Network.Guide;
using LoveDance.Client.Network.Lantern;
using LoveDance.Client.Network.LuckDraw;
using LoveDance.Client.Network.SystemSetting;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using LoveDance.Client.Data.Chat;
using LoveDance.Client.Logic.Chat;

public partial class MainLogic : NetMonoBehaviour
{
    bool hasRecMallData = false;
    bool hasRecBlackData = false;
    bool hasRecMyDanceGroupData = false;
    /// <summary>
    /// 定时更新位置信息计时
    /// </summary>
    float mUpdateLBSPosInterval = 0.0f;
    static CallBKNoData s_TipsCallBack;
    /// <summary>
    /// 监听值
    /// </summary>
    string s_CommonValueListener = CommonValueListener.RegistListener;

    public MainLogic()
    {
      
    }

    /// <summary>
    /// MainLogic 实例
    /// </summary>
    static private MainLogic s_MainLogic = null;

    /// <summary>
    /// 记录新手引导步骤
    /// </summary>
    static public ProcGuide ProcGuideStep { get; set; }

    /// <summary>
    /// 第一次进入世界
    /// </summary>
    static public bool FirstEnterWorld { get; set; }
    /// <summary>
    /// 第一次进入商场
    /// </summary>
    static public bool FirstEnterMall { get; set; }
    /// <summary>
    /// 第一次打开个人信息面板
    /// </summary>
    static public bool FirstOpenPersonalBoard { get; set; }
    /// <summary>
    /// 新创建的角色第一次进游戏标记,第一次进游戏只显示性别界面以及创建装扮界面
    /// </summary>
    static public bool UnCreateRoleFlag { get; set; }

    /// <summary>
    /// Later steps depend on earlier ones. Log redirection comes first so that every later
    /// Debug.Log, including the banner below, reaches the file. NetworkMgr is initialised before
    /// the message handlers are registered. The static instance is set before any coroutine helper
    /// is initialised.
    /// </summary>
    private void Awake()
    {
        // When logging to file is off, RedirectionLog is skipped and output goes only to Unity's
        // normal log.
        if (SystemSetting.IsLogFile())
        {
            RedirectionLog();
        }
        Debug.Log("--- MainGame: " + s_CommonValueListener + " ---");
        //只寄住Logic
        s_MainLogic = this;

		//在load新的level时，在任何情况下都不销毁此游戏物件
		DontDestroyOnLoad(gameObject);

		//网络模块初始化
		NetworkMgr.InitNetwork();
		//网络消息转发
		_RegNetMsg();
		// These handlers are keyed by event name and generic signature. RemoveMessengerListener
		// must use the same name and type arguments for each one, or the removal will not match.
		AddMessengerListener();
        //初始化主逻辑协程
        MainCoroutine.InitMainCoroutine();
        //初始化UI携程
        UICoroutine.InitUICoroutine();
        //初始化更新下载设置
        DownLoadControl.InitDownLoadControl();//注意不能放到协程首次调用之后，否则加载路径错误

        //初始化游戏资源加载模块
        ClientResourcesMgr.InitGameLoader();
        //初始化游戏设置
        GameSetting.gameSetting.InitGameSetting(gameObject, SystemSetting.IsShowFrame(), CommonDef.GAMESETTING_IDLE_VSYNC);
        // PrepareLogin later reads this copied platform value to choose between the internal login
        // UI and the third-party login object.
        GlobalValue.s_Platform = SystemSetting.Platform;
        //设置是否开启www下载
        WWWDownLoaderConfig.IsDownLoadOpen = SystemSetting.IsWWWDownLoadOpen;
        //设置下载资源连接
        ServerSetting.WWWDownLoadUrl = CommonValue.NetResServerDir;
        //初始化www下载资源
        WWWDownLoader.InitWWWDownLoader(ServerSetting.WWWDownLoadUrl);
        //初始化平台通知模块
        PT_ThirdNoticer.InitThirdNoticer();
        //添加第三方回调
        AddThirdListerner();
    }

    /// <summary>
    /// Start runs after Awake, so the download configuration request can use the download control
    /// and the WWW URL set up there.
    /// </summary>
    private void Start()
    {
        Debug.Log("----- Enter Game -----");
        DownLoadControl.StartDownloadConfig();
    }

    /// <summary>
    /// This detaches the messenger handlers added in Awake when the object is torn down. The
    /// third-party callbacks are not touched here.
    /// </summary>
    public override void OnDestroyEx()
    {
        base.OnDestroyEx();

        RemoveMessengerListener();
    }

    /// <summary>
    /// Six handlers are added. Each pairs an event name with a fixed parameter signature, for
    /// example a uint and a byte for vehicle passenger animation sync.
    /// </summary>
    private void AddMessengerListener()
    {
        Messenger<string>.AddListener("Item_BugReport", OnItem_BugReport);
        Messenger<GameMsg_S2C_SyncLuckDrawRes>.AddListener("LUCKDRAW_REFRESH_TIP", OnLuckDrawRefreshTip);
        Messenger<string, string>.AddListener("AUCTION_BID_NOTICE", OnShowAuctionBidNotice);

        Messenger<string>.AddListener("OnNewRedEnvelopeNotice", NewRedEnvelopeNotice);
        Messenger<string, string>.AddListener("NewGuide_ShowGuideDialog", ShowGuideDialog);
        Messenger<uint, byte>.AddListener("SYNC_VEHICLE_PASSENGER_ANIMATION", SyncVehiclePassengerAni);

    }

    /// <summary>
    /// This mirrors AddMessengerListener one for one. A new listener added there needs a matching
    /// removal here.
    /// </summary>
    private void RemoveMessengerListener()
    {
        Messenger<string>.RemoveListener("Item_BugReport", OnItem_BugReport);
        Messenger<GameMsg_S2C_SyncLuckDrawRes>.RemoveListener("LUCKDRAW_REFRESH_TIP", OnLuckDrawRefreshTip);
        Messenger<string, string>.RemoveListener("AUCTION_BID_NOTICE", OnShowAuctionBidNotice);

        Messenger<string>.RemoveListener("OnNewRedEnvelopeNotice", NewRedEnvelopeNotice);
        Messenger<string, string>.RemoveListener("NewGuide_ShowGuideDialog", ShowGuideDialog);
        Messenger<uint, byte>.RemoveListener("SYNC_VEHICLE_PASSENGER_ANIMATION", SyncVehiclePassengerAni);
    }

    /// <summary>
    /// 重定向log信息到文件
    /// </summary>
    private void RedirectionLog()
    {
        //重定向Log信息
        if (!Directory.Exists(CommonValue.LogDir))
        {
            // The directory must exist before the log file is moved or created inside it.
            Directory.CreateDirectory(CommonValue.LogDir);
        }
        string LogPath = CommonValue.LogDir + @"DebugLog.txt";
        // Only one previous log is kept. An existing DebugLog.txt becomes DebugLog_1.txt, and any
        // older backup is deleted first because File.Move throws when the destination already
        // exists.
        if (File.Exists(LogPath))
        {
            string BackUpLogPath = CommonValue.LogDir + @"DebugLog_1.txt";
            if (File.Exists(BackUpLogPath))
            {
                File.Delete(BackUpLogPath);
            }
            File.Move(LogPath, BackUpLogPath);
            File.Delete(LogPath);
        }
        // The file is opened before the callback is registered, so HandleLog has a target from the
        // first message it receives.
        XQDebug.InitLogFile(LogPath);
        Application.RegisterLogCallback(XQDebug.HandleLog);
    }
    #region 第三方回调
    /// <summary>
    /// Three handlers are registered: package download finished, feedback data and logout.
    /// RemoveThirdListerner clears callbacks through a single call rather than one by one.
    /// </summary>
    private void AddThirdListerner()
    {
        PCommonLogic.OnPackageDownloaded(OnPackageDownloaded);                              //资源热更新下载完成
        PCommonLogic.GetFeedbackData(GetFeedbackData);                                      //获取反馈数据
        PCommonLogic.OnMessageLogout(OnMessageLogout);                                      //退出客户端回调
    }
    private void RemoveThirdListerner()
    {
        PCommonLogic.RemoveAllMessageCallback();
    }
    #endregion

    /// <summary>
    /// Incoming network messages are processed before the timers below advance within the same
    /// frame. Every timer uses Time.deltaTime, so they all run in seconds of real frame time.
    /// </summary>
    private void Update()
    {
        //esc退出系统
        if (Input.GetKeyDown(KeyCode.Escape) && ClientResourcesMgr.AlreadyInitRequiredRes)
        {
            // Escape is ignored until the required resources have been initialised.
            MainLogic.OnPressEsc();
        }

        NetworkMgr.ProcessNetwork();
        // This countdown is not clamped. For example, 0.01 left with a 0.016 frame ends at -0.006,
        // and it then stops changing.
        if (AllActivityData.m_OnLineTimeInfo.m_CurTimeRemain > 0)
        {
            AllActivityData.m_OnLineTimeInfo.m_CurTimeRemain -= Time.deltaTime;
        }
        // Counts upward only while below 604800. The final frame can overshoot the limit slightly,
        // and after that the value stays fixed. The check below does the same with a limit of
        // 86400.
        if (MyDanceGroupData.m_MyGroupInfo.m_nLastDismissTime < 604800f)
        {
            MyDanceGroupData.m_MyGroupInfo.m_nLastDismissTime += Time.deltaTime;
        }
        if (MyDanceGroupData.m_MyGroupInfo.m_nLastCancelDismissTime < 86400f)
        {
            MyDanceGroupData.m_MyGroupInfo.m_nLastCancelDismissTime += Time.deltaTime;
        }

        // The wedding countdown only runs while a wedding room id is set. The studio countdown
        // below has the same rule with the studio id.
        if (MyWeddingRoomData.m_WeddingRoomId > 0 && MyWeddingRoomData.m_WeddingTimeRemain > 0)
        {
            MyWeddingRoomData.m_WeddingTimeRemain -= Time.deltaTime;
        }
        if (StudioData.m_StudioTimeRemain > 0 && StudioData.m_StudioId > 0)
        {
            StudioData.m_StudioTimeRemain -= Time.deltaTime;
        }
        //聖誕活動NPC倒计时
        if (FestivalData.m_XmasActivityTime > 0)
        {
            FestivalData.m_XmasActivityTime -= Time.deltaTime;
            if (FestivalData.m_XmasActivityTime < 0)
            {
                // The value is clamped to exactly zero, so later checks for zero or for greater
                // than zero behave predictably.
                FestivalData.m_XmasActivityTime = 0;
            }
        }
        //玩乐园旋转木马事件计时
        if (AmusementData.m_EventDic.ContainsKey((byte)1))
        {
            // Event key 1 must hold a merry-go-round parameter object. The cast throws if a
            // different type is stored under that key. Keys 3 and 4 below follow the same rule
            // with their own types.
            AmusementEventParam_MerryGoRound eventParam = (AmusementEventParam_MerryGoRound)AmusementData.m_EventDic[(byte)1];
            eventParam.m_Duration += Time.deltaTime;
        }
        //玩乐园海盗船事件计时
        if (AmusementData.m_EventDic.ContainsKey((byte)3))
        {
            AmusementEventParam_PushSwing eventParam = (AmusementEventParam_PushSwing)AmusementData.m_EventDic[(byte)3];
            eventParam.m_Duration += Time.deltaTime;
        }
        //玩乐园摩天轮事件计时
        if (AmusementData.m_EventDic.ContainsKey((byte)4))
        {
            AmusementEventParam_UnderseaBoat eventParam = (AmusementEventParam_UnderseaBoat)AmusementData.m_EventDic[(byte)4];
            eventParam.m_Duration += Time.deltaTime;
        }
        //积分兑换数量限制计时
        TimeEggData.Update(Time.deltaTime);
        //星盟计时UI
        if (ConstellationLobbyData.IsOpen && ConstellationLobbyData.LeftOpenTime > 0)
        {
            // When the open time crosses zero, the lobby is closed once and the world scene's
            // constellation building effect is refreshed if the scene has a WorldScene. Because
            // the outer check requires time above zero, this whole block stops running after that
            // frame.
            ConstellationLobbyData.LeftOpenTime -= Time.deltaTime;
            if (ConstellationLobbyData.LeftOpenTime < 0)
            {
                ConstellationLobbyData.LeftOpenTime = 0;
                ConstellationLobbyData.IsOpen = false;
                if (CSceneBehaviour.Current != null)
                {
                    WorldScene scene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
                    if (scene != null)
                    {
                        scene.SetConstellationBuildEffect();
                    }
                }
            }
            ConstellationUI_Control ctrl = ConstellationUI_Control.ConstellationControl;
            if (ctrl != null)
            {
                // The time display is refreshed every frame while the lobby is open, including the
                // frame on which it closes.
                ctrl.ShowTime();
            }
        }
        //定时更新位置信息
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.LBS) && PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)GameSettingType.LBS) && PlayerSetting.m_SomePlayerSetting[(byte)GameSettingType.LBS] != (byte)PlayerLBSRelease.Close)
        {
            // This counts only while the LBS function is on and the player's LBS setting exists
            // and is not Close. When it is off, the accumulated value is kept and resumes later.
            // With a server interval of 30, a report is sent on the first frame after more than 30
            // seconds and then the count restarts from zero.
            mUpdateLBSPosInterval += Time.deltaTime;
            if (mUpdateLBSPosInterval > SystemManager.SysMgr.m_nUpdateLBSPosInterval)
            {
                mUpdateLBSPosInterval = 0.0f;
                string jsonStr = GetMainPlayerPosition();
                OnUpdateLocation(jsonStr);
            }
        }
        //点灯倒计时
        if (LanternData.m_CrystalCountdown > 0)
        {
            LanternData.m_CrystalCountdown -= Time.deltaTime;
            if (LanternData.m_CrystalCountdown < 0)
            {
                LanternData.m_CrystalCountdown = 0;
            }
        }
        //玩乐园的临时协程
        if (AmusementData.m_RoomType == (byte)RoomType.Constellation
            && AmusementData.m_ReadyPrepareRoom
            && AmusementData.m_ConstellationFirstEnter)
        {
            //人数达到两人，执行场景播画
            if (AmusementData.m_PlayerList.Count > 1)
            {
                // Null entries do not block. Only a non-null player whose body is not yet created
                // delays the scene animation to a later frame.
                bool create = true;
                List<PlayerBase> playerList = AmusementData.m_PlayerList;
                for (int index = 0, length = playerList.Count; index < length; index++)
                {
                    PlayerBase player = playerList[index];
                    if (player != null
                        && player.BodyCreated == false)
                    {
                        create = false;
                        break;
                    }
                }
                if (create)
                {
                    //播放场景协程
                    AmusementData.PlaySceneAni();
                    AmusementData.m_ConstellationFirstEnter = false;
                }
            }
            else
            {
                // With fewer than two players, the wait timer runs down. On expiry it is reset to
                // 60 for the next entry, and the first-entry flag is cleared so this block stops
                // running.
                AmusementData.m_ConstellationWaitPlayerTime -= Time.deltaTime;
                //时间过了，要执行播画协程，否则转场过度动画不能关闭
                if (AmusementData.m_ConstellationWaitPlayerTime < 0)
                {
                    AmusementData.m_ConstellationWaitPlayerTime = 60f;
                    AmusementData.m_ConstellationFirstEnter = false;
                    //场景转换动画隐藏
                    SwitchingControl.HideSwitching();
                }
            }
		}
		//cd时间
		CoolDownData.Update(Time.deltaTime);
		// Each cooldown-holding data class is advanced by the same frame delta.
		MallSpecialData.UpdateCDTime(Time.deltaTime);
		FriendRecommendData.UpdateCDTime(Time.deltaTime);
		LuckDrawData.UpdateCDTime(Time.deltaTime);
        //处理奖励提示
        ShowRewardsManage.ShowUI(Time.deltaTime);
        //聊天自动发言时间更新
        if (ChatData.CurrentState == AutoSpeechState.Speeching && ChatData.SendNextSpeech)
        {
            PlayerBase player = CommonLogicData.MainPlayer;
            if (player != null && player.RoleItem != null)
            {
                // While auto-speech is active and a next speech is due, time advances only when
                // the main player and its role item exist. On frames without them, no time is
                // passed along.
                ChatData.SendAutoSpeech(Time.deltaTime, ChatUI_Util.ItemExistChecking(ChatUI_BrushCtrl.BigHornItem));
            }
        }
        else if (ChatData.CurrentState == AutoSpeechState.Pause)
        {
            // While paused, elapsed time goes to the accumulate call instead of the send path.
            ChatData.AccumlateAutoSpeech(Time.deltaTime);
        }
        ExperienceData.OnUpdate(Time.deltaTime);
        DanceGroupCeremonyData.UpdateCDTime(Time.deltaTime);
        MagicArrayData.UpdateCDTime(Time.deltaTime);
        // The WWW downloader is advanced once per frame after all timers.
        WWWDownLoader.UpdateWWWDownLoader();
    }

    /// <summary>
    /// 发送进入灯神界面网络消息
    /// </summary>
    static public void RequestGoToLantern()
    {
        // When the function switch is on, the request goes out with the phone OS and a wait starts
        // for the lantern base-info result. When it is off, only an OK tip is shown.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.MagicLamp))
        {
            GameMsg_C2S_RequestLanternBaseInfo ProtoMsg = new GameMsg_C2S_RequestLanternBaseInfo();
            ProtoMsg.m_nPhoneOS = (byte)CommonValue.PhoneOS;
            NetworkMgr.SendMsg(ProtoMsg);
            MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GetLanternBaseInfoResult);
        }
        else
        {
            string strTips = SystemTips.GetTipsContent("LanternNotOpen");
            TipsBoxMgr.ShowOKTipsBox(strTips, null);
        }
    }



    /// <summary>
    /// 回到世界界面协程
    /// </summary>
    static public IEnumerator BackToWorld(UIFlag flag, BackToWorldData data)
    {
        // Each child coroutine is stepped with MoveNext while this one yields null. Every step
        // therefore costs one frame, and any yield instruction a child returns, such as a wait
        // object, is ignored.
        string backTips = data.m_strTips;
        IEnumerator switchingCoro = SwitchingControl.ShowSwitching();
        while (switchingCoro.MoveNext()) yield return null;
        //destory all ui
        UIMgr.DestoryAllUI();

        // The guide arrow is detached and the room, stage, guide, wedding and studio animations
        // are cleared before the world scene loads.
        DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();

        //clear animations resource
        AnimationLoader.ClearRoomSceneAnimation();
        AnimationLoader.ClearStageSceneAnimation();
        AnimationLoader.ClearGuideSceneAnimation();
        AnimationLoader.ClearWeddingOutSceneAnimation();
        AnimationLoader.ClearStudioSceneAnimation();
        PetData.ReleasePetStageEmotion();
        //load world scene
        switchingCoro = SceneLoader.LoadStageScene("world_modify");
        while (switchingCoro.MoveNext()) yield return null;
        //show building
        if (CSceneBehaviour.Current != null)
        {
            // A fresh WorldScene component is added to the newly loaded scene object. InBuilding
            // then opens the UI selected by flag.
            WorldScene worldScene = CSceneBehaviour.Current.gameObject.AddComponent<WorldScene>();
            //在切换场景之前检测是否跳跃，在切换场景之后重设跳跃，否则跳跃会继续，在其他玩家视角中会有小循环抖动
            worldScene.gameObject.SendMessage("PlayerEnterScene", true);
            switchingCoro = worldScene.InBuilding(flag);
            while (switchingCoro.MoveNext()) yield return null;
            if(data.m_SecondFlagToWorld != null)
            {
                // An optional second UI, with its extra data, is shown only after the building
                // step finishes.
                switchingCoro = UIMgr.ShowUIAsync(data.m_SecondFlagToWorld.NextUIFlag, data.m_SecondFlagToWorld.ExData);
                while (switchingCoro.MoveNext()) yield return null;
            }
        }

        //ui
        if (backTips.Length > 0)
        {
            // A positive role id means the tip is shown as the room-kick dialog with that player's
            // name and VIP data. Otherwise backTips is used as a tip key and shown in an OK box.
            // An empty string shows neither.
            if (0 < data.m_nRoleID)
            {
                RoomKickData dataRoomKick = new RoomKickData();
                dataRoomKick.m_nRoleID = data.m_nRoleID;
                dataRoomKick.m_strRoleName = data.m_strRoleName;
                dataRoomKick.m_bIsVIP = data.m_bIsVIP;
                dataRoomKick.m_nVIPLevel = data.m_nVIPLevel;
                switchingCoro = UIMgr.ShowUIAsync(UIFlag.UI_RoomKick, dataRoomKick);
                while (switchingCoro.MoveNext()) yield return null;
            }
            else
            {
                string tips = SystemTips.GetTipsContent(backTips);
                TipsBoxMgr.ShowOKTipsBox(tips, null);
            }
        }
        //end switching
        SwitchingControl.HideSwitching();
        // The lantern request is sent only after the transition is hidden, so its wait indicator
        // or tip appears over the world scene.
        if (flag == UIFlag.UI_LanternWorld)
        {
            RequestGoToLantern();
        }
    }

    /// <summary>
    /// 反馈问题后，提示需要重新登录
    /// </summary>
    private void ReconnectLogin() 
    {
        // The object is deactivated before Destroy because Destroy only takes effect at the end of
        // the frame. Deactivating hides it at once, before the new login UI is shown.
        GameObject LoginUI = GameObject.Find("LoginUI");
        if (LoginUI != null)
        {
            LoginUI.SetActive(false);
            GameObject.Destroy(LoginUI);
        }
        DynamicPrefabMgr.Instance.LoginUI.ShowLoginUI();
    }

    /// <summary>
    /// 返回到登录界面准备
    /// </summary>
    static public IEnumerator PrepareLogin()
    {
        //start switching
        IEnumerator switchingCoro = SwitchingControl.ShowSwitching();
        while (switchingCoro.MoveNext()) yield return null;
        //login
        if (GlobalValue.s_Platform == Platform_Type.Internal)
        {
            // On the internal platform, all UI is destroyed, the UI and common UI resources are
            // loaded, and the built-in login screen is shown, in that order.
            UIMgr.DestoryAllUI();

            //req ui resource
            switchingCoro = ClientResourcesMgr.LoadUIResource();
            while (switchingCoro.MoveNext()) yield return null;
            switchingCoro = ClientResourcesMgr.LoadCommonUI();
            while (switchingCoro.MoveNext()) yield return null;
            //show own login ui
            switchingCoro = UIMgr.ShowUIAsync(UIFlag.UI_OwnLogin, null);
            while (switchingCoro.MoveNext()) yield return null;
        }
        else
        {
            // the tips texts of the login's answers
            switchingCoro = ClientResourcesMgr.LoadUIResource();
            while (switchingCoro.MoveNext()) yield return null;
            // On other platforms, any existing UI_ThirdLogin object is destroyed and a new object
            // of that name is created carrying ThirdLoginControl.
            GameObject thirdUI = GameObject.Find("UI_ThirdLogin");
            if (thirdUI != null)
            {
                GameObject.Destroy(thirdUI);
            }
            GameObject UI_ThirdLogin = new GameObject();
            UI_ThirdLogin.name = "UI_ThirdLogin";
            UI_ThirdLogin.AddComponent<ThirdLoginControl>();
        }
        //end switching
        SwitchingControl.HideSwitching();
    }

    /// <summary>
    /// 添加聊天提示
    /// </summary>
    static public void AddChatHint(ChatChannel nChannelID, string strContent)
    {
        // Extra type 0 is the value that makes a private-channel hint eligible for the message-box
        // reminder below.
        AddChatHint(nChannelID, strContent, 0);
    }
    /// <summary>
    /// 添加聊天提示
    /// </summary>
    static public void AddChatHint(ChatChannel nChannelID, string strContent, byte nExtraType)
    {
        // The hint is wrapped as a server chat message so it goes through the same
        // ChatData.AddChat path as real chat.
        GameMsg_S2C_Chat ProtoMsg = new GameMsg_S2C_Chat();
        ProtoMsg.m_nChannel = (byte)nChannelID;
        ProtoMsg.m_strText = strContent;
        ProtoMsg.m_nExtraType = nExtraType;
        ChatData.AddChat(ProtoMsg);
        //私聊提醒
        if (ProtoMsg.m_nChannel == (byte)ChatChannel.UserPrivate && ProtoMsg.m_nExtraType == 0)
        {
            uint senderRoleId = ProtoMsg.m_nSenderRoleID;
            string senderName = FriendData.GetFriendDisplayName(senderRoleId, ProtoMsg.m_strSenderName);
            // A reminder is queued only when the channel is private, the extra type is 0, the
            // sender id is non-zero and the display name is non-empty. The reminder opens the chat
            // window on that role.
            if (senderRoleId != 0 && !string.IsNullOrEmpty(senderName))
            {
                ChatWndParam ChatData = new ChatWndParam();
                ChatData.m_RoleId = senderRoleId;
                ChatData.m_Name = senderName;
                ChatData.m_Channel = (ChatChannel)ProtoMsg.m_nChannel;
                MsgBoxData.AddMsg(MsgBoxInfoType.Function, UIFlag.UI_Chat, ChatData, senderName);
            }
        }

        // Open chat views are refreshed only if their singletons exist. Otherwise the new entry
        // waits in ChatData.
        if (ChatUI_Ctrl.Singletion != null)
        {
            ChatUI_Ctrl.Singletion.ShowChatContent();
        }
        //小窗口聊天界面
        if(ChatUI_HSCtrl.m_Singletion != null)
        {
            ChatUI_HSCtrl.m_Singletion.smallChatRecord.RefreshSmallWindowList();
        }
    }
    /// <summary>
    /// 上报新手引导步骤
    /// </summary>
    static public void ReportProcGuideStep()
    {
        GameMsg_C2S_CompleteProcGuide ProtoMsg = new GameMsg_C2S_CompleteProcGuide();
        // The current static step is sent as a byte, so ProcGuideStep must be set before this is
        // called.
        ProtoMsg.m_nProcGuideStep = (byte)ProcGuideStep;
        NetworkMgr.SendMsg(ProtoMsg);
    }

    /// <summary>
    /// 分享瞬间
    /// </summary>
    /// <param name="filePath">图片地址必要参数</param>
    /// <param name="shareContent">文字内容</param>
    /// <param name="platform">平台后缀 plat://</param>
    static public void SharePhoto(string filePath, string shareContent, string platform, string shareuiFlag = "0")
    {
        // An empty path logs a warning and returns before any callback is registered.
        if (string.IsNullOrEmpty(filePath))
        {
            Debug.LogWarning("Share other photo path is null.Please check it.");
            return;
        }
        // The flag becomes the flag, an ampersand, then ShareData.ExData. For example, "0" with
        // ExData "abc" gives "0&abc", and "0" with empty ExData gives "0&". ExData is cleared
        // afterwards, so it applies to one share only.
        shareuiFlag += "&";
        shareuiFlag += ShareData.ExData;
        ShareData.ExData = string.Empty;
        // The success callback is registered before the share request is made.
        PCommonLogic.RegisterMessageCallback(ShareSuc);
        PShareLogic.Share2MicroBlog(filePath, shareContent, platform, shareuiFlag);
    }

    static public void SharePhotoToWeixin(string filePath)
    {
        if (string.IsNullOrEmpty(filePath))
        {
            Debug.LogWarning("Share weixin photo path is null.Please check it.");
            return;
        }
        // Unlike SharePhoto, no success callback is registered here and ShareData.ExData is not
        // used.
        PShareLogic.Share2WeChat(filePath);
    }
}
