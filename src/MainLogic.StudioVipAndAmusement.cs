/*
 * Drives the scene switches into wedding rooms, the studio, amusement rooms and encounter, and
 * handles server messages about boxes, VIP status, studio life, quests and amusement rooms. Each
 * switch coroutine shows the switching screen, destroys all UI, clears animation sets that belong
 * to other scenes, loads a stage scene, adds a scene component to CSceneBehaviour.Current, shows
 * that room's UI and then hides the switching screen. Nested enumerators are stepped by hand with
 * MoveNext and a yield of null, so each runs inside the one outer coroutine. Message handlers cast
 * the GameMsgBase to its concrete type, update static holders such as StudioData, AmusementData,
 * RoomData or VIPData, and then queue a message box, show a tips box or start a coroutine on
 * MainCoroutine.mainCoroutine. Creation flags such as m_IsCreatingStudio and m_IsCreatingRoom are
 * raised while a switch builds its scene and lowered near its end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Data;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.Amusement;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Loading;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Logic.VIP;
using LoveDance.Client.Logic.Friend;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic.Quest;

using LoveDance.Client.Network;
using LoveDance.Client.Network.Room;
using LoveDance.Client.Network.Login;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Network.VIP;
using LoveDance.Client.Network.Studio;
using LoveDance.Client.Network.FriendGift;
using LoveDance.Client.Network.Amusement;
using LoveDance.Client.Network.Encounter;
using LoveDance.Client.Network.Quest;

using LoveDance.Client.Network.Activity;
using LoveDance.Client.Network.Medal;

public partial class MainLogic : NetMonoBehaviour
{
    /// <summary>
    /// Moves the local player into a wedding room: roomType 1 and 2 each pick a stage scene, and
    /// any other value loads no stage at all before the WeddingInScene component is added.
    /// </summary>
    public static IEnumerator SwitchToWeddingInRoom( byte roomType )
    {
        MediaPlayerControl.StopMusic();

        MyWeddingRoomData.WeddingStart();

        MyWeddingRoomData.HidePlayerChatBubble();

        // Polls once per frame until other code clears the wedding room creation flag, so the
        // switch does not start while a room is still being created.
        while ( MyWeddingRoomData.m_IsCreatingRoom == true )

        {
            yield return null;
        }

        // Each inner step is followed by a plain yield of null, so whatever the inner enumerator
        // yields is discarded and every step takes exactly one frame.
        IEnumerator itor = SwitchingControl.ShowSwitching();
        while (itor.MoveNext())
        {
            yield return null;
        }
        // UI is destroyed only after the switching screen has finished showing, so the player
        // never sees the old UI vanish.
        UIMgr.DestoryAllUI();
        // All five animation sets are cleared, and this switch loads none of its own.
        AnimationLoader.ClearRoomSceneAnimation();
        AnimationLoader.ClearStageSceneAnimation();
        AnimationLoader.ClearGuideSceneAnimation();
        AnimationLoader.ClearWeddingOutSceneAnimation();
        AnimationLoader.ClearStudioSceneAnimation();

        if (roomType == 1)
        {
            itor = SceneLoader.LoadStageScene("Stage_wedding_e_inside");
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        else if (roomType == 2)
        {
            itor = SceneLoader.LoadStageScene("Stage_wedding_e_inside_01");
            while (itor.MoveNext())
            {
                yield return null;
            }
        }


        if (CSceneBehaviour.Current != null)
        {
            // The scene component goes on the freshly loaded scene's object; its PlayerEnterScene
            // enumerator is driven to completion before the start UI is shown.
            WeddingInScene weddingScene = CSceneBehaviour.Current.gameObject.AddComponent<WeddingInScene>();
            if (weddingScene != null)
            {
                itor = weddingScene.PlayerEnterScene(true);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }

        itor = UIMgr.ShowUIAsync(UIFlag.UI_WeddingStart, null);
        while (itor.MoveNext())
        {
            yield return null;
        }

        // The wedding is marked as ended only once the start UI has finished loading; after that
        // the switching screen is hidden.
        MyWeddingRoomData.WeddingEnd();

        SwitchingControl.HideSwitching();
    }

    /// <summary>
    /// Builds the studio. m_IsCreatingStudio stays true from the first line until the switching
    /// screen is hidden at the very end.
    /// </summary>
    public static IEnumerator SwitchToStudio()
    {
        StudioData.m_IsCreatingStudio = true;

        IEnumerator itor = SwitchingControl.ShowSwitching();
        while (itor.MoveNext())
        {
            yield return null;
        }
        UIMgr.DestoryAllUI();

        // The studio animation set is not cleared here, because it is reloaded right after.
        AnimationLoader.ClearRoomSceneAnimation();
        AnimationLoader.ClearStageSceneAnimation();
        AnimationLoader.ClearGuideSceneAnimation();
        AnimationLoader.ClearWeddingOutSceneAnimation();

        itor = AnimationLoader.LoadStudioSceneAnimation();
        while (itor.MoveNext())
        {
            yield return null;
        }

        itor = SceneLoader.LoadStageScene("BJ");
        while (itor.MoveNext())
        {
            yield return null;
        }

        // The player is created before the NPCs, and both exist before the StudioScene component
        // is added and PlayerEnterScene is called.
        itor = StudioData.CreateStudioPlayer();
        while (itor.MoveNext())
        {
            yield return null;
        }

        itor = StudioData.CreateStudioNPC();
        while (itor.MoveNext())
        {
            yield return null;
        }


        if (CSceneBehaviour.Current != null)
        {
            StudioScene studioscene = CSceneBehaviour.Current.gameObject.AddComponent<StudioScene>();
            if (studioscene != null )
            {
                studioscene.PlayerEnterScene(true);
            }
        }

        itor = UIMgr.ShowUIAsync(UIFlag.UI_Studio_Interior, null);
        while (itor.MoveNext())
        {
            yield return null;
        }

        SwitchingControl.HideSwitching();

        StudioData.m_IsCreatingStudio = false;
    }

    /// <summary>
    /// Builds an amusement room. m_IsCreatingRoom is true while players are created, and
    /// m_ReadyPrepareRoom only turns true after the room UI is shown.
    /// </summary>
    public static IEnumerator SwitchToAmusement()
    {
        AmusementData.m_IsCreatingRoom = true;
        AmusementData.m_ReadyPrepareRoom = false;

        IEnumerator itor = SwitchingControl.ShowSwitching();
        while (itor.MoveNext())
        {
            yield return null;
        }
        UIMgr.DestoryAllUI();

        AnimationLoader.ClearRoomSceneAnimation();
        AnimationLoader.ClearStageSceneAnimation();
        AnimationLoader.ClearStudioSceneAnimation();
        AnimationLoader.ClearGuideSceneAnimation();

        // Amusement rooms load the WeddingOutScene animation set, which is why that set is the one
        // not cleared above.
        itor = AnimationLoader.LoadWeddingOutSceneAnimation();
        while (itor.MoveNext())
        {
            yield return null;
        }

        // The Unity scene name comes from static data keyed by AmusementData.m_SceneId; if the id
        // has no entry, no stage scene is loaded.
        AmusementSceneData sceneInfo = LoveDance.Client.Data.StaticData.AmusementMgr.GetAmusementSceneByID(AmusementData.m_SceneId);
        if (sceneInfo != null)
        {
            itor = SceneLoader.LoadStageScene(sceneInfo.m_UnityName);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        // The component is added before the players are created, but PlayerEnterScene is called
        // only after CreateAllAmusementPlayer has finished, so it runs with every player present.
        AmusementScene curScene = null;
        if (CSceneBehaviour.Current != null)
        {
            curScene = CSceneBehaviour.Current.gameObject.AddComponent<AmusementScene>();
        }

        itor = AmusementData.CreateAllAmusementPlayer();
        while (itor.MoveNext())
        {
            yield return null;
        }

        if (curScene != null)
        {
            curScene.PlayerEnterScene(true);
        }

        // Vehicles are checked after all players exist, and the invite types, actions and events
        // that follow are applied to that full set of players.
        itor = AmusementData.CheckAllAmusePlayerVehicle();
        while (itor.MoveNext())
        {
            yield return null;
        }

        AmusementData.SetAllDeviceInviteType();

        //开启所有人的动画
        AmusementData.DoAllAmusementAction();

        //开启所有人的姿势
        AmusementData.DoAllAmusementEvent();

        // The creation flag is cleared before the room UI loads, not after it.
        AmusementData.m_IsCreatingRoom = false;

        itor = UIMgr.ShowUIAsync(UIFlag.UI_AmusementRoom, null);
        while (itor.MoveNext())
        {
            yield return null;
        }

        // The switching screen is hidden for every room type except a constellation room entered
        // with m_ConstellationFirstEnter set; in that one case it stays shown. For example, a
        // constellation room with the flag false hides it, and with the flag true it stays up.
        if (AmusementData.m_RoomType != (int)(AmusementRoomType.ConstellationType) || (
            AmusementData.m_RoomType == (int)(AmusementRoomType.ConstellationType)&&
            !AmusementData.m_ConstellationFirstEnter))
        {
            SwitchingControl.HideSwitching();
        }

        // Set even when the switching screen was left shown above, so readiness does not depend on
        // that screen being hidden.
        AmusementData.m_ReadyPrepareRoom = true;

    }

    /// <summary>
    /// Builds the encounter scene. Music stops first, then EncounterData.m_IsCreatingRoom stays
    /// true until the start UI has loaded.
    /// </summary>
    public static IEnumerator SwitchToEncounter()
    {
        MediaPlayerControl.StopMusic();
        EncounterData.m_IsCreatingRoom = true;

        IEnumerator itor = SwitchingControl.ShowSwitching();
        while (itor.MoveNext())
        {
            yield return null;
        }

        UIMgr.DestoryAllUI();

        AnimationLoader.ClearRoomSceneAnimation();
        AnimationLoader.ClearStageSceneAnimation();
        AnimationLoader.ClearGuideSceneAnimation();
        AnimationLoader.ClearWeddingOutSceneAnimation();
        // All five animation sets are cleared and none are loaded, as in the wedding switch.
        AnimationLoader.ClearStudioSceneAnimation();

        itor = SceneLoader.LoadStageScene("xiehou");
        while (itor.MoveNext())
        {
            yield return null;
        }

        if (CSceneBehaviour.Current != null)
        {
            EncounterScene encounterScene = CSceneBehaviour.Current.gameObject.AddComponent<EncounterScene>();
            if (encounterScene != null )
            {
                // The encounter PlayerEnterScene enumerator is driven to its end before the start
                // UI is requested.
                itor = encounterScene.PlayerEnterScene(true);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }

        itor = UIMgr.ShowUIAsync(UIFlag.UI_EncounterStart, null);
        while (itor.MoveNext())
        {
            yield return null;
        }

        EncounterData.m_IsCreatingRoom = false;

        SwitchingControl.HideSwitching();

    }

    /// <summary>
    /// Destroys the main player's UI role camera when a main player exists; the player object
    /// itself is left in place.
    /// </summary>
    private void HidePlayer()
    {
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer != null)
        {
            mainPlayer.DestroyUIRoleCamera();
            mainPlayer = null;
        }
    }

    /// <summary>
    /// Turns a box-open result into a reward window queued through MsgBoxData. A null msg casts to
    /// null and is ignored.
    /// </summary>
    private void OnOpenBoxResult( GameMsgBase msg )
    {
        GameMSG_S2C_OpenBoxResult rev = (GameMSG_S2C_OpenBoxResult)msg;
        if ( rev != null )
        {
            RewardWndParam param = new RewardWndParam();

            // When more than one box was opened, the multiple-box window is used and its text
            // comes from "MutipleItemUse_UseSuc". The count goes at index 1 and the item name at
            // index 2. For example, opening 3 boxes passes { "", "3", name }. If the type id is
            // unknown, the name is a single space.
            if ( rev.m_Count > 1 )
            {
                param.m_type = RewardWndType.OpenMutipleBox;

                CItemInfo iteminfo = LoveDance.Client.Data.StaticData.ItemDataMgr.GetByID( rev.m_typeID );
                string itemname = " ";
                if ( iteminfo != null )
                {
                    itemname = iteminfo.m_strName;
                }
                param.m_str = SystemTips.GetTipsContent( "MutipleItemUse_UseSuc", new string[]{ string.Empty,  rev.m_Count.ToString(), itemname } );
            }
            else
            {
                // A single box leaves m_str unassigned, so AddMsg receives whatever RewardWndParam
                // holds by default.
                param.m_type = RewardWndType.OpenBox;
            }
            param.m_PlayAni = true;
            param.m_rewards = rev.m_ItemList;
            MsgBoxData.AddMsg( MsgBoxInfoType.Message, UIFlag.UI_Reward, param, param.m_str );
        }
    }

    /// <summary>
    /// Same flow as OnOpenBoxResult, but for packages. It also adds the package's gold, cast to
    /// uint, to the reward window.
    /// </summary>
    private void OnOpenPackageResult( GameMsgBase msg )
    {
        GameMSG_S2C_OpenPackageResult rev = (GameMSG_S2C_OpenPackageResult)msg;
        if ( rev != null )
        {
            RewardWndParam param = new RewardWndParam();

            if ( rev.m_Count > 1 )
            {
                param.m_type = RewardWndType.OpenMutiplePackage;

                CItemInfo iteminfo = LoveDance.Client.Data.StaticData.ItemDataMgr.GetByID( rev.m_typeID );
                string itemname = " ";
                if ( iteminfo != null )
                {
                    itemname = iteminfo.m_strName;
                }
                param.m_str = SystemTips.GetTipsContent( "MutipleItemUse_UseSuc", new string[]{ string.Empty,  rev.m_Count.ToString(), itemname } );
            }
            else
            {
                param.m_type = RewardWndType.OpenPackage;
            }
            param.m_PlayAni = true;
            param.AddMoney( Money_Type.GoldCoin, (uint)rev.m_Money );
            param.m_rewards = rev.m_ItemList;
            MsgBoxData.AddMsg( MsgBoxInfoType.Message, UIFlag.UI_Reward, param, param.m_str );
        }
    }

    /// <summary>
    /// Shows the rewards configured for the new VIP level in static data, not rewards carried by
    /// the message. If that level has no privilege info, nothing is shown.
    /// </summary>
    private void OnLevelUpReward( GameMsgBase msg )
    {
        GameMSG_S2C_LevelUpReward rev = (GameMSG_S2C_LevelUpReward)msg;
        if ( rev != null )
        {
            CVIPPrivilegeInfo vipPriviInfo = VIPData.Instance.GetVIPPrivilegeInfoByLevel( rev.m_nVIPLevel );
            if ( vipPriviInfo != null )
            {
                RewardWndParam callParam = new RewardWndParam();
                callParam.m_type = RewardWndType.VIPLevelUp;
                callParam.AddMoney( Money_Type.GoldCoin, (uint)vipPriviInfo.m_nMoney );
                callParam.m_rewards = vipPriviInfo.m_listItem;
                // The level number is passed as text, both as the window string and as the message
                // box text.
                callParam.m_str = rev.m_nVIPLevel.ToString();
                ShowRewardsManage.RegistUI( UIFlag.UI_Reward, FunctionType.VIP, callParam, true, MsgBoxInfoType.Message, callParam.m_str );
            }
        }
    }

    /// <summary>
    /// Replaces the whole stored VIP info and then pushes it onto the main player and room data.
    /// </summary>
    private void OnUpdateVIPInfo( GameMsgBase msg )
    {
        GameMsg_S2C_UpdateVIPInfo rev = (GameMsg_S2C_UpdateVIPInfo)msg;
        if ( rev != null )
        {
            VIPData.Instance.VIPInfo = rev.m_vipInfo;
            RefreshMainPlayerVIP();
        }
    }

    /// <summary>
    /// Sends one extra-reward request for each entry in the list, with the entry as the reward
    /// type. An empty list sends nothing.
    /// </summary>
    private void OnGetOpenVipFrom(GameMsgBase msg)
    {
        GameMsg_S2C_GetOpenVipFrom rev = (GameMsg_S2C_GetOpenVipFrom)msg;

        for (int i = 0; i < rev.m_ListOpenVipFrom.Count; i++ )
        {
            GameMsg_C2S_RequestVipExtraReward reqMsg = new GameMsg_C2S_RequestVipExtraReward();
            reqMsg.m_nVipRewardType = rev.m_ListOpenVipFrom[i];
            NetworkMgr.SendMsg(reqMsg);
        }
    }

    private void OnGetVipExtraReward(GameMsgBase msg)
    {
        GameMsg_S2C_RequestVipExtraRewardRes rev = (GameMsg_S2C_RequestVipExtraRewardRes)msg;

        // An error type of 0 means success and opens the reward-with-VIP window with the studio
        // reward list.
        if (rev.m_nErrorType == 0)
        {
            string title = SystemTips.GetTipsContent("RewardWithVip_Title");
            string content = SystemTips.GetTipsContent("RewardWithVip_BecomeVip");
            byte vipLevel = 4;

            RewardWithVipWndParam wndParam = new RewardWithVipWndParam(title, content, vipLevel);
            wndParam.SetReward(rev.m_ListStudioReward);
            UIMgr.ShowUISync(UIFlag.UI_RewardWithVip, wndParam);
        }
        else
        {
            // Both tip keys are built from numbers in the message. For example, reward type 1 with
            // error 2 looks up "VipReward_Error_2" and puts the text of "VipReward_Type_1" at
            // index 1.
            string vipTypeStr = SystemTips.GetTipsContent("VipReward_Type_" + rev.m_nVipRewardType.ToString());
            string msgStr = SystemTips.GetTipsContent("VipReward_Error_" + rev.m_nErrorType.ToString(), new string[] { string.Empty, vipTypeStr });
            TipsBoxMgr.ShowOKTipsBox(msgStr);
        }
    }

    /// <summary>
    /// Copies the stored VIP valid flag and level onto the main player's role attributes, icon and
    /// animation, and into RoomData under the main role's ID. Without a main player it only logs an
    /// error.
    /// </summary>
    private void RefreshMainPlayerVIP()
    {
        PlayerBase mainPlayer = CommonLogicData.MainPlayer as PlayerBase;
        if (mainPlayer != null)
        {
            mainPlayer.SetRoleAttrVIPInfo(VIPData.Instance.VIPInfo.m_bValid, VIPData.Instance.VIPInfo.m_nLevel);
            mainPlayer.RefreshVIPIcon();
            mainPlayer.RefreshVIPAnimation();
            RoomData.RefreshVIPInfo(mainPlayer.RoleAttr.RoleID, VIPData.Instance.VIPInfo.m_bValid, VIPData.Instance.VIPInfo.m_nLevel);
        }
        else
        {
            Debug.LogError("MainLogic RefreshMainPlayerVIP, NewPlayer can not be null.");
        }
    }

    /// <summary>
    /// Only stores the end-of-room reward in RoomData.RoomEndReward, replacing any earlier one;
    /// nothing is shown here.
    /// </summary>
    private void OnGetRoomEndReward( GameMsgBase msg )
    {
        GameMsg_S2C_RoomReward rev = (GameMsg_S2C_RoomReward)msg;
        RoomData.RoomEndReward = new RewardWndParam();
        RoomData.RoomEndReward.m_type = RewardWndType.RoomEndReward;
        RoomData.RoomEndReward.m_rewards = rev.m_RewardList;
    }

    /// <summary>
    /// Queues a bless reward window with gold and items, titled by the "Festival_BlessTitle" tip.
    /// </summary>
    private void OnGetBlessFriendReward(GameMsgBase msg)
    {
        GameMsg_S2C_BlessFriendSuc rev = (GameMsg_S2C_BlessFriendSuc)msg;
        RewardWndParam param = new RewardWndParam();
        param.m_type = RewardWndType.BlessReward;
        param.AddMoney(Money_Type.GoldCoin, (uint)rev.m_RewardMoney);
        param.m_rewards = rev.m_RewardList;
        MsgBoxData.AddMsg( MsgBoxInfoType.Message, UIFlag.UI_Reward, param, SystemTips.GetTipsContent("Festival_BlessTitle") );
    }

    private void OnChangeEquipItemFail(GameMsgBase msg)
    {
        GameMSG_S2C_ChangeEquipItemFail rev = (GameMSG_S2C_ChangeEquipItemFail)msg;
        // The tip key is "ItemError_" plus the numeric error, for example "ItemError_5" for error
        // 5.
        string strTip = SystemTips.GetTipsContent("ItemError_" + rev.m_nError.ToString());
        TipsBoxMgr.ShowOKTipsBox(strTip);
    }

    /// <summary>
    /// Updates another role's VIP flag and level in the room data by role ID; the main player
    /// object is not touched here.
    /// </summary>
    private void OnNotifyRoleVIPInfoChanged( GameMsgBase msg )
    {
        GameMSG_S2C_NotifyRoleVIPInfoChanged rev = (GameMSG_S2C_NotifyRoleVIPInfoChanged)msg;
        
        if ( rev != null )
        {
            RoomData.RefreshVIPInfo( rev.m_nRoleID, rev.m_bIsVIP, rev.m_nVIPLevel );
        }
    }

    /// <summary>
    /// A new loader adds the item data in the message buffer each time this message arrives.
    /// </summary>
    private void OnRevItemStaticData( GameMsgBase msg )
    {
        GameMsg_S2C_SynExtendItemBinData rev = (GameMsg_S2C_SynExtendItemBinData)msg;
        LoveDance.Client.Logic.Ress.CItemInfoDataLoader loader = new LoveDance.Client.Logic.Ress.CItemInfoDataLoader();
        loader.AddDataFromBuffer( rev.m_szExtendItemBinData );
    }

    /// <summary>
    /// StudioData is filled from the message before the switch coroutine starts.
    /// </summary>
    private void OnEnterStudioSuc(GameMsgBase msg)
    {
        GameMsg_S2C_EnterStudioSuc rev = msg as GameMsg_S2C_EnterStudioSuc;
        StudioData.SerializeStudio(rev.m_StudioMsgInfo);
        MainCoroutine.mainCoroutine.StartCoroutine(SwitchToStudio());
    }

    /// <summary>
    /// A host who closed the studio on their own leaves at once. A host facing any other close
    /// type, and every non-host, first sees an OK box keyed "Studio_" plus the enum name, and
    /// leaves when it is confirmed. If m_Me is null, nothing happens.
    /// </summary>
    private void OnStudioCloseNotification(GameMsgBase msg)
    {
        GameMsg_S2C_StudioClosedNotification rev = msg as GameMsg_S2C_StudioClosedNotification;
        StudioCloseType closeType = (StudioCloseType)rev.m_CloseType;

        if (StudioData.m_Me != null)
        {
           if (StudioData.m_Me.m_bHost)
           {
               if (closeType == StudioCloseType.HostClose)
               {
                   OnCloseYesCallback();
               }
               else
               {
                   TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_" + closeType.ToString()), OnCloseYesCallback);
               }
           }
           else
           {
               TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_" + closeType.ToString()), OnCloseYesCallback);
           }
        }
    }

    private void OnCloseYesCallback()
    {
        MainCoroutine.mainCoroutine.StartCoroutine(StudioData.QuitStudio());
    }

    /// <summary>
    /// A role ID of 0 makes the local player leave at once. Any other ID is looked up as the player
    /// who kicked them, whose name fills the "Studio_HostKick" tip before leaving on OK.
    /// </summary>
    private void OnQuitStudioSuc(GameMsgBase msg)
    {
        GameMsg_S2C_QuitStudioSuc rev = msg as GameMsg_S2C_QuitStudioSuc;

        if (rev.m_nRoleID == 0)
        {
            OnQuitStudio();
        }
        else
        {
            StudioPlayerInfo targetPlayer = StudioData.GetStudioPlayer(rev.m_nRoleID);
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_HostKick", new string[] { string.Empty, targetPlayer.m_strRoleName }), OnQuitStudio);
        }
    }

    /// <summary>
    /// Loads quest static data from a single buffer with a new loader.
    /// </summary>
    private void OnRcvQuestStaticBinData(GameMsgBase msg)
    {
        GameMsg_S2C_SendQuestStaticBinData rev = msg as GameMsg_S2C_SendQuestStaticBinData;
        LoveDance.Client.Logic.Ress.CQuestDataLoader loader = new LoveDance.Client.Logic.Ress.CQuestDataLoader();
        loader.LoadDataFromBuffer(rev.m_szBinData);
    }

    private void OnRcvQuestNewStaticBinData(GameMsgBase msg)
    {
        GameMsg_S2C_SendQuestNewStaticBinData rev = msg as GameMsg_S2C_SendQuestNewStaticBinData;
        // Quest data can arrive over several messages; m_bLastPack tells QuestData whether this
        // chunk is the final one.
        QuestData.RecvQuestData(rev.m_szBinData, rev.m_bLastPack);
    }

    private void OnQuestStateChanged(GameMsgBase msg)
    {
        GameMsg_S2C_QuestStateChange rev = msg as GameMsg_S2C_QuestStateChange;
        // Passes the quest's new state, its targets and its JSON progress string straight to
        // QuestData.
        QuestData.SetQuestState(rev.m_nQuestID, rev.m_nState, rev.m_QuestTargetSend, rev.m_strJsonProgress);
    }

    /// <summary>
    /// Used as the OK callback for the kick tip, and called directly when the local player leaves
    /// by themselves.
    /// </summary>
    private void OnQuitStudio()
    {
        MainCoroutine.mainCoroutine.StartCoroutine(StudioData.QuitStudio());
    }

    private void OnNotifyStudioSoonClose(GameMsgBase msg)
    {
        GameMsg_S2C_NotifyStudioSoonClose rev = msg as GameMsg_S2C_NotifyStudioSoonClose;
        // Stores the remaining studio time from the message; OnRenewSuc writes the same field.
        StudioData.m_StudioTimeRemain = rev.m_Time;
    }

    private void OnQuitStudioPlayer(GameMsgBase msg)
    {
        GameMsg_S2C_QuitStudioPlayer rev = msg as GameMsg_S2C_QuitStudioPlayer;

        // Removing a departed player runs as a coroutine, so it can span frames.
        MainCoroutine.mainCoroutine.StartCoroutine(StudioData.OutStudioPlayer(rev.m_QuitPlayerId));
    }

    private void OnChangeMovementSuc(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeMovementSuc rev = msg as GameMsg_S2C_ChangeMovementSuc;
        // Records the group action ID from the message as owned.
        StudioData.AddOwnedGroupAction(rev.m_bMovementID);
    }

    private void OnInViteeResponseFail(GameMsgBase msg)
    {
        GameMsg_S2C_InviteeStudioResponseFail rev = msg as GameMsg_S2C_InviteeStudioResponseFail;

        StudioInviteeResponseError error = (StudioInviteeResponseError)rev.m_ErrorType;
        // The tip key is this fixed prefix plus the enum name of the error type.
        string strTip = "Stuido_InviteeResponseError_" + error.ToString();
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(strTip));
    }

    private void OnInviteeStudioNotice(GameMsgBase msg)
    {
        GameMsg_S2C_InviteeStudioNotice rev = (GameMsg_S2C_InviteeStudioNotice)msg;

        // True when the inviter is on the local blacklist. The invite is then declined
        // automatically with m_bAccept false and no UI; otherwise an invite box is queued under
        // the inviter's name.
        bool bIsSender = FriendData.IsInBlackList(rev.m_nInviterId);
        if (!bIsSender)
        {
            StudioInviteeData param = new StudioInviteeData();
            param.RoomID = rev.m_nRoomID;
            param.RoleId = rev.m_nInviterId;
            param.InviterName = rev.m_strInviterName;
            MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.UI_Studio_Invitee, param, rev.m_strInviterName);
        }
        else
        {
            GameMsg_C2S_InviteeStudioResponse friendmsg = new GameMsg_C2S_InviteeStudioResponse();
            friendmsg.m_bAccept = false;
            friendmsg.m_nRoomID = rev.m_nRoomID;
            NetworkMgr.SendMsg(friendmsg);
        }
    }

    private void OnStudioChangeStateSuc(GameMsgBase msg)
    {
        GameMsg_S2C_StudioChangeStateSuc rev = msg as GameMsg_S2C_StudioChangeStateSuc;
        // Sets only the stored studio state, with no chat hint; OnNotifyChangeStudioState also
        // posts one.
        StudioData.StudioState = (StudioState)rev.m_StudioState;
    }

    private void OnNotifyChangeStudioState(GameMsgBase msg)
    {
        GameMsg_S2C_NotifyChangeStudioState rev = msg as GameMsg_S2C_NotifyChangeStudioState;
        StudioData.StudioState = (StudioState)rev.m_StudioState;

        string tipStr = string.Empty;
        // Free means preparation was cancelled; every other state is reported as preparation
        // beginning. The hint goes to the system chat channel.
        if (StudioData.StudioState == StudioState.Free)
        {
            tipStr = "Studio_TipCancelPrepareStudio";
        }
        else
        {
            tipStr = "Studio_TipBeginPrepareStudio";
        }

        AddChatHint(ChatChannel.System, SystemTips.GetTipsContent(tipStr));
    }

    private void OnNotifyStudioPlayerState(GameMsgBase msg)
    {
        GameMsg_S2C_NotifyStudioPlayerState rev = msg as GameMsg_S2C_NotifyStudioPlayerState;
        // Forwards a single player's state change, by role ID, to StudioData.
        StudioData.UpdatePlayerState(rev.m_nRoleID, rev.m_nRoleState);
    }

    private void OnRenewSuc(GameMsgBase msg)
    {
        GameMsg_S2C_StudioRenewSuc rev = msg as GameMsg_S2C_StudioRenewSuc;
        StudioData.m_StudioTimeRemain = rev.m_Time;
    }

    private void OnEnterStudioPlayer(GameMsgBase msg)
    {
        GameMsg_S2C_EnterStudioPlayer rev = msg as GameMsg_S2C_EnterStudioPlayer;
        // Adds the newly entered player from the message's player info to StudioData.
        StudioData.EnterStudioPlayer(rev.m_PlayerInfo);
    }

    private void OnEnterAmusementRoom(GameMsgBase msg)
    {
        GameMsg_S2C_RequestCreateAmusementRoomSuc rev = (GameMsg_S2C_RequestCreateAmusementRoomSuc)msg;
        // Entering a constellation room first tears down the constellation lobby; the room is then
        // serialized before the switch coroutine starts.
        if (rev.m_RoomInfo.m_RoomType == (int)AmusementRoomType.ConstellationType)
        {
            ConstellationLobbyData.DestroyConstellationLobby();
        }
        
        AmusementData.SerializeAmusementRoom(rev.m_RoomInfo);
        MainCoroutine.mainCoroutine.StartCoroutine(SwitchToAmusement());
    }

    private void OnQuitAmusementRoom(GameMsgBase msg)
    {
        GameMsg_S2C_QuitAmusementRoomSuc rev = (GameMsg_S2C_QuitAmusementRoomSuc)msg;
        // Leaving runs as a coroutine and passes the quit type, the kicker's ID and the hall ID.
        MainCoroutine.mainCoroutine.StartCoroutine(AmusementData.QuitAmusementRoom(rev.m_QuitType, rev.m_KickerID, rev.m_HallId));
    }

    private void OnPlayerEnterAmusement(GameMsgBase msg)
    {
        GameMsg_S2C_EnterAmusementPlayer rev = (GameMsg_S2C_EnterAmusementPlayer)msg;
        // A joining player is built in a coroutine, so it may finish a few frames after the
        // message.
        MainCoroutine.mainCoroutine.StartCoroutine(AmusementData.EnterAmusementPlayer(rev.m_PlayerInfo));
    }

    private void OnPlayerQuitAmusement(GameMsgBase msg)
    {
        GameMsg_S2C_QuitAmusementPlayer rev = (GameMsg_S2C_QuitAmusementPlayer)msg;
        // The quitting player's item-use state is removed before the player. A non-zero new host
        // ID then promotes that player with the room password.
        AmusementData.RemoveItemUseState(rev.m_QuitPlayerId);
        AmusementData.QuitAmusementPlayer(rev.m_QuitPlayerId);
        if (rev.m_NewHostId != 0)
        {
            AmusementData.PromoteNewHost(rev.m_NewHostId, rev.m_Passward);
        }
    }

    private void OnChangeAmusementInfo(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeAmusementRoomInfoSuc rev = (GameMsg_S2C_ChangeAmusementRoomInfoSuc)msg;
        // Applies the new room name and password, and whether the room now has a password.
        AmusementData.ChangeAmusementRoomInfo(rev.m_NewName, rev.m_NewPwd, rev.m_HasPwd);
    }

    private void OnChangeAmusementHost(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeAmusementRoomHostSuc rev = (GameMsg_S2C_ChangeAmusementRoomHostSuc)msg;
        // The old host is dismissed before the new one is promoted, and the promotion also carries
        // the room password.
        AmusementData.DismissOldHost(rev.m_OldHostID);
        AmusementData.PromoteNewHost(rev.m_NewHostID, rev.m_RoomPwd);
    }

    private void OnBeInvitedAmusement(GameMsgBase msg)
    {
        GameMsg_S2C_AmusementInviteNotice rev = (GameMsg_S2C_AmusementInviteNotice)msg;

        // As with studio invites, a blacklisted inviter gets an automatic refusal for that room
        // ID. Any other inviter produces an invite box with room, inviter and VIP details.
        bool bIsSender = FriendData.IsInBlackList( rev.m_nInviterId );
        if ( bIsSender )
        {
            GameMsg_C2S_AmusementInviteResponse resFriend = new GameMsg_C2S_AmusementInviteResponse();
            resFriend.m_bAccept = false;
            resFriend.m_nRoomID = rev.m_nRoomID;
            NetworkMgr.SendMsg( resFriend );
        }
        else
        {
            AmusementInviteData param = new AmusementInviteData();
            param.m_RoomID = rev.m_nRoomID;
            param.m_RoomName = rev.m_strRoomName;
            param.m_RoleID = rev.m_nInviterId;
            param.m_RoleName = rev.m_strInviterName;
            param.m_IsVIP = rev.m_bIsVIP;
            param.m_VIPLevel = rev.m_nVIPLevel;
            MsgBoxData.AddMsg( MsgBoxInfoType.Message, UIFlag.UI_AmusementInvite, param, rev.m_strInviterName );
        }
    }
}
