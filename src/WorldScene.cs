/*
 * Controls the world map scene. Awake takes the camera, stand positions and world FSM from the
 * CSceneBehaviour on the same object, and Start sets the glow and bloom effects and subscribes to
 * dance group info. Building clicks pass their checks, then either call EnterBuilding or send a
 * server request and wait. EnterBuilding, LeaveBuilding and SwitchBuilding start coroutines that
 * hide one UI and drive UIMgr.ShowUIAsync frame by frame. The mOpen flag gates them: entry works
 * only while it is true, and returning works only while it is false. InBuilding also sends the FSM
 * a zone-change event looked up from a UI flag map.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Data;
using UnityEngine;
using LoveDance.Client.Network.SystemSetting;
using LoveDance.Client.Logic.Activity;
using LoveDance.Client.Logic.Guide;
using LoveDance.Client.Data.Setting;
using LoveDance.Client.Network.Lantern;
using LoveDance.Client.Network.Constellation;
using LoveDance.Client.Network.Pet;
using LoveDance.Client.Network.DanceGroup;

// 游戏逻辑场景——比如进入游戏后的世界地图场景的控制类
public class WorldScene : NetMonoBehaviour
{
    /// <summary>
    /// Maps a UI flag to the FSM event that ChangeZone sends. The amusement hall maps to the
    /// guangchang event, and lobby, mall, dance group hall and wedding hall map to the main event.
    /// </summary>
    private class UIFlagFSMEvent
    {
        public Dictionary<LoveDance.Client.Common.UIFlag, string> m_ListUIFsmEvent =
            new Dictionary<LoveDance.Client.Common.UIFlag, string>();

        public UIFlagFSMEvent()
        {
            m_ListUIFsmEvent.Add(LoveDance.Client.Common.UIFlag.UI_AmusementHall, FSMEventToGuangchange);

            m_ListUIFsmEvent.Add(LoveDance.Client.Common.UIFlag.UI_Lobby, FSMEventToMain);

            m_ListUIFsmEvent.Add(LoveDance.Client.Common.UIFlag.UI_Mall, FSMEventToMain);

            m_ListUIFsmEvent.Add(LoveDance.Client.Common.UIFlag.UI_DanceGroupHall, FSMEventToMain);

            m_ListUIFsmEvent.Add(LoveDance.Client.Common.UIFlag.UI_WeddingHall, FSMEventToMain);
        }

        /// <summary>
        /// Unmapped flags return string.Empty, which ChangeZone takes as "send nothing"; e.g.
        /// UI_Mall gives FSMEventToMain, UI_Ranking gives empty.
        /// </summary>
        public string GetFsmEventByGuideStep(LoveDance.Client.Common.UIFlag flag)
        {
            if (m_ListUIFsmEvent.ContainsKey(flag))
            {
                return m_ListUIFsmEvent[flag];
            }
            return string.Empty;
        }
    }

    private const string FSMEventToGuangchange = "change_guangchang_nb";

    private const string FSMEventToHuodong = "change_huodong_nb";

    private const string FSMEventToMain = "change_main_nb";

    private CSceneCamera m_SceneCamera;
    private UnityEngine.Transform[] m_CameraPos;
    private PlayMakerFSM m_FSM;
    private UIFlagFSMEvent m_UIFlagFSMEvent;

    /// <summary>
    /// True while the world map accepts building entry. EnterGracefully and EnterViolently clear it
    /// at their start, GoBack sets it after the world UI is shown, and InBuilding sets it from its
    /// target.
    /// </summary>
    private bool mOpen = true;

    //================================================================================
    private void Awake()
    {
        // Needs a CSceneBehaviour on this object. The camera positions come from the first
        // stand-position entry, and SetConstellationBuildEffect reads element 8, so that array
        // needs at least nine entries.
        CSceneBehaviour lSceneBehaviour = GetComponent<CSceneBehaviour>();
        m_SceneCamera = lSceneBehaviour.CameraControl;
        m_CameraPos = lSceneBehaviour.StandPlayerPosition[0].m_PlayerPosition;
        m_FSM = lSceneBehaviour.WorldSceneFSM;

        // The world map runs with the idle vsync setting.
        GameSetting.gameSetting.VSyncCount = CommonDef.GAMESETTING_IDLE_VSYNC;

        // Built here so ChangeZone has its map from the first InBuilding call.
        m_UIFlagFSMEvent = new UIFlagFSMEvent();
    }

    private void Start()
    {
        // 设置建筑发光效果
        SetConstellationBuildEffect();

        // 设置世界地图泛光(白光)效果
        SetWorldMapSpecialEffect();

        // 强迫组队成功后进舞团大厅，如果本身有舞团则要先进舞团信息界面
        NetObserver.AddNetMsgProcessor((int)GameMsgType.MSG_S2C_DanceGroupInfo, ShowDanceGroupHall);
    }
	
    // 设置世界地图泛光(白光)效果
    public void SetWorldMapSpecialEffect()
    {
        if (m_SceneCamera != null)
        {
            // Looks the bloom component up by type name. If it is missing, nothing changes;
            // otherwise it follows the current player setting on each call.
            Behaviour effect = m_SceneCamera.gameObject.GetComponent("MobileBloom") as Behaviour;
            if (effect != null)
            {
                effect.enabled = PlayerSetting.ShowWorldMapSpecialEffect;
            }
        }
    }
	
    /// <summary>
    /// Fills FSM string variables b1 to b11 with the tips keyed World_Build_Title_b1 to b11, then
    /// sends "setbuilding" so the FSM applies them. The FSM must define every one of these
    /// variables.
    /// </summary>
    private void SetBuildingName()
    {
        // ---------- 设置照片字体 ----------
        GameObject bchpic = GameObject.Find ("World_Build_Title");
        if (bchpic != null)
        {
            GlobalFunc.SetFont(bchpic);
        }
	
        // ---------- 设置建筑Tips文字 ----------
        if (m_FSM != null)
        {
            for (int i = 1;i < 12; ++i)
            {
                m_FSM.FsmVariables.FindFsmString("b"+i).Value = SystemTips.GetTipsContent ("World_Build_Title_b" + i);
            }

            m_FSM.SendEvent ("setbuilding");
        }
        else
            Debug.LogError ("World_Build_Title FSM can not be null");
    }

    /// <summary>
    /// 设置建筑发光效果
    /// </summary>
    public void SetConstellationBuildEffect()
    {
        // Stand position 8 carries the constellation building glow and is shown only while the
        // constellation lobby is open.
        if (m_CameraPos[8] != null)
        {
            m_CameraPos[8].gameObject.SetActive(ConstellationLobbyData.IsOpen);
        }
    }

    /// <summary>
    /// Ignored while mOpen is false, and EnterGracefully clears it at once, so a second click
    /// during a transition starts no second coroutine.
    /// </summary>
    public void EnterBuilding(LoveDance.Client.Common.UIFlag goID)
    {
        if (mOpen)
        {
            // 顺滑的进入功能界面
            StartCoroutine(EnterGracefully(goID));
        }
    }

    /// <summary>
    /// Only closes the gate and shows nothing. Later EnterBuilding(flag) calls do nothing until
    /// GoBack or InBuilding(UI_World) reopens it.
    /// </summary>
    public void EnterBuilding()
    {
        mOpen = false;
    }

    /// <summary>
    /// Acts only while the gate is closed, that is, while a function UI is open.
    /// </summary>
    public void LeaveBuilding(LoveDance.Client.Common.UIFlag fromID)
    {
        if (mOpen == false)
        {
            StartCoroutine(GoBack(fromID));
        }
    }

    /// <summary>
    /// Goes from one function UI straight to another without checking mOpen.
    /// </summary>
    public void SwitchBuilding(SwitchInfo switchInfo)
    {
        StartCoroutine(EnterViolently(switchInfo.From, switchInfo.To));
    }

    //================================================================================
    public IEnumerator InBuilding(LoveDance.Client.Common.UIFlag uiGo)
    {
        // 世界界面忽略
        if (uiGo == LoveDance.Client.Common.UIFlag.None)
        {
            yield break;
        }

        ChangeZone(uiGo);

        if (uiGo == LoveDance.Client.Common.UIFlag.UI_World)
        {
            mOpen = true;
        }
        else
        {
            mOpen = false;
        }

        // 显示主界面
        var itor = UIMgr.ShowUIAsync(uiGo);
        // Drives the show coroutine by hand, one frame per step, so a caller waiting on InBuilding
        // resumes only once the UI is shown; yielded values are dropped.
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    //================================================================================
    public IEnumerator InBuilding(LoveDance.Client.Common.UIFlag uiGo, params LoveDance.Client.Common.UIFlag[] hideFlags)
    {
        // The listed UIs are hidden before the zone change and the show.
        UIMgr.HideUI(hideFlags);
        var itor = InBuilding(uiGo);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }
    /// <summary>
    /// 获得当前区域
    /// </summary>
    public EWorldSceneZone GetCurZone()
    {
        // Falls back to Zone_Main without an FSM; otherwise the FSM int "my_place" is cast to the
        // zone enum.
        EWorldSceneZone ret = EWorldSceneZone.Zone_Main;
        if(m_FSM != null)
        {
            ret = (EWorldSceneZone)m_FSM.FsmVariables.GetFsmInt("my_place").Value;

        }
        return ret;
    }
    //================================================================
    void OnShopClick()
    {
        // 进入商城
        EnterBuilding(LoveDance.Client.Common.UIFlag.UI_Mall);
    }

    void OnHallClick()
    {
        EnterBuilding(LoveDance.Client.Common.UIFlag.UI_Lobby);
    }

    void OnNoticeClick()
    {
        // 进入活动界面
        EnterBuilding(LoveDance.Client.Common.UIFlag.UI_Activity);
    }

    void OnFirmClick()
    {
        // Three cases: with no group, it enters the hall directly; with a group whose info is
        // loaded (LoadOverMyDanceInfo above 0), it enters too; otherwise it requests the info from
        // the world click place and waits.
        if (MyDanceGroupData.HasDanceGroup)
        {
            if (MyDanceGroupData.LoadOverMyDanceInfo > 0)
            {
                EnterBuilding(LoveDance.Client.Common.UIFlag.UI_DanceGroupHall);
            }
            else
            {
                GameMsg_C2S_RequestMyDanceGroup kMsg = new GameMsg_C2S_RequestMyDanceGroup(){m_ClickPlace = (int)ClickPositionType.CLICK_POSITION_WORLD};
                NetworkMgr.SendMsg(kMsg);

                MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_DanceGroupInfo);
            }
        }
        else
        {
            EnterBuilding(LoveDance.Client.Common.UIFlag.UI_DanceGroupHall);
        }
    }

    void OnWeddingClick()
    {
        // The new package type only offers the full download and opens nothing; several handlers
        // below use the same check.
        if (CommonValue.s_PackageType == Package_Type.New)
        {
            ShowDownWholeTips();
            return;
        }

        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.WeddingHall))
        {
            EnterBuilding(LoveDance.Client.Common.UIFlag.UI_WeddingHall);
        }
        else
        {
            string content = SystemTips.GetTipsContent("Wedding_NotOpen");
            TipsBoxMgr.ShowOKTipsBox(content, null);
        }
    }

    void OnXmasTreeClick()
    {
        // A value of 0 means the activity is running. A negative value shows the finished tip, and
        // a positive one shows the not-started tip with its time string, e.g. -1 gives
        // Festival_AlreadyFin.
        if (FestivalData.m_XmasActivityTime == 0)
        {
            EnterBuilding(LoveDance.Client.Common.UIFlag.UI_Festival);
        }
        else
        {
            string strContent = String.Empty;
            if (FestivalData.m_XmasActivityTime < 0)
            {
                strContent = SystemTips.GetTipsContent("Festival_AlreadyFin");
            }
            else
            {
                strContent = SystemTips.GetTipsContent("Festival_NotStart", string.Empty, FestivalData.GetTimeStr((int)FestivalData.m_XmasActivityTime));
            }
            TipsBoxMgr.ShowOKTipsBox(strContent, null);
        }
    }

    private void ShowDownWholeTips()
    {
        TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_DownTips", string.Empty, GlobalValue.PackageSize),
            GlobalFunc.ShowDownloadPackage,
            null);
    }

    void OnStudioClick()
    {
        // Only a studio activity time of 0 allows entry.
        if (SystemManager.SysMgr.m_StudioActivityTime == 0)
        {
            EnterBuilding(LoveDance.Client.Common.UIFlag.UI_Studio_Create);
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_NoActivity"), null);
        }
    }

    void OnAmusementClick()
    {
        if (CommonValue.s_PackageType == Package_Type.New)
        {
            ShowDownWholeTips();
            return;
        }

        EnterBuilding(LoveDance.Client.Common.UIFlag.UI_AmusementHall);
    }

    /// <summary>
    /// Same time rule as the Christmas tree, but the wish UI is shown synchronously, bypassing
    /// EnterBuilding and the mOpen gate.
    /// </summary>
    void OnXuliangClick()
    {
        if (FestivalData.m_XmasActivityTime == 0)
        {
            // 进入幸福许愿
            UIMgr.ShowUISync(LoveDance.Client.Common.UIFlag.UI_ActivityXuliang);
        }
        else
        {
            string strContent = String.Empty;
            if (FestivalData.m_XmasActivityTime < 0)
            {
                strContent = SystemTips.GetTipsContent("Festival_AlreadyFin");
            }
            else
            {
                strContent = SystemTips.GetTipsContent("Festival_NotStart", string.Empty, FestivalData.GetTimeStr((int)FestivalData.m_XmasActivityTime));
            }
            TipsBoxMgr.ShowOKTipsBox(strContent, null);
        }
    }

    void OnLivingRoomClick()
    {
        if (CommonValue.s_PackageType == Package_Type.New)
        {
            ShowDownWholeTips();
            return;
        }

        // Without a main player nothing happens. With a required level of 10, level 9 shows the
        // tip with "10" filled in.
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;

        if (mainPlayer != null)
        {
            int roleLevel = mainPlayer.RoleAttr.Level;

            if (roleLevel >= SystemManager.SysMgr.m_RequiredLevelToLive)
            {
                EnterBuilding(LoveDance.Client.Common.UIFlag.UI_LiveLobby);
            }
            else
            {
                string content = SystemTips.GetTipsContent("EnterLiveLobby_LevelTooLow", string.Empty, SystemManager.SysMgr.m_RequiredLevelToLive.ToString());
                TipsBoxMgr.ShowOKTipsBox(content, null);
            }
        }
    }

    void OnConstellationClick()
    {
        if (CommonValue.s_PackageType == Package_Type.New)
        {
            ShowDownWholeTips();
            return;
        }

        PlayerBase mainPlayer = CommonLogicData.MainPlayer;

        if (mainPlayer != null)
        {
            int roleLevel = mainPlayer.RoleAttr.Level;

            // Only sends the request and waits for either the success or the failure reply; no UI
            // is changed here.
            if (roleLevel >= ConstellationLobbyData.MinRoleLevel)
            {
                GameMsg_C2S_EnterConstellationLobby enterLobbyMsg =
                    new GameMsg_C2S_EnterConstellationLobby();
                NetworkMgr.SendMsg(enterLobbyMsg);

                MsgWaitControl.StartWaiting(new GameMsgType[]
                    {
                        GameMsgType.MSG_S2C_EnterConstellationLobbySuc,
                        GameMsgType.MSG_S2C_EnterConstellationLobbyFail
                    });
            }
            else
            {
                string lContent = SystemTips.GetTipsContent("ConstellationMatch_Level_Too_Low",
                    string.Empty,ConstellationLobbyData.MinRoleLevel.ToString());
                TipsBoxMgr.ShowOKTipsBox(lContent, null);
            }
        }
    }

    void OnLanternClick()
    {
        if (CommonValue.s_PackageType == Package_Type.New)
        {
            ShowDownWholeTips();
            return;
        }

        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.MagicLamp))
        {
            GameMsg_C2S_RequestLanternBaseInfo reqMsg = new GameMsg_C2S_RequestLanternBaseInfo();
            // The phone OS enum goes through int to fit the byte field.
            reqMsg.m_nPhoneOS = (byte)(int)CommonValue.PhoneOS;
            NetworkMgr.SendMsg(reqMsg);
            MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_GetLanternBaseInfoResult);
        }
        else
        {
            string content = SystemTips.GetTipsContent("LanternNotOpen");
            TipsBoxMgr.ShowOKTipsBox(content, null);
        }
    }

    void OnSecretshopClick()
    {
        if (CommonValue.s_PackageType == Package_Type.New)
        {
            ShowDownWholeTips();
            return;
        }

        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.SpecialMall))
        {
            EnterBuilding(LoveDance.Client.Common.UIFlag.UI_SpecialMall);
        }
        else
        {
            string content = SystemTips.GetTipsContent("SpecialMall_NotOpen");
            TipsBoxMgr.ShowOKTipsBox(content, null);
        }
    }

    void OnRankingClick()
    {
        if (CommonValue.s_PackageType == Package_Type.New)
        {
            ShowDownWholeTips();
            return;
        }

        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Ranking))
        {
            EnterBuilding(LoveDance.Client.Common.UIFlag.UI_Ranking);
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Ranking_NotOpen"), null);
        }
    }

    void OnPetsClick()
    {
        // With the pet switch off, nothing happens and no tip shows. The package check runs only
        // after the switch passes.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.PetSystem))
        {
            if (CommonValue.s_PackageType == Package_Type.New)
            {
                ShowDownWholeTips();
                return;
            }

            GameMsg_C2S_PetEnterIncubationRoom lMsg = new GameMsg_C2S_PetEnterIncubationRoom();
            NetworkMgr.SendMsg(lMsg);
            MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_Pet_EnterIncubationRoomRes);
        }
    }

	void OnClothEffectClick()
    {
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.ClothEffect))
        {
            EnterBuilding(LoveDance.Client.Common.UIFlag.UI_ClothEffect);
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("ClothEffect_NotOpen"), null);
        }
    }

    //================================================================
    void PlayerEnterScene(bool bNewStyle)
    {
        PlayerBase player = CommonLogicData.MainPlayer;

        // Acts only for the new style: it puts the main player in world style at the origin and
        // places the equipped pet at the fixed offset from it.
        if (bNewStyle)
        {
            if (player != null)
            {
                player.CurrentStyle = LoveDance.Client.Common.PlayerStyleType.World;
                player.transform.position = Vector3.zero;
                Pet petBase = PetData.GetPlayerEquipedPet(player.RoleAttr.RoleID);
                if (petBase != null)
                {
                    petBase.CurrentStyle = LoveDance.Client.Common.PlayerStyleType.World;
                    petBase.SetPetPosition(player.transform.position + CommonDef.PET_POSITION_OFFSET);
                }
            }
        }
    }

    /// <summary>
    /// 顺滑的进入功能界面
    /// </summary>
    private IEnumerator EnterGracefully(LoveDance.Client.Common.UIFlag uiGo)
    {
        // Closes the gate before hiding the world UI, and passes UI_World to ShowUIAsync as the UI
        // being left.
        mOpen = false;
        UIMgr.HideUI(LoveDance.Client.Common.UIFlag.UI_World);
        IEnumerator itor = null;
        itor = UIMgr.ShowUIAsync(uiGo, LoveDance.Client.Common.UIFlag.UI_World);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    /// <summary>
    /// 直接进入功能界面（如果正在其它的功能界面，可直接进入下一个功能界面，不需要返回世界地图）
    /// </summary>
    private IEnumerator EnterViolently(LoveDance.Client.Common.UIFlag uiFrom, LoveDance.Client.Common.UIFlag uiGo)
    {
        // Same as EnterGracefully, but leaves uiFrom instead of the world map.
        mOpen = false;
        UIMgr.HideUI(uiFrom);
        IEnumerator itor = null;
        itor = UIMgr.ShowUIAsync(uiGo, uiFrom);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }  

    // 从功能界面返回世界地图
    private IEnumerator GoBack(LoveDance.Client.Common.UIFlag fromID)
    {
        // 隐藏原界面
        UIMgr.HideUI(fromID);

        // 显示世界地图
        IEnumerator itor = null;
        itor = UIMgr.ShowUIAsync(LoveDance.Client.Common.UIFlag.UI_World);
        while (itor.MoveNext())
        {
            yield return null;
        }
        // Reopened only after the world UI is fully shown, so building clicks during the return
        // are ignored.
        mOpen = true;
    }

    /// <summary>
    /// 强迫组队成功后进舞团(或舞团信息)界面
    /// </summary>
    private void ShowDanceGroupHall(GameMsgBase msg)
    {
        GameMsg_S2C_DanceGroupInfo lMsg = (GameMsg_S2C_DanceGroupInfo)msg;
        // Acts only on replies to the world map click. If the info is still not loaded, a tip
        // shows instead of the hall.
        if (lMsg != null && lMsg.m_ClickPlace == (int)ClickPositionType.CLICK_POSITION_WORLD)
        {
            if (MyDanceGroupData.LoadOverMyDanceInfo > 0)
            {
                EnterBuilding(LoveDance.Client.Common.UIFlag.UI_DanceGroupHall);
            }
            else
            {
                string lTips = SystemTips.GetTipsContent("MyDanceGroupInFo_UnFinished");
                TipsBoxMgr.ShowOKTipsBox(lTips, null);
            }
        }
    }

    /// <summary>
    /// 改变Zone触发动画
    /// </summary>
    void ChangeZone(LoveDance.Client.Common.UIFlag flag)
    {
        // Sends nothing without an FSM or for a flag with no mapped event.
        string fsmEvent = GetFsmEventByGuideUIFlag (flag);

        if (m_FSM != null && !string.IsNullOrEmpty(fsmEvent))
        {
            this.m_FSM.SendEvent(fsmEvent);
        }
    }

    /// <summary>
    /// 根据UI窗口获得对应的FsmEvent
    /// </summary>
    /// <param name="flag">UI窗口</param>
    /// <returns>FsmEvent</returns>
    string GetFsmEventByGuideUIFlag(LoveDance.Client.Common.UIFlag flag)
    {
        if (m_UIFlagFSMEvent != null)
        {
            return m_UIFlagFSMEvent.GetFsmEventByGuideStep(flag);
        }
        return string.Empty;
    }

    // ---------------------------------------
    void change_finish()
    {
        // DONT_REQUIRE_LISTENER lets both broadcasts go out even when nobody is subscribed.
        Messenger.Broadcast("NewGuide_ShowGuideArrow", MessengerMode.DONT_REQUIRE_LISTENER);

        // 一个大平台的建筑移动完成的消息
        Messenger.Broadcast ("WORLD_ZONE_CHANGE", MessengerMode.DONT_REQUIRE_LISTENER);        
    }

    // ---------------------------------------
    void change_before_animation()
    {
        // 切换区域动画开始播放继续消息（切区域的时候馆门会变成播放停止动画，然后要恢复馆门原来的动画）
        Messenger.Broadcast ("WORLD_ZONE_CHANGE_BEFORE_ANIMATION", MessengerMode.DONT_REQUIRE_LISTENER);
    }
}
