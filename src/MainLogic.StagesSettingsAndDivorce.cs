/*
 * Handles server messages for several client features and runs the coroutines that move the player
 * between scenes. The features are lantern-stage progress, item cooldowns, player options, social
 * sharing, wedding reminders, divorce, the currency list and follower pets. Handlers cast the
 * incoming message to its concrete type and write the result into shared static stores such as
 * LanternData, PlayerSetting, DivorceData and PetData, which other UI reads. Every scene switch
 * follows the same order: show the switching screen, destroy all UI, clear cached scene
 * animations, load the scene, attach and enter its scene component, show the new UI, then hide the
 * switching screen. Nested IEnumerators are pumped by hand with MoveNext and a yield of null per
 * step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Login;
using LoveDance.Client.Network.Player;
using LoveDance.Client.Network.Lantern;
using LoveDance.Client.Network.Chat;
using LoveDance.Client.Logic.Lantern;
using LoveDance.Client.Network.Activity;
using LoveDance.Client.Network.Friend;
using LoveDance.Client.Logic;
using LoveDance.Client.Network.Social;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Common;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network.Divorce;
using LoveDance.Client.Logic.GameSetting;
using LoveDance.Client.Logic.CoolDownData;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic.Share;
using LoveDance.Client.Data.Setting;
using LoveDance.Client.Network.Wedding;
using System.Text;
using LoveDance.Client.Network.Share;
using LoveDance.Client.Logic.Activity;
using LoveDance.Client.Network.Couple;
using LoveDance.Client.Logic.Charge;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Data;
using LoveDance.Client.Network.Currency;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Network.Pet;
using LoveDance.Client.Network.RankingList;

#region ScenesLogic

public partial class MainLogic : NetMonoBehaviour
{
    #region OnPlayStage

    #region OnSkipStageSuc
    // 获取跳过关卡成功消息，更新关卡城维护数据
    void OnSkipStageSuc(GameMsgBase msg)
    {
        // A direct cast is used, so a message of any other type throws InvalidCastException here
        // instead of producing null.
        GameMsg_S2C_SkipStageSuc realMsg = (GameMsg_S2C_SkipStageSuc)msg;
        // Server totals replace the local star count and the newly activated stage rather than
        // being added to them.
        LanternData.m_StarCount = (uint)realMsg.m_AllStar;
        LanternData.m_NewActivedStage = realMsg.m_NewActivedStage;
        // The stars are written onto the stage in m_ChoosedStage, so that index must still name
        // the skipped stage when this reply arrives; an index with no stage returns null and the
        // update is skipped.
        LanternZoneStageBriefInfo stageInfo = LanternData.GetStageBriefInfoByIndex(LanternData.m_ChoosedStage);
        if (stageInfo != null)
        {
            stageInfo.m_StarGained = realMsg.m_CurStar;
        }

        // Unlocks the next stage locally; if the server index matches no known stage, nothing is
        // marked.
        LanternZoneStageBriefInfo newActivedStageInfo = LanternData.GetStageBriefInfoByIndex(realMsg.m_NewActivedStage);
        if (newActivedStageInfo != null)
        {
            newActivedStageInfo.m_IsActived = true;
        }

        LanternInstanceZoneBriefInfo newActivedZoneInfo = LanternData.GetZoneBriefInfoByIndex(realMsg.m_NewActivedZone);
        if (newActivedZoneInfo != null)
        {
            newActivedZoneInfo.m_HasActivated = true;

            // 测试需求改动，主线关卡时，直接跳到新开放的剧情
            if( LanternData.m_IsChooseMainPlot && newActivedZoneInfo.m_HasActivated)
            {
                // In main-plot mode both the best zone and the chosen zone jump to the newly
                // opened zone, so the map moves straight to it.
                LanternData.m_MyBestZone = newActivedZoneInfo.m_ZoneIndex;
                LanternData.m_ChoosedZone = newActivedZoneInfo.m_ZoneIndex;
            }
        }
        // Best zone and best stage are only raised here, never lowered. For example, with a best
        // stage of 5, a new active stage of 7 makes it 7, while a new active stage of 3 leaves it
        // at 5.
        if (LanternData.m_IsChooseMainPlot)
        {
            if (realMsg.m_NewActivedZone > LanternData.m_MyBestZone)
            {
                LanternData.m_MyBestZone = realMsg.m_NewActivedZone;
            }
            if (realMsg.m_NewActivedStage > LanternData.m_MyBestStage)
            {
                LanternData.m_MyBestStage = realMsg.m_NewActivedStage;
            }
        }
    }
    #endregion

    #region OnGetMainStageList
    // 获取主线关卡列表
    void OnGetMainStageList(GameMsgBase msg)
    {
        GameMsg_S2C_RequestMainStageListRes realMsg = (GameMsg_S2C_RequestMainStageListRes)msg;
        // Main-stage pictures and zones replace whatever list was held before.
        LanternData.m_ListMainStagePicName = realMsg.m_MainPicNameList;
        LanternData.m_InstanceZoneList = realMsg.m_MainStageList;        
    }
    #endregion

    #region OnGetThemedStageList
    // 获取专题关卡列表
    void OnGetThemedStageList(GameMsgBase msg)
    {
        GameMsg_S2C_RequestThemedStageListRes realMsg = (GameMsg_S2C_RequestThemedStageListRes)msg;
        LanternData.m_ListThemedStagePicName = realMsg.m_ThemedPicNameList;
        // Writes to the same m_InstanceZoneList as the main-stage handler, so the zone list
        // reflects whichever of the two replies arrived last.
        LanternData.m_InstanceZoneList = realMsg.m_ThemedStageList;        
    }
    #endregion

    #region RefreshFriendInviteInfo
    // 刷新剩余邀请次数和已被邀请好友列表
    void OnRefreshFriendInviteInfo(GameMsgBase msg)
    {
        GameMsg_S2C_RefreshFriendInviteInfo realMsg = (GameMsg_S2C_RefreshFriendInviteInfo)msg;
        // Remaining invite count and the friend ID list are handed to LanternData, which does the
        // refresh.
        LanternData.RefreshFriendInviteInfo(realMsg.m_nInviteCount, realMsg.m_ListInvalidFriendID);
    }
    #endregion

    #endregion

    #region 灯笼拼图数据
    // 兑换碎片奖励成功
    void OnExchangePieceRewardSuc(GameMsgBase msg)
    {
        GameMsg_S2C_ExchangePieceRewardSuc realMsg = (GameMsg_S2C_ExchangePieceRewardSuc)msg;
        // The reward slot named by m_RewardIndex is reset using the piece count the server
        // reports.
        LanternData.ResetLanternPieceInfoByIndex( realMsg.m_RewardIndex,realMsg.m_PieceCount);        
    }
    #endregion

    #region Scene

    /// <summary>
    /// Optional incubationRoomInfo is passed untouched to PetScene.PlayerEnterScene;
    /// OnGetPetEnterIncubationRoomRes supplies its own reply here. Because inner iterators are
    /// advanced by MoveNext and this coroutine yields null, each inner step costs one frame and any
    /// wait object they yield is dropped rather than honoured by Unity.
    /// </summary>
    public static IEnumerator SwitchToPetWorld( GameMsgBase incubationRoomInfo = null )
    {
        IEnumerator itor = SwitchingControl.ShowSwitching();
        while (itor.MoveNext())
            yield return null;      
        // Teardown happens only after the switching screen is fully shown, so the old UI and
        // animations are removed while the view is covered.
        UIMgr.DestoryAllUI();
        AnimationLoader.ClearRoomSceneAnimation();
        AnimationLoader.ClearStageSceneAnimation();
        AnimationLoader.ClearStudioSceneAnimation();
        AnimationLoader.ClearGuideSceneAnimation();
        itor = SceneLoader.LoadStageScene("pet_room");
        while (itor.MoveNext())
            yield return null;
        if (CSceneBehaviour.Current != null)
        {
            // The scene component is attached only after LoadStageScene completes, so it lands on
            // the newly loaded scene's object.
            PetScene curScene = CSceneBehaviour.Current.gameObject.AddComponent<PetScene>();            
            if (curScene != null)
            {
                itor = curScene.PlayerEnterScene(true, incubationRoomInfo);
                while (itor.MoveNext())
                    yield return null;
            }
            else
                Debug.LogError("MainLogic SwitchToPetWorld, PetScene can not be null");
        }
        else
            Debug.LogError("MainLogic SwitchToPetWorld, Current Scene can not be null");
        //如果是首次进入宠物界面，需要播放引导
        if (!PetGuideData.CheckPetGuideFinish())
        {
            itor = UIMgr.ShowUIAsync(UIFlag.UI_PetGuide);
            while (itor.MoveNext())
                yield return null;
        }
        itor = UIMgr.ShowUIAsync(UIFlag.UI_PetRoom);
        while (itor.MoveNext())
            yield return null;
        // Hiding the switching screen last keeps the loading cover up until the pet room UI has
        // finished opening.
        SwitchingControl.HideSwitching();
    }

    /// <summary>
    /// Follows the same switch order as the pet world, loading the lantern map scene and the
    /// lantern world UI.
    /// </summary>
    public static IEnumerator SwitchToLanternWorld()
    {
        IEnumerator itor = SwitchingControl.ShowSwitching();
        while (itor.MoveNext())
            yield return null;

        UIMgr.DestoryAllUI();
        AnimationLoader.ClearRoomSceneAnimation();
        AnimationLoader.ClearStageSceneAnimation();
        AnimationLoader.ClearStudioSceneAnimation();
        AnimationLoader.ClearGuideSceneAnimation();

        itor = SceneLoader.LoadStageScene("map_of_Lantern");
        while (itor.MoveNext())
            yield return null;   
     
        LanternScene curScene = null;
        if (CSceneBehaviour.Current != null)
        {
            curScene = CSceneBehaviour.Current.gameObject.AddComponent<LanternScene>();
            // Entry is triggered through SendMessage, which returns immediately, so the lantern UI
            // is shown without waiting for any entry work. RequireReceiver makes Unity log an
            // error if no component has PlayerEnterScene.
            curScene.gameObject.SendMessage("PlayerEnterScene", true, SendMessageOptions.RequireReceiver);            
        }
        itor = UIMgr.ShowUIAsync(UIFlag.UI_LanternWorld);
        while (itor.MoveNext())
            yield return null;
        SwitchingControl.HideSwitching();
    }

    /// <summary>
    /// Raw stage bytes are passed unchanged to UIMgr.LoadMatch. The match flags are set before
    /// waiting so other room code sees the player as in a match rather than in the equip screen.
    /// </summary>
    IEnumerator LanternToMatch(byte[] stageInfo)
    {
        IEnumerator itor = null;
        // 停止背景音乐播放
        MediaPlayerControl.StopMusic();
        Loading_StageCtrl.ShowStageLoading(true);        
        RoomData.HasInMatch = true;
        RoomData.HasInEquip = false;
        // Polls once per frame until room creation ends; if IsCreatingRoom never clears, the
        // loading screen stays up and the match never loads.
        while(RoomData.IsCreatingRoom)
            yield return null;

        UIMgr.DestoryAllUI();        
        itor = RoomData.CreateAllRoomPlayer();
        while (itor.MoveNext())
            yield return null;
        // Sent after all room players exist and before the match UI is loaded.
        RequestProgressMsg(10);
        itor = UIMgr.LoadMatch(stageInfo);
        while (itor.MoveNext())
            yield return null;
        // The stage loading screen is hidden only after LoadMatch has fully run.
        Loading_StageCtrl.ShowStageLoading(false);
    }

    #endregion

    #region OnGetCoolDown
    void OnGetCoolDown(GameMsgBase msg)
    {
        // With the as cast, a message of another type becomes null and the next line throws
        // NullReferenceException.
        GameMsg_S2C_GetCoolDown coolDown = msg as GameMsg_S2C_GetCoolDown;
        // The full cooldown list from the server goes to CoolDownData, while OnUpdateCoolDown
        // passes only a single item's cooldown.
        CoolDownData.SerializeCoolDownData(coolDown.m_ListCoolDownData);
    }
    #endregion

    #region OnUpdateCoolDown
    void OnUpdateCoolDown(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateCoolDown coolDown = msg as GameMsg_S2C_UpdateCoolDown;
        CoolDownData.UpdateCoolDown(coolDown.m_ItemCoolDown);
    }
    #endregion
    #region OnGetPlayerSettingSuc
    void OnGetPlayerSettingSuc(GameMsgBase msg)
    {
        GameMSG_S2C_SendPlayerSetting setting = msg as GameMSG_S2C_SendPlayerSetting;
        // Cleared first so options missing from the new message do not linger. Inside the loop, a
        // repeated key overwrites the earlier value instead of Add throwing.
        PlayerSetting.m_SomePlayerSetting.Clear();
        foreach (var item in setting.m_data.m_SomePlayerSetting)
        {
            byte setType = item.Key;
            byte state = item.Value;
            if (PlayerSetting.m_SomePlayerSetting.ContainsKey(setType))
            {
                PlayerSetting.m_SomePlayerSetting[setType] = state;
            }
            else
            {
                PlayerSetting.m_SomePlayerSetting.Add(setType, state);
            }
        } 
    }
    
    #endregion

    #region OnOptionSettingSuc
    void OnOptionSettingSuc(GameMsgBase msg)
    {
        GameMSG_S2C_OptionSettingSuc retMsg = (GameMSG_S2C_OptionSettingSuc)msg;
        if (retMsg != null)
        {
            // Only AcceptInviteRoom and LBS are applied, and only when the key already exists from
            // OnGetPlayerSettingSuc. A missing key is not added, and every other option value is
            // ignored.
            GameSettingType optionType = (GameSettingType)retMsg.m_nOption;
            switch (optionType)
            {
                case GameSettingType.AcceptInviteRoom:
                    if (PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)GameSettingType.AcceptInviteRoom))
                    {
                        PlayerSetting.m_SomePlayerSetting[(byte)GameSettingType.AcceptInviteRoom] = retMsg.m_bState;
                    }
                    break;
                case GameSettingType.LBS:
                    if (PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)GameSettingType.LBS))
                    {
                        PlayerSetting.m_SomePlayerSetting[(byte)GameSettingType.LBS] = retMsg.m_bState;
                    }
                    break;
                default:
                    break;
            }
        }
    }
    #endregion    


    void OnRoleLoginRes(GameMsgBase msg)
    {
        GameMsg_LoginResult retMsg = (GameMsg_LoginResult)msg;
        // A result of 0 opens the loading screen; any other result is left to other handlers.
        if (retMsg.nResult == 0)
        {
            LoadingControl.ShowLoading(true);          
        }
    }

    #region OnShareSuc
    /// <summary>
    /// Share成功后的回调函数
    /// </summary>
    /// <param name="uiFlag">消息</param>
    void OnShareSuc(string uiFlag)
    {
        // uiFlag is expected as "number&text". For example, "3&abc" gives uiNumValue 3 and text
        // "abc". Strings with fewer than two parts do nothing, and parts after the second are
        // ignored.
        int uiNumValue = 0;
        string[] uiArray = uiFlag.Split(new char[] { '&' });
        if (uiArray.Length >= 2)
        {
            // A failed parse leaves 0, which skips both broadcasts below, but the server share
            // message can still be sent.
            int.TryParse(uiArray[0], out uiNumValue);
            // Whether to notify the server depends only on the share state stored for
            // ShareUIFlag.None, not on which UI did the sharing.
            bool isCanShare = ShareData.GetShareState(ShareUIFlag.None);
            if (isCanShare)
            {
                GameMsg_C2S_SocialShare msg = new GameMsg_C2S_SocialShare();
                NetworkMgr.SendMsg(msg);
            }
            if (uiNumValue != 0)
            {
                // DONT_REQUIRE_LISTENER lets these broadcasts go out with no subscriber without
                // raising an error; the second one counts toward the daily social-share quest.
                Messenger<ShareUIFlag, string>.Broadcast("ShareSuc", (ShareUIFlag)uiNumValue, uiArray[1], MessengerMode.DONT_REQUIRE_LISTENER);
                Messenger<uint>.Broadcast("QuestFunction", (uint)Envi.DailyQuestClickType.SocialShare, MessengerMode.DONT_REQUIRE_LISTENER);
            }
        }
    }

    /// <summary>
    /// 运营活动Share成功后的回调函数
    /// </summary>
    /// <param name="uiFlag">消息</param>
    public static void ShareSuc(string uiFlag)
    {
        // Static entry point that forwards to the live MainLogic instance; calls made when
        // s_MainLogic is null are dropped.
        if (s_MainLogic != null)
        {
            s_MainLogic.OnShareSuc(uiFlag);
        }
    }
    #endregion

    #region 分享
    void OnSocialShare(GameMsgBase msg)
    {
        GameMsg_S2C_SocialShare reqMsg = msg as GameMsg_S2C_SocialShare;
        // The server-supplied tip is shown in a yes box with no callback.
        GameExitControl.ShowYesBox(reqMsg.m_strTip, null);
    }

    void OnActivitySocialShare(GameMsgBase msg)
    {
        GameMsg_S2C_ActivitySocialShare reqMsg = msg as GameMsg_S2C_ActivitySocialShare;
        // The UI flag decides the reward window: Mall uses the mall-share title and only the first
        // reward entry's items, while Studio passes the whole reward list to the VIP reward
        // window.
        ShareUIFlag shareFlag = (ShareUIFlag)reqMsg.m_nUIFlag;
        if (shareFlag == ShareUIFlag.Mall)
        {   //  商城分享获奖
            CMallShareActivity mallShare = AllActivityData.m_MallShareActivitiInfo.m_MallShareInfo;
            RewardWndParam param = new RewardWndParam();
            param.m_type = RewardWndType.ShareReward;
            param.m_str = mallShare.m_strTitle;
            // An empty reward list leaves param.m_rewards unset, and the window still opens.
            if (reqMsg.m_ListStudioReward.Count > 0)
            {
                param.m_rewards = reqMsg.m_ListStudioReward[0].m_ListRewardItems; 
            }            
            UIMgr.ShowUISync(UIFlag.UI_Reward,param);
        }
        else if (shareFlag == ShareUIFlag.Studio)
        {   //  秀场分享获奖
            string titleStr = SystemTips.GetTipsContent("RewardWithVip_Title");
            string contentStr = SystemTips.GetTipsContent("RewardWithVip_Content");
            byte vipAdditionFlag = 1;
            RewardWithVipWndParam param = new RewardWithVipWndParam(titleStr, contentStr, vipAdditionFlag);
            param.SetReward(reqMsg.m_ListStudioReward);
            UIMgr.ShowUISync(UIFlag.UI_RewardWithVip, param);
        }
        else
        {
            Debug.LogWarning("Can not get ShareUIFlag," + shareFlag);
        }      
    }

    void OnActivitySocialShareFirst(GameMsgBase msg)
    {
        GameMsg_S2C_CanSocialShareFirst reqMsg = msg as GameMsg_S2C_CanSocialShareFirst;
        // 更新分享状态信息
        ShareData.UpdateShareState(reqMsg);

        if (reqMsg.m_nUIFlag == (int)ShareUIFlag.Mall)
        {   //  个性商城分享活动
            AllActivityData.m_MallShareActivitiInfo.m_IsOpenShare = reqMsg.m_bCanDoFirstShare;
            AllActivityData.m_MallShareActivitiInfo.m_MallShareInfo.m_strActionName = reqMsg.m_sActivityName;
            return;       
        }
        if (reqMsg.m_nUIFlag == (int)ShareUIFlag.Studio)
        {   //  走秀场行头分享活动
            AllActivityData.m_StudioShareActivitiInfo.m_IsOpenShare = reqMsg.m_bCanDoFirstShare;
        }               
    }
    #endregion

    #region Wedding Msg
    /// <summary>
    /// 婚宴帮拆的提醒消息
    /// </summary>
    /// <param name="msg"></param>
    private void OnBlessingNotify(GameMsgBase msg)
    {
        GameMsg_S2C_BlessingNotify realMsg = msg as GameMsg_S2C_BlessingNotify;
        string msgTitle = SystemTips.GetTipsContent("FriendWeddingRemind_Title");
        // The line index is shown one-based, so an m_line of 0 is displayed as "1".
        string stips = SystemTips.GetTipsContent("FriendWeddingRemind_MSG", string.Empty, realMsg.m_FirstPeople, realMsg.m_SecondPeople, (realMsg.m_line + 1).ToString());
        TipInfo ti = new TipInfo();
        ti.tips = stips;
        ti.type = TipMsgType.FriendWeddingAlert;
        // The callback is named by the string "ShowFriendWeddingRemind", so renaming that method
        // without updating this string breaks the reminder.
        MsgBoxData.AddTipMsg(MsgBoxInfoType.Message, msgTitle, ti,this.gameObject, "ShowFriendWeddingRemind");                        
    }
    
    private void ShowFriendWeddingRemind(System.Object wndData)
    {
        // wndData must be the TipInfo queued in OnBlessingNotify; any other type throws on this
        // cast.
        string realMsg = ((TipInfo)wndData).tips;
        TipsBoxMgr.ShowOKTipsBox(realMsg,null);
    }
    #endregion

    // 退出游戏
    void QuictGame(string str)
    {
        // The string argument is ignored. Application.Quit has no effect inside the Unity editor.
        Application.Quit();
    }

    void OnReciveDivorceAction(GameMsgBase msg)
    {
        GameMsg_S2C_ReciveDivorceAction remsg = (GameMsg_S2C_ReciveDivorceAction)msg;
        // The action is recorded before the notice is raised, so the notice can read it.
        DivorceData.AddDivorceActionInfo(remsg);
        DynamicPrefabMgr.Instance.DivorceNotice.DivorceNotice();
    }

    void OnCompulsoryDivorceSuc(GameMsgBase msg)
    {
        // A completed compulsory divorce closes the divorce UI and clears divorce data, the notice
        // and the couple cache.
        UIMgr.HideUI(UIFlag.UI_Divorce);
        DivorceData.ClearDivorceData();
        DynamicPrefabMgr.Instance.DivorceNotice.DettachDivorceNotice();
        CoupleData.ClearCoupleCache();
    }

    void OnEnterDivorceAnimationSuc(GameMsgBase msg)
    {
        GameMsg_S2C_EnterDivorceAnimationSuc remsg = (GameMsg_S2C_EnterDivorceAnimationSuc)msg;
        DivorceData.SerializeDivorceAnimationData(remsg.m_DivorceRoom);
        // Animation data is stored before the scene switch starts, so it is ready when the divorce
        // scene enters. The coroutine runs on the shared MainCoroutine object rather than on this
        // component.
        MainCoroutine.mainCoroutine.StartCoroutine(SwitchToDivorce());
    }

    void OnDivorceHaveNewCouple(GameMsgBase msg)
    {
        // Unlike a compulsory divorce, this case keeps the couple cache and leaves the divorce UI
        // open.
        DivorceData.ClearDivorceData();
        DynamicPrefabMgr.Instance.DivorceNotice.DettachDivorceNotice();
    }
    
    public static IEnumerator SwitchToDivorce()
    {
        // The flag stays true for the entire switch and is cleared only at the end. If the
        // coroutine is stopped partway, it remains true.
        DivorceData.m_IsCreatingRoom = true;
        MediaPlayerControl.StopMusic();

        IEnumerator itor = SwitchingControl.ShowSwitching();
        while (itor.MoveNext())
        {
            yield return null;
        }
        UIMgr.DestoryAllUI();        
        // Wedding-out animations are also cleared here, which the pet and lantern switches do not
        // do.
        AnimationLoader.ClearGuideSceneAnimation();
        AnimationLoader.ClearRoomSceneAnimation();
        AnimationLoader.ClearStageSceneAnimation();
        AnimationLoader.ClearStudioSceneAnimation();
        AnimationLoader.ClearWeddingOutSceneAnimation();
       
        itor = SceneLoader.LoadStageScene("Divorce");
        while (itor.MoveNext())
        {
            yield return null;
        }

        DivorceScene curScene = null;
        if (CSceneBehaviour.Current != null)
        {
            curScene = CSceneBehaviour.Current.gameObject.AddComponent<DivorceScene>();
            itor = curScene.PlayerEnterScene(true);
            while (itor.MoveNext())
            {
                yield return null;
            }            
        }

        itor = UIMgr.ShowUIAsync(UIFlag.UI_DivorceAnimation);
        while (itor.MoveNext())
        {
            yield return null;
        }

        DivorceData.m_IsCreatingRoom = false;
        SwitchingControl.HideSwitching();
    }

    /// <summary>
    /// 获取允许展示货币列表
    /// </summary>
    /// <param name="msg"></param>
    void OnGetAllowCurrencyList(GameMsgBase msg)
    {
        GameMsg_S2C_AllowCurrencyList ackMsg = msg as GameMsg_S2C_AllowCurrencyList;
        if (ackMsg != null)
        {
            StringBuilder sb = new StringBuilder();
            // Each currency is followed by "-", including the last one. For example, [1, 5]
            // becomes "1-5-", and an empty list gives an empty string.
            for (int i = 0; i < ackMsg.m_ListCurrency.Count; i++)
            {
                sb.Append(ackMsg.m_ListCurrency[i]);
                sb.Append("-");
            }
            GlobalFunc.SetCurrencys(sb.ToString());
        }
        else
        {
            Debug.LogError("GameMsg_S2C_AllowCurrencyList is null");
        }
    }
    /// <summary>
    /// 接受请求离婚
    /// </summary>
    /// <param name="msg"></param>
    void OnRequestDivorceSuc(GameMsgBase msg)
    {
        GameMsg_S2C_RequestDivorceSuc sendMsg = msg as GameMsg_S2C_RequestDivorceSuc;
        // Stores the role flag from the reply in DivorceData.
        DivorceData.m_SmallRoleId = sendMsg.m_bSmallRoleId;
    }

    // 获取效果反馈
    void GetFeedbackData(string rt)
    {
        // The string argument is unused; only the show flag is set.
        GameSettingData.SetShowData(true);
    }

    // 收到充值黑名单
    void OnValidChargeDevice(GameMsgBase msg)
    {
        GameMsg_S2C_ValidChargeDevice ackMsg = msg as GameMsg_S2C_ValidChargeDevice;
        if (ackMsg != null)
        {
            // The blacklist from the server replaces the stored one.
            ChargeData.RechargeBlacklist = ackMsg.m_RechargeBlacklist;
        }
    }
    #region Pet Msg

    void OnGetPetEnterIncubationRoomRes(GameMsgBase msg)
    {
        // A direct cast is used, so the null check below catches only a null message, not a wrong
        // type.
        GameMsg_S2C_PetEnterIncubationRoomRes ackMsg = (GameMsg_S2C_PetEnterIncubationRoomRes)msg;
        if (ackMsg != null)
        {
            // On success, the whole reply is passed to SwitchToPetWorld as incubationRoomInfo; any
            // other code is only logged.
            ePetEnterIncubationRoomRes ackStatusCode = (ePetEnterIncubationRoomRes)ackMsg.m_nErrorCode;
            if (ackStatusCode == ePetEnterIncubationRoomRes.ePetEnterIncubationRoomRes_Success)
            { 
                MainCoroutine.mainCoroutine.StartCoroutine(SwitchToPetWorld(msg));
            }
            else
            {
                Debug.LogError("OnGetPetEnterIncubationRoomRes Error " + ackMsg.m_nErrorCode + "  " + (ePetEnterIncubationRoomRes)ackMsg.m_nErrorCode);
            }
        }
        else
        {
            Debug.LogError("GameMsg_S2C_PetEnterIncubationRoomRes is null !!");
        }
    }

    void OnSyncPetCommonInfo(GameMsgBase msg)
    {
    }

    /// <summary>
    /// 响应用户卸载跟随宠物
    /// 这里的卸载处理 基本不依赖于业务逻辑 
    /// 当前的处理应该算比较权宜之计方法
    /// </summary>
    void OnUnloadCarryPet(GameMsgBase msg)
    {
        GameMsg_S2C_RequestUnloadCarryPetRes ackMsg = (GameMsg_S2C_RequestUnloadCarryPetRes)msg;
        // On success, the carried-pet info is cleared and the main player's equipped pet object is
        // destroyed in a coroutine; on failure nothing changes.
        if (ackMsg.m_nErrorType == (byte)eCarryPetError.Success)
        { 
            PetData.m_PetInfoCurrentCarry = null;
            PlayerBase gtPB = CommonLogicData.MainPlayer;
            if (gtPB != null && gtPB.RoleAttr != null)
            {
                Pet gtCurPet = PetData.GetPlayerEquipedPet(gtPB.RoleAttr.RoleID);
                if (gtCurPet != null)
                {
                    MainCoroutine.mainCoroutine.StartCoroutine(PetData.DestoryPlayerPet(gtPB.RoleAttr.RoleID, gtCurPet.PetAttr.PetID));
                }
            }
        }
    }


    /// <summary>
    /// 响应用户更换跟随的宠物
    /// 这里的更换处理 基本不依赖于业务逻辑 
    /// 当前的处理应该算比较权宜之计方法
    /// </summary>
    void OnChangeCarryPet(GameMsgBase msg)
    {
        GameMsg_S2C_RequestChangeCarryPetRes ackMsg = (GameMsg_S2C_RequestChangeCarryPetRes)msg;
        if (ackMsg.m_nErrorType == (byte)eCarryPetError.Success)
        { 
            PetData.m_PetInfoCurrentCarry = ackMsg.m_NewPetInfo;
            PlayerBase gtPB = CommonLogicData.MainPlayer;
            if (gtPB != null && gtPB.RoleAttr != null)
            {
                uint gtCurRoleID = gtPB.RoleAttr.RoleID;
                string gtCurRoleName = gtPB.RoleAttr.RoleName;

                PlayerPet refreshPlayerPet = PlayerPet.CopyFrom(PetData.m_PetInfoCurrentCarry);

                // Order and boxed types must match ChangePet's unpacking: uint role ID, string
                // name, bool hasPet, PlayerPet, byte scene ID. Unboxing a value boxed as a
                // different type throws InvalidCastException.
                List<object> gtParamList = new List<object>();
                gtParamList.Add(gtCurRoleID);
                gtParamList.Add(gtCurRoleName);
                gtParamList.Add(true);
                gtParamList.Add(refreshPlayerPet);
                gtParamList.Add(ackMsg.m_nSceneID);

                // StopCoroutine by name stops only coroutines started by name, as both callers do.
                // Any earlier ChangePet run on this object is cancelled before the new one starts.
                StopCoroutine("ChangePet");
                this.StartCoroutine("ChangePet", gtParamList);
            }
        }
    }


    /// <summary>
    /// 响应自己更换了跟随宠物时的动态刷新
    /// 这里的更换处理 基本不依赖于业务逻辑 
    /// 当前的处理应该算比较权宜之计方法
    /// </summary>
    void OnSelfPetChange(GameMsgBase msg)
    {
        GameMsg_S2C_SyncSelfPetChangedInfo ackMsg = (GameMsg_S2C_SyncSelfPetChangedInfo)msg;
        // Applies the change only when the main player's equipped pet has the message's pet ID;
        // otherwise nothing is updated.
        Pet gtCurPet = PetData.GetPlayerEquipedPet(CommonLogicData.MainPlayerID);
        if (gtCurPet == null)
        {
            Debug.LogError("MainLogic OnSelfPetChange, Pet can not be null.");
        }
        else
        {
            if (gtCurPet.PetAttr.PetID == ackMsg.m_PlayerPet.m_nPetID)
            { 
                // Updates PetData's record as well as the live pet's attributes.
                PetData.UpdateCurPetInfo(ackMsg.m_PlayerPet);
                string oldPetName = gtCurPet.PetAttr.PetName;
                ushort oldEndurance = gtCurPet.PetAttr.Endurance;
                gtCurPet.PetAttr.RefreshPlayerPetData(ackMsg.m_PlayerPet);
                // Old values are kept so a changed name refreshes the label, and a changed
                // endurance switches the chat bubble type.
                if (!oldPetName.Equals(gtCurPet.PetAttr.PetName))
                {
                    gtCurPet.RefreshPetName(oldPetName);
                }
                if (oldEndurance != gtCurPet.PetAttr.Endurance)
                {
                    gtCurPet.SwitchChatBubbleWorldType();
                }
            }
        }
    }


    /// <summary>
    /// 响应别人更换了跟随宠物时的动态刷新
    /// 这里的更换处理 基本不依赖于业务逻辑 
    /// 当前的处理应该算比较权宜之计方法
    /// </summary>
    void OnOtherPetChange(GameMsgBase msg)
    {
        GameMsg_S2C_SyncPetChangedInfo ackMsg = (GameMsg_S2C_SyncPetChangedInfo)msg;
        Pet gtCurPet = PetData.GetPlayerEquipedPet(ackMsg.m_nRoleID);
        // When the player already shows this same pet, it is refreshed in place and the method
        // returns. No pet, or a different pet, is rebuilt through ChangePet instead.
        if(gtCurPet != null && gtCurPet.PetAttr.PetID == ackMsg.m_PlayerPet.m_nPetID)
        {
            string oldPetName = gtCurPet.PetAttr.PetName;
            ushort oldEndurance = gtCurPet.PetAttr.Endurance;
            gtCurPet.PetAttr.RefreshPlayerPetData(ackMsg.m_PlayerPet);
            if (!oldPetName.Equals(gtCurPet.PetAttr.PetName))
            {
                gtCurPet.RefreshPetName(oldPetName);
            }
            if (oldEndurance != gtCurPet.PetAttr.Endurance)
            {
                gtCurPet.SwitchChatBubbleWorldType();
            }
            return;
        }
        else
        {
            // The role-name slot gets the role ID's text. For example, role 1024 passes "1024".
            string gtCurRoleID = ackMsg.m_nRoleID.ToString();

            List<object> gtParamList = new List<object>();
            gtParamList.Add(ackMsg.m_nRoleID);
            gtParamList.Add(gtCurRoleID);
            gtParamList.Add(ackMsg.m_hasPet);
            gtParamList.Add(ackMsg.m_PlayerPet);
            gtParamList.Add(ackMsg.m_nSceneID);

            StopCoroutine("ChangePet");
            this.StartCoroutine("ChangePet", gtParamList);
        }
    }


    /// <summary>
    /// 在更换宠物的时候 先清理老的宠物  根据需要创建新宠物
    /// </summary>
    /// <param name="objParam"></param>
    /// <returns></returns>
    private IEnumerator ChangePet(object objParam)
    {
        // Unpacks the list built by OnChangeCarryPet or OnOtherPetChange in fixed order; a wrong
        // order or type throws InvalidCastException.
        List<object> list = (List<object>)objParam;
        uint roleID = (uint)list[0];
        string roleName = (string)list[1];
        bool hasPet = (bool)list[2];
        LoveDance.Client.Network.Pet.PlayerPet petInfo = (LoveDance.Client.Network.Pet.PlayerPet)list[3];
        byte sceneID = (byte)list[4];

        IEnumerator itor = null;
        // Any current pet is destroyed first, and that work is awaited before creating a new one.
        // If hasPet is false or petInfo is null, the coroutine ends after removal.
        Pet gtCurPet = PetData.GetPlayerEquipedPet(roleID);
        if (gtCurPet != null)
        { 
            itor = PetData.DestoryPlayerPet(roleID, gtCurPet.PetAttr.PetID);
            while (itor.MoveNext())
                yield return null;
        }

        if (hasPet && petInfo != null)
        { 
            // The logic object must exist before CreatePlayerPetPhysics builds the model on the
            // pet layer.
            PetData.CreatePlayerPetLogic(petInfo, roleID, roleName);
            itor = PetData.CreatePlayerPetPhysics(roleID, GameLayer.Pet);
            while (itor.MoveNext())
                yield return null;

            //sceneID 用来标记 目前所在的地图类型
            PlayerStyleType styleType = (PlayerStyleType)sceneID;
            switch (styleType)
            {
                case PlayerStyleType.Room:
                    RoomData.UpdatePlayerPet(roleID, styleType);
                    break;
                case PlayerStyleType.Amusement:
                    AmusementData.UpdatePlayerPet(roleID, styleType);
                    break;
                case PlayerStyleType.WeddingOut:
                    MyWeddingRoomData.UpdatePlayerPet(roleID, styleType);
                    break;
                case PlayerStyleType.World:
                    PlayerBase gtMainPlayer = CommonLogicData.MainPlayer;
                    if (gtMainPlayer != null && gtMainPlayer.RoleAttr != null && roleID == gtMainPlayer.RoleAttr.RoleID)
                    {
                        if (LobbyUI_Ctrl.lobbycontrol != null)
                        {
                            LobbyUI_Ctrl.lobbycontrol.ShowPet();
                        }
                    }
                    break;
                default:
                    Debug.LogError("UnProcess ChangePet PlayerStyleType =" + styleType);
                    break;
            }
        }
    }


    /// <summary>
    /// 响应用户对宠物沿革的修改
    /// 这里的修改处理 基本不依赖于业务逻辑 
    /// 当前的处理应该算比较权宜之计方法
    /// </summary>
    void OnChangePetName(GameMsgBase msg)
    {
        GameMsg_S2C_RequestChangePetNameRes ackMsg = (GameMsg_S2C_RequestChangePetNameRes)msg;
        // Only acts on success when the renamed pet is the currently carried one; renames of other
        // pets are not applied here.
        if (ackMsg.m_nErrorType == (byte)eChangePetNameError.Success && ackMsg.m_nChangeNamePetID == PetData.CurrentCarryPetID)
        { 
            if (PetData.m_PetInfoCurrentCarry != null)
            {
                // Updates both the cached carried-pet info and the live pet's name label.
                PetData.m_PetInfoCurrentCarry.m_strPetNickname = ackMsg.m_strNewPetName;
            }
            if (CommonLogicData.MainPlayer != null && CommonLogicData.MainPlayer.RoleAttr != null)
            {
                Pet gtCurPet = PetData.GetPlayerEquipedPet(CommonLogicData.MainPlayer.RoleAttr.RoleID);
                if (gtCurPet != null && gtCurPet.PetAttr != null)
                {
                    gtCurPet.RefreshPetName(ackMsg.m_strNewPetName);
                }
            }
        }
    }
    #endregion
}

#endregion
