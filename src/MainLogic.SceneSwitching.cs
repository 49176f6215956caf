/*
 * Drives the client's scene changes and the work around them: entering the world after role
 * creation, moving between the world, rooms, matches, guides and the wedding venue, and answering
 * a few player requests. Every routine is an IEnumerator that runs its nested routines itself by
 * calling MoveNext and yielding null. Whatever an inner routine yields is dropped, so each inner
 * step costs one frame. State is shared through static data classes: RoomData.IsCreatingRoom and
 * HasInMatch link the room builders to RoomToMatch. Most scene switches follow the same order:
 * show the switching screen, destroy the UI, swap animations, load the scene, attach its
 * behaviour, create players, show the UI, hide the switching screen.
 */
using System;
using System.Collections;
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Setting;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Activity;
using LoveDance.Client.Logic.CoolDownData;
using LoveDance.Client.Logic.Chat;
using LoveDance.Client.Logic.Charge;
using LoveDance.Client.Logic.Friend;
using LoveDance.Client.Logic.GameSetting;
using LoveDance.Client.Logic.Ress;
using LoveDance.Client.Logic.LuckDraw;
using LoveDance.Client.Logic.Lantern;
using LoveDance.Client.Logic.Mail;
using LoveDance.Client.Logic.Mall;
using LoveDance.Client.Logic.Medal;
using LoveDance.Client.Logic.TimeEgg;
using LoveDance.Client.Logic.Experience;
using LoveDance.Client.Logic.Puzzle;
using LoveDance.Client.Logic.Quest;
using LoveDance.Client.Logic.Signin;
using LoveDance.Client.Logic.Share;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Logic.VIP;
using LoveDance.Client.Logic.Handbook;
using LoveDance.Client.Logic.ClothGroup;
using LoveDance.Client.Logic.Activeness;
using LoveDance.Client.Logic.Rank;
using LoveDance.Client.Network;
using LoveDance.Client.Network.DanceGroup;
using LoveDance.Client.Network.Friend;
using LoveDance.Client.Network.Login;
using LoveDance.Client.Network.Music;
using LoveDance.Client.Network.Player;
using LoveDance.Client.Network.Room;
using LoveDance.Client.Network.Amusement;
using LoveDance.Client.Network.SystemSetting;
using LoveDance.Client.Network.Wedding;

using LoveDance.Client.Network.Pet;

public partial class MainLogic : NetMonoBehaviour
{
    #region Parse handler
    private void OnPlayerMoveTypeResult(GameMsgBase baseMsg)
    {
        // The scene id picks which data class looks up the player. Any scene value not handled
        // below leaves player null and only logs the warning.
        GameMsg_S2C_PlayerMoveType msg = (GameMsg_S2C_PlayerMoveType)baseMsg;
        SceneMove sceneType = (SceneMove)msg.m_nSceneID;

        PlayerBase player = null;
        if (sceneType == SceneMove.Home)
        {
            player = MyWeddingRoomData.GetWeddingPlayerById(msg.m_nRoleID);
        }
        else if (sceneType == SceneMove.Amusement)
        {
            AmusementPlayer amPlayer = AmusementData.GetAmusementGuestById(msg.m_nRoleID);
            // In the amusement scene the move type is applied only when the guest record exists
            // and both m_ItemIndex and m_PoseAniID are zero. Otherwise the player stays null and
            // the warning is logged.
            if (amPlayer != null && amPlayer.m_ItemIndex == 0 && amPlayer.m_PoseAniID == 0)
            {
                player = AmusementData.GetAmusementPlayerById(msg.m_nRoleID);
            }
        }
        else if (sceneType == SceneMove.WaitingRoom)
        {
            player = RoomData.GetRoomPlayerByID(msg.m_nRoleID);
        }
        else if (sceneType == SceneMove.CeremonyOut)
        {
            player = DanceGroupCeremonyData.GetCeremonyPlayerById(msg.m_nRoleID);
        }

        if (player != null && player.RoleStyle != null)
        {
            // The move type is stored before ChangeMoveAnimation so that the animation change
            // reads the new value. This needs a RoleStyle, which is why RoleStyle is checked as
            // well as player.
            player.PlayerMoveType = (PlayerMoveType)msg.m_nMoveType;
            player.RoleStyle.ChangeMoveAnimation();
        }
        else
        {
            Debug.LogWarning("Update move type failed.Player can not be null.");
        }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Hands each subsystem its own named buffer from the role-creation packet; pet data is given
    /// the whole message instead. DestroyExtraData releases the music board, media, system setting,
    /// mall and VIP data loaded here. ObjectPositionData is initialised last, after every buffer
    /// has been loaded.
    /// </summary>
    private void _SyncExtraData(GameMsg_S2C_CreateRoleSuc msgCreateRole)
    {
        #region 音乐盘
        CMusicInfoManager.MusicDataMgr.LoadBoard(msgCreateRole.GetPacketBuffer("MusicBoard"));
        #endregion

        #region 随身听
        MediaPlayerData.SerializeMedia(msgCreateRole.GetPacketBuffer("BGM"));
        #endregion

        #region 系统设置
        SystemManager.SysMgr.LoadSystemSetInfo(msgCreateRole.GetPacketBuffer("SystemSetting"));
        #endregion

        #region 商城数据
        CMallCommendData.SerializeData(msgCreateRole.GetPacketBuffer("MallDataMgr"));
        #endregion

        #region 情侣装
        CoupleData.SerializeCoupleData(msgCreateRole.GetPacketBuffer("Couple"));
        DivorceData.SerializeDivorceData(msgCreateRole.GetPacketBuffer("Divorce"));
        #endregion 

        VIPData.Instance.LoadVIPData(msgCreateRole.GetPacketBuffer("VIP"));

        ClothGroupData.SerializeClothGroup(msgCreateRole.GetPacketBuffer("ClothGroup"));

        FestivalData.SerializeFesticalData(msgCreateRole.GetPacketBuffer("AllActivitiesConfig"));

        #region 宠物数据
        PetData.SerializePetCommonInfo(msgCreateRole);
        #endregion

        #region 消息盒数据
        MsgBoxData.SerializeMsgBoxData(msgCreateRole.GetPacketBuffer("Notification"));
        #endregion

        ObjectPositionData.InitObjectPosition();
    }
    /// <summary>
    /// Runs the full entry after role creation. It builds the main player and pet logic, loads
    /// client resources, and waits until black-list, mall and dance-group data have all arrived. It
    /// then builds the physics, reports payment and user info to the platform, and chooses the
    /// first scene through ChangeScene. The switching screen is hidden at the end even when no
    /// player could be created.
    /// </summary>
    private IEnumerator _EnterTheWorld(GameMsg_S2C_CreateRoleSuc msg)
    {
        LoadingControl.ShowLoading(false);

        // The flag is read once and cleared at once, so only this entry can report
        // "createRoleSuccess" to the platform below.
        bool unCreateRole = UnCreateRoleFlag;
        UnCreateRoleFlag = false;

        PlayerBase gtNewPlayer = PlayerManager.CreateMainPlayerLogic(msg);
        if (gtNewPlayer != null && gtNewPlayer.RoleAttr != null)
        {
            PetData.CreatePlayerPetLogic(gtNewPlayer.RoleAttr.RoleID, gtNewPlayer.RoleAttr.RoleName);
        }

        IEnumerator itor = SwitchingControl.ShowSwitching();
        while (itor.MoveNext()) { yield return null; }

        itor = ClientResourcesMgr.LoadClientResource();
        while (itor.MoveNext()) { yield return null; }

        // Room and stage animations are released before the world is built; they are loaded again
        // by SwitchToRoom and the match path when needed.
        AnimationLoader.ClearRoomSceneAnimation();
        AnimationLoader.ClearStageSceneAnimation();

        // Polls once per frame until all three flags are true. If one never becomes true, this
        // routine never continues.
        while ((!hasRecBlackData) || (!hasRecMallData) || (!hasRecMyDanceGroupData))
        {
            yield return null;
        }

        if (gtNewPlayer != null && gtNewPlayer.RoleAttr != null)
        {
            itor = gtNewPlayer.CreateMainPlayerPhysics(PlayerStyleType.World);
            while (itor.MoveNext()) { yield return null; }

            itor = PetData.CreatePlayerPetPhysics(
                gtNewPlayer.RoleAttr.RoleID, 
                GameLayer.Pet);

            while (itor.MoveNext()) { yield return null; }

            // These strings start empty. Only the branch that fills money, VIP level and group
            // name sets those three, so every other platform passes empty strings for them to
            // SetPlatformUserInfo.
            string money = string.Empty;
            string _group = string.Empty;
            string vipLevel = string.Empty;
            string tempServerName = string.Empty;
            string tempRoleID = string.Empty;
            string tempRoleName = string.Empty;
            string tempRoleLevel = string.Empty;
            // Each platform type gets a different argument set. The first passes only the role
            // name, the next two add role id, name and level to the payment string, the next also
            // adds money, VIP level and dance-group name, and any other platform passes the
            // payment string alone.
            if (GlobalValue.s_Platform == Platform_Type.Efunfun)
            {
                GlobalFunc.SetPlatformPaymentString(gtNewPlayer.RoleAttr.RoleName);
            }
            else if (GlobalValue.s_Platform == Platform_Type.UCWeb ||
                    GlobalValue.s_Platform == Platform_Type.MUMAYI)
            {
                string roleId = gtNewPlayer.RoleAttr.RoleID.ToString();
                string roleName = gtNewPlayer.RoleAttr.RoleName;
                string roleLevel = gtNewPlayer.RoleAttr.Level.ToString();

                GlobalFunc.SetPlatformPaymentString(msg.m_strPayment,roleId,
                                                    roleName,roleLevel);
            }
            else if (GlobalValue.s_Platform == Platform_Type.MIUI)
            {
                string roleId = gtNewPlayer.RoleAttr.RoleID.ToString();
                string roleName = gtNewPlayer.RoleAttr.RoleName;
                string roleLevel = gtNewPlayer.RoleAttr.Level.ToString();

                money = gtNewPlayer.RoleAttr.Money.ToString();  //当前游戏币数量
                vipLevel = gtNewPlayer.RoleAttr.VIPLevel.ToString();  //当前VIP等级
                _group = MyDanceGroupData.m_MyGroupInfo.m_strGroupName;

                GlobalFunc.SetPlatformPaymentString(msg.m_strPayment, roleId, roleName, roleLevel, money, vipLevel, _group);
            }
            else
            {
                GlobalFunc.SetPlatformPaymentString(msg.m_strPayment);
            }

            tempServerName = ThirdData.m_ServerName;
            tempRoleID = gtNewPlayer.RoleAttr.RoleID.ToString();
            tempRoleName = gtNewPlayer.RoleAttr.RoleName;
            tempRoleLevel = gtNewPlayer.RoleAttr.Level.ToString();

            #region SDK setuserinfo
            // A failure in the platform user-info call is logged and swallowed, so the scene
            // change below still runs.
            try
            {
                GlobalFunc.SetPlatformUserInfo(msg.m_strPayment, tempServerName, tempRoleID,tempRoleName,
                    tempRoleLevel, money, _group, vipLevel);
                if (unCreateRole) { PCommonLogic.CallPlatformMethod("createRoleSuccess", tempRoleName); }
            }
            catch (Exception ee)
            {
                Debug.LogError("Enter world platform SetPlatformUserInfo error, " + ee);
            }
            #endregion

            // Voice login and DidLogin are called only after ChangeScene has fully finished
            // loading the chosen scene.
            itor = ChangeScene(gtNewPlayer);
            while (itor.MoveNext()) { yield return null; }

            GlobalFunc.VoiceLogin(gtNewPlayer.RoleAttr.RoleName);
            GlobalFunc.DidLogin(gtNewPlayer.RoleAttr.RoleID);
        }
        else
        {
            Debug.Log("MainLogic _EnterTheWorld, NewPlayer can not be null.");
        }

        SwitchingControl.HideSwitching();
    }

    /// <summary>
    /// Runs the move from a room into a match. When countDownTime is positive, the countdown UI is
    /// shown first and then that many seconds pass, counted down by Time.deltaTime. For example, 3
    /// seconds at 60 frames per second is about 180 frames; with 0, both steps are skipped.
    /// </summary>
    private IEnumerator RoomToMatch(byte[] stageInfo, ushort countDownTime)
    {
        IEnumerator itor = null;

        if (countDownTime > 0)
        {
            itor = UIMgr.ShowUIAsync(UIFlag.UI_LiveRoomCountDown, (float)countDownTime);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        float time = countDownTime;
        while (time > 0f)
        {
            time -= Time.deltaTime;
            yield return null;
        }
        MediaPlayerControl.StopMusic(); //卡顿停止Room背景音乐
        
        Loading_StageCtrl.ShowStageLoading(true);

        // HasInMatch is set before the wait. A SwitchToRoom or SwitchToLiveRoom still running then
        // sees it after clearing IsCreatingRoom and skips showing its room UI.
        RoomData.HasInMatch = true;
        RoomData.HasInEquip = false;
        // Waits for a room build in progress to finish, so the match load does not overlap it.
        while (RoomData.IsCreatingRoom)
        {
            yield return null;
        }

        RoomData.ResetNewPlayer(false);
        RoomData.HidePlayerChatBubble();

        UIMgr.DestoryAllUI();

        // Reports loading progress 10 to the server once the room UI is gone and before the match
        // loads.
        RequestProgressMsg(10);

        itor = UIMgr.LoadMatch(stageInfo);
        while (itor.MoveNext()) { yield return null; }

        Loading_StageCtrl.ShowStageLoading(false);
    }

    /// <summary>
    /// Picks the first scene from the role's guide flags. If CompleteProcGuide is anything but
    /// ProcGuide.COUNT, the world is entered straight away. With COUNT, the dance flag is tested
    /// first: dance not done and teach done leads to the world, and both not done leads to the
    /// welcome scene. Dance done and teach not done leads to the Osu guide without a switching
    /// screen, and both done leads to the world.
    /// </summary>
    private IEnumerator ChangeScene(PlayerBase gtMainPlayer)
    {
        if (gtMainPlayer != null)
        {
            ProcGuide currentProcGuide = gtMainPlayer.RoleAttr.CompleteProcGuide;
            IEnumerator itor = null;
            if (currentProcGuide != ProcGuide.COUNT)
            {
                itor = EnterToWorld();
            }
            else
            {
                bool bCompleteTeachGuide = gtMainPlayer.RoleAttr.CompleteTeachGuide;
                bool bCompleteDanceAni = gtMainPlayer.RoleAttr.CompleteDanceAni;

                if (!bCompleteDanceAni)
                {
                    if (bCompleteTeachGuide)
                    {
                        itor = EnterToWorld();
                    }
                    else
                    {
                        itor = SwitchToWelcome();
                    }
                }
                else if (!bCompleteTeachGuide)
                {
                    itor = SwitchToGuide(SongMode.Osu, false);
                }
                else
                {
                    itor = EnterToWorld();
                }
            }

            while (itor.MoveNext()) { yield return null; }
        }
        else
        {
            Debug.LogError("Change scene error, MainPlayer can not be null.");
        }
    }

    /// <summary>
    /// Loads the novice stage and attaches NoviceTeachScene to the current scene object.
    /// PlayerEnterScene runs only when that attach happened, but the novice-teaching UI is shown
    /// either way.
    /// </summary>
    private IEnumerator SwitchToWelcome()
    {
        IEnumerator itor = SceneLoader.LoadStageScene("Novice_Teaching");
        while (itor.MoveNext()) { yield return null; }

        NoviceTeachScene curScene = null;
        if (CSceneBehaviour.Current != null)
        {
            curScene = CSceneBehaviour.Current.gameObject.AddComponent<NoviceTeachScene>();
        }

        if (curScene != null)
        {
            itor = curScene.PlayerEnterScene();
            while (itor.MoveNext()) { yield return null; }
        }

        itor = UIMgr.ShowUIAsync(UIFlag.UI_NoviceTeaching, null);
        while (itor.MoveNext()) { yield return null; }
    }

    private IEnumerator EnterToWorld()
    {
        IEnumerator itor = SceneLoader.LoadStageScene("world_modify");
        while (itor.MoveNext()) { yield return null; }

        if (CSceneBehaviour.Current != null)
        {
            // The component is added just before the message so that PlayerEnterScene has a
            // receiver. With RequireReceiver, Unity logs an error if no component on the object
            // handles the message.
            WorldScene curScene = CSceneBehaviour.Current.gameObject.AddComponent<WorldScene>();
            curScene.gameObject.SendMessage("PlayerEnterScene", true, SendMessageOptions.RequireReceiver);
        }

        itor = UIMgr.ShowUIAsync(UIFlag.UI_World, null);
        while (itor.MoveNext()) { yield return null; }
    }

    /// <summary>
    /// Shorthand that runs the three-argument overload with no extra data.
    /// </summary>
    public static IEnumerator SwitchToGuide(SongMode mode, bool showFlag)
    {
        IEnumerator itor = SwitchToGuide(mode, showFlag, null);
        while (itor.MoveNext()) { yield return null; }
    }

    /// <summary>
    /// Builds a guide for the song mode; if the factory returns null, nothing happens. When
    /// showFlag is true, all UI is destroyed and the switching screen covers the load, and it is
    /// hidden again at the end. With showFlag false the caller manages the switching screen, as
    /// _EnterTheWorld does.
    /// </summary>
    public static IEnumerator SwitchToGuide(SongMode mode, bool showFlag, object exData)
    {
        ModeGuideBase modeGuide = ModeGuideFactory.Create(mode);
        if (modeGuide != null)
        {
            // Background music is stopped only when the guide loads its own music.
            if (modeGuide.NeedLoadGuideMusic())
            {
                MediaPlayerControl.StopMusic();
            }

            IEnumerator itor = null;
            if (showFlag)
            {
                UIMgr.DestoryAllUI();
                itor = SwitchingControl.ShowSwitching();
                while (itor.MoveNext()) { yield return null; }
            }

            if (modeGuide.NeedLoadNPCGuide())
            {
                if (CommonLogicData.NpcPlayer != null)
                {
                    // The old NPC is removed from CommonLogicData before it is destroyed, so the
                    // shared reference never points at a player being torn down.
                    PlayerBase tempPlayer = CommonLogicData.NpcPlayer;
                    CommonLogicData.NpcPlayer = null;
                    itor = tempPlayer.DestroyPlayer();
                    while (itor.MoveNext()) { yield return null; }
                }

                // Builds a fresh guide NPC from a minimal BriefAttr whose name comes from the tips
                // table, then creates its physics as PhysicsType.NPCGuide before the guide UI
                // loads.
                BriefAttr attr = new BriefAttr();
                attr.m_strRoleName = SystemTips.GetTipsContent("Guide_NpcName");
                attr.m_bIsBoy = false;
                attr.m_nSkinColor = 1;
                CommonLogicData.NpcPlayer = PlayerManager.CreateLogic(attr, true, null, null);
                itor = CommonLogicData.NpcPlayer.CreatePhysics(true, PhysicsType.NPCGuide);
                while (itor.MoveNext()) { yield return null; }
            }

            itor = UIMgr.LoadGuide(modeGuide, exData);
            while (itor.MoveNext()) { yield return null; }

            if (showFlag)
            {
                SwitchingControl.HideSwitching();
            }
        }
    }

    #endregion

    #region 3d world

    public static void RequestAddToDanceGroup(uint inviteeRoleId)
    {
        GameMsg_C2S_InviteDanceGroupMember info = new GameMsg_C2S_InviteDanceGroupMember();
        info.m_nInviteeRoleID = inviteeRoleId;

        NetworkMgr.SendMsg(info);
    }

    public static void RequestAddFriend(FriendInfo info)
    {
        RequestAddFriend(info, false);
    }

    /// <summary>
    /// Sorts the request by the target's current relation. A black-list entry whose relation is
    /// MSG_RELATION_BLOCKED_BY opens the apply UI. Any other black-list entry sends an
    /// AddBlackFriend message instead of opening the UI. An existing friend only gets a tip, and
    /// anyone else opens the apply UI. m_bInsertMsgBox is passed through to the apply UI unchanged.
    /// </summary>
    public static void RequestAddFriend(FriendInfo info, bool m_bInsertMsgBox)
    {
        if (FriendData.IsInBlackList(info.m_nRoleID))
        {
            FriendInfo achive = FriendData.GetBlackFriend(info.m_nRoleID);
            if (achive.m_bRelationType == (byte)FriendType.MSG_RELATION_BLOCKED_BY)
            {
                FriendUIApplyData exData = new FriendUIApplyData();
                exData.m_nRoleId = info.m_nRoleID;
                exData.m_strRoleName = info.m_strRoleName;
                exData.m_bSex = info.m_nSex;
                exData.m_bIsVIP = info.m_bIsVIP;
                exData.m_nVIPLevel = info.m_nVIPLevel;
                exData.m_bInsertMsgBox = m_bInsertMsgBox;

                UIMgr.ShowUISync(UIFlag.UI_Friend_Apply, exData);
            }
            else
            {
                GameMsg_C2S_AddBlackFriend msg = new GameMsg_C2S_AddBlackFriend();
                msg.m_nRoleID = info.m_nRoleID;
                NetworkMgr.SendMsg(msg);
            }
        }
        else if (FriendData.IsInFriendList(info.m_nRoleID))
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Fri_ExitFriend"));
        }
        else
        {
            FriendUIApplyData exData = new FriendUIApplyData();
            exData.m_nRoleId = info.m_nRoleID;
            exData.m_strRoleName = info.m_strRoleName;
            exData.m_bSex = info.m_nSex;
            exData.m_bIsVIP = info.m_bIsVIP;
            exData.m_nVIPLevel = info.m_nVIPLevel;
            exData.m_bInsertMsgBox = m_bInsertMsgBox;

            UIMgr.ShowUISync(UIFlag.UI_Friend_Apply, exData);
        }
    }

    public static void RequestForbidFriend(FriendInfo info)
    {
        // The FriendInfo is handed to the yes/no box as the callback argument and returned to
        // ForbidFriendCallback as an object.
        TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Fri_ForbidFriend", string.Empty, FriendData.GetFriendDisplayName(info)), ForbidFriendCallback, info);
    }

    private static void ForbidFriendCallback(object obj)
    {
        // The cast expects the FriendInfo that RequestForbidFriend passed; any other object throws
        // here.
        FriendInfo info = (FriendInfo)obj;

        GameMsg_C2S_AddBlackList roomMsg = new GameMsg_C2S_AddBlackList();
        roomMsg.m_nRoleId = info.m_nRoleID;
        NetworkMgr.SendMsg(roomMsg);
    }

    public static void RequestViewInfocard(uint roleId)
    {
        GameMsg_C2S_AskPlayerInfo msg = new GameMsg_C2S_AskPlayerInfo();
        msg.m_nRoleID = roleId;
        NetworkMgr.SendMsg(msg);

        // Waits for the MSG_S2C_OtherPlayerInfo reply to the request just sent.
        MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_OtherPlayerInfo);
    }

    public static void RequestRecharge()
    {
        // Recharge needs both the function switch and the charge setting to be on; if either is
        // off, the "not open" tip is shown. The recharge black list is checked only after both
        // pass.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) &&
            SystemSetting.IsOpenCharge())
        {
            if (ChargeData.RechargeBlacklist)
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Recharge_Blacklist"));
            }
            else
            {
                PCommonLogic.SendPaymentMessage();
            }
        }
        else
        {
            string content = SystemTips.GetTipsContent("Recharge_RechargeNotOpen");
            TipsBoxMgr.ShowOKTipsBox(content);
        }
    }

    /// <summary>
    /// Releases all per-role data: rooms, caches of each subsystem, pet, medal and position data.
    /// CommonLogicData is destroyed last, after every subsystem cache has been cleared.
    /// </summary>
    public static void DestroyMainPlayerData()
    {
        RoomData.DestroyRoom();
        FriendData.ClearFriendCache();
        ChatData.ClearChatCache();
        MailData.ClearMailCache();
        QuestData.ClearQuestCache();
        SigninData.ClearSigninCache();
        ReChargeCumulationData.ClearReChargeCache();
        ExtraExpData.ClearExtraExpCache();
        MsgBoxData.ClearMsgBoxCache();
        MyDanceGroupData.ClearDanceGroupCache();
        CoupleData.ClearCoupleCache();
        MyWeddingRoomData.DestroyRoom();
        FestivalData.ClearFestivalDataCache();
        AllActivityData.ClearFestivalCache();
        LuckDrawData.ClearLuckDrawCache();
        StudioData.DestroyStudio();
        PuzzleData.ClearPuzzleCache();
        AmusementData.DestroyRoom();
        EncounterData.DestroyRoom();
        ClothGroupData.ClearClothGroupCache();
        FresherQuestData.ClearFresherQuestData();
        ChargeData.ClearChargeCache();
        LanternData.ClearLanternData();
        CoolDownData.ClearData();
        WorldCameraControl.ClearCache();
        TimeEggData.DestroyData();

        ShareData.DestroyData();

        MallSpecialData.ClearMallSpecialData();

        DivorceData.ClearDivorceCache();

        RankingData.ClearDatas();

        GameSettingData.ClearFeedbackCache();

        NoviceTeachData.DestroyData();

        FriendRecommendData.ClearFriendRecommendData();

        ActivenessData.ClearActivenessAllCache();

        PetData.ClearData();
        PetGuideData.CleanPetGuideData();

        //徽章
        MedalData.ClearAllMedalData();

        ObjectPositionData.ClearPositionData();

        ExperienceData.ClearData();

        DanceGroupCeremonyData.DestroyWholeRoom();

        HandbookData.DestroyData();

        LoveDance.Client.Logic.CommonLogicData.DestroyCommonData();
    }

    /// <summary>
    /// Releases the data that _SyncExtraData loads into the music board, media player, system
    /// settings, mall commend and VIP managers. The other buffers it loads are cleared by
    /// DestroyMainPlayerData.
    /// </summary>
    public static void DestroyExtraData()
    {
        CMusicInfoManager.MusicDataMgr.DestoryBoard();
        MediaPlayerData.DestroyMediaData();
        SystemManager.SysMgr.DestroySysData();
        CMallCommendData.DestroyData();
        VIPData.Instance.DestroyData();
    }

    /// <summary>
    /// The progress value is a byte, so it ranges from 0 to 255; RoomToMatch sends 10.
    /// </summary>
    public static void RequestProgressMsg(byte progressVal)
    {
        GameMsg_C2S_LoadingStartRoomProgress resultMsg = new GameMsg_C2S_LoadingStartRoomProgress();
        resultMsg.m_nRate = progressVal;
        NetworkMgr.SendMsg(resultMsg);
    }

    #endregion

    #region Room

    /// <summary>
    /// Builds the normal room scene. IsCreatingRoom stays true from the first step until the scene,
    /// players and UI are ready, and RoomToMatch waits on it. Players are created before the room
    /// UI is prepared, and their screen positions are handed to the UI only when the RoomScene was
    /// attached.
    /// </summary>
    public IEnumerator SwitchToRoom()
    {
        RoomData.IsCreatingRoom = true;

        IEnumerator itor = SwitchingControl.ShowSwitching();
        while (itor.MoveNext()) { yield return null; }

        // The player is hidden before the UI is destroyed, so it is not visible while the room
        // loads.
        HidePlayer();
        UIMgr.DestoryAllUI();

        // Stage animations are released and room animations loaded before the room scene loads.
        AnimationLoader.ClearStageSceneAnimation();

        itor = AnimationLoader.LoadRoomSceneAnimation();
        while (itor.MoveNext()) { yield return null; }

        itor = SceneLoader.LoadStageScene("Room_modify");
        while (itor.MoveNext()) { yield return null; }

        RoomScene curScene = null;
        if (CSceneBehaviour.Current != null)
        {
            curScene = CSceneBehaviour.Current.gameObject.AddComponent<RoomScene>();
        }

        itor = RoomData.CreateAllRoomPlayer();
        while (itor.MoveNext()) { yield return null; }

        itor = UIMgr.PrepareUIAsync(UIFlag.UI_Room);
        while (itor.MoveNext()) { yield return null; }

        if (curScene != null)
        {
            curScene.gameObject.SendMessage("PlayerEnterScene", true, SendMessageOptions.RequireReceiver);

            RoomUI_Control.roomcontrol.InitPlayerPos(curScene.GetTransScreenPos());
        }

        // Cleared before the HasInMatch check. If a match started during the build, the room UI,
        // VIP sound and entry effect are skipped and only the switching screen is hidden.
        RoomData.IsCreatingRoom = false;

        if (!RoomData.HasInMatch)
        {
            itor = UIMgr.SwitchUIAsync(UIFlag.UI_Room, null);
            while (itor.MoveNext()) { yield return null; }

            RoomUI_Control.roomcontrol.PlayVIPSound(VIPData.Instance.VIPInfo.m_bValid, VIPData.Instance.VIPInfo.m_nLevel);
            //播放VIP声音
            PlayerBase gtMainPlayer = CommonLogicData.MainPlayer;
            if (gtMainPlayer != null)
            {
                itor = gtMainPlayer.LoadVIPEnterRoomEffectAsync();
                while (itor.MoveNext()) { yield return null; }
            }
            else
            {
                Debug.LogError("MainLogic SwitchToRoom, NewPlayer can not be null.");
            }
        }

        SwitchingControl.HideSwitching();
    }


    /// <summary>
    /// Same sequence as SwitchToRoom on the same scene. The differences are that the live-room UI
    /// is prepared and switched to, and the player positions and VIP sound go through
    /// LiveRoomUI_Ctrl.
    /// </summary>
    public IEnumerator SwitchToLiveRoom()
    {
        RoomData.IsCreatingRoom = true;

        IEnumerator itor = SwitchingControl.ShowSwitching();
        while (itor.MoveNext()) { yield return null; }

        HidePlayer();
        UIMgr.DestoryAllUI();

        AnimationLoader.ClearStageSceneAnimation();

        itor = AnimationLoader.LoadRoomSceneAnimation();
        while (itor.MoveNext()) { yield return null; }

        itor = SceneLoader.LoadStageScene("Room_modify");
        while (itor.MoveNext()) { yield return null; }

        RoomScene curScene = null;
        if (CSceneBehaviour.Current != null)
        {
            curScene = CSceneBehaviour.Current.gameObject.AddComponent<RoomScene>();
        }

        itor = RoomData.CreateAllRoomPlayer();
        while (itor.MoveNext()) { yield return null; }

        itor = UIMgr.PrepareUIAsync(UIFlag.UI_LiveRoom);
        while (itor.MoveNext()) { yield return null; }

        if (curScene != null)
        {
            curScene.gameObject.SendMessage("PlayerEnterScene", true, SendMessageOptions.RequireReceiver);

            LiveRoomUI_Ctrl.roomcontrol.InitPlayerPos(curScene.GetTransScreenPos());
        }

        // Cleared before the HasInMatch check, as in SwitchToRoom, so a match that starts
        // mid-build skips the live-room UI.
        RoomData.IsCreatingRoom = false;

        if (!RoomData.HasInMatch)
        {
            itor = UIMgr.SwitchUIAsync(UIFlag.UI_LiveRoom, null);
            while (itor.MoveNext()) { yield return null; }

            LiveRoomUI_Ctrl.roomcontrol.PlayVIPSound(VIPData.Instance.VIPInfo.m_bValid, VIPData.Instance.VIPInfo.m_nLevel);
            //播放VIP声音
            PlayerBase gtMainPlayer = CommonLogicData.MainPlayer;
            if (gtMainPlayer != null)
            {
                itor = gtMainPlayer.LoadVIPEnterRoomEffectAsync();
                while (itor.MoveNext()) { yield return null; }
            }
            else
            {
                Debug.LogError("MainLogic SwitchToLiveRoom, NewPlayer can not be null.");
            }
        }

        SwitchingControl.HideSwitching();
    }

    /// <summary>
    /// Runs RoomData.QuitRoom as a nested routine so callers can wait for the whole quit.
    /// </summary>
    public IEnumerator QuitFromRoom(RoomQuitType quitType, RoomQuitTo quitTo, uint nRoleID)
    {
        IEnumerator itor = RoomData.QuitRoom(quitType, quitTo, nRoleID);
        while (itor.MoveNext()) { yield return null; }
    }

    #endregion

    #region Wedding
    /// <summary>
    /// Builds the wedding venue while MyWeddingRoomData.m_IsCreatingRoom is true. Room, stage,
    /// studio and guide animations are all released before the wedding animations load. The
    /// roomType picks the scene: normal and premium each load their own stage, and any other value
    /// loads no scene at all.
    /// </summary>
    public static IEnumerator SwitchToWeddingOutRoom(byte roomType)
    {
        MyWeddingRoomData.m_IsCreatingRoom = true;

        IEnumerator itor = SwitchingControl.ShowSwitching();
        while (itor.MoveNext()) { yield return null; }

        UIMgr.DestoryAllUI();

        AnimationLoader.ClearRoomSceneAnimation();
        AnimationLoader.ClearStageSceneAnimation();
        AnimationLoader.ClearStudioSceneAnimation();
        AnimationLoader.ClearGuideSceneAnimation();

        itor = AnimationLoader.LoadWeddingOutSceneAnimation();
        while (itor.MoveNext()) { yield return null; }

        if(roomType == (byte)MyWedding_Type.MyWedding_Normal)
        {
            itor = SceneLoader.LoadStageScene("Stage_wedding_e_outside");
            while (itor.MoveNext()) { yield return null; }
        }
        else if (roomType == (byte)MyWedding_Type.MyWedding_Premium)
        {
            itor = SceneLoader.LoadStageScene("Stage_wedding_e_outside_01");
            while (itor.MoveNext()) { yield return null; }
        }
        WeddingOutScene curScene = null;
        if (CSceneBehaviour.Current != null)
        {
            curScene = CSceneBehaviour.Current.gameObject.AddComponent<WeddingOutScene>();
        }

        // Wedding players are created before PlayerEnterScene, and vehicles are checked only after
        // the players exist.
        itor = MyWeddingRoomData.CreateAllWeddingPlayer();
        while (itor.MoveNext()) { yield return null; }

        if (curScene != null)
        {
            curScene.PlayerEnterScene(true);
        }

        itor = MyWeddingRoomData.CheckAllWeddingPlayerVehicle();
        while (itor.MoveNext()) { yield return null; }

        // The wedding-room UI is shown only while the wedding has not started.
        if (!MyWeddingRoomData.m_StartWedding)
        {
            itor = UIMgr.ShowUIAsync(UIFlag.UI_WeddingRoom, null);
            while (itor.MoveNext()) { yield return null; }
        }

        MyWeddingRoomData.m_IsCreatingRoom = false;

        SwitchingControl.HideSwitching();
    }
    #endregion
}
