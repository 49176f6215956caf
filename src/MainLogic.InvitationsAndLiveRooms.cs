/*
 * Server replies and native callbacks that MainLogic handles for amusement scenes, time eggs,
 * recruiting, dance groups, live rooms and auditions. Each handler turns one message into updates
 * of a static data holder, a window or a tips box. While AmusementData.m_IsCreatingRoom is true,
 * amusement actions go into m_ActionList and events into m_EventDic instead of being played.
 * Otherwise they act on the scene at once. Time eggs take two steps: a scene state change plays
 * first, and its OnFinished callback then sends the close request or opens the reward window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.Friend;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Logic.TimeEgg;
using LoveDance.Client.Logic.VIP;
using UnityEngine;
using LoveDance.Client.Network;
using LoveDance.Client.Common;
using Object = UnityEngine.Object;
using LoveDance.Client.Network.Chat;
using LoveDance.Client.Logic;
using LoveDance.Client.Network.Login;
using LoveDance.Client.Logic.Amusement;

public partial class MainLogic : NetMonoBehaviour
{
    private void OnResponseInvitFail(GameMsgBase msg)
    {
        LoveDance.Client.Network.Amusement.GameMsg_S2C_AmusementInviteResponseFail s = (LoveDance.Client.Network.Amusement.GameMsg_S2C_AmusementInviteResponseFail)msg;
        // The server's error string is used as a SystemTips key, as in the other fail handlers
        // here.
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(s.m_strError));
    }
    private void OnDoActionSuc(GameMsgBase msg)
    {
        LoveDance.Client.Network.Amusement.GameMsg_S2C_DoAmusementActionSuc s = (LoveDance.Client.Network.Amusement.GameMsg_S2C_DoAmusementActionSuc)msg;
        // Dispatches on the action type byte. Each branch casts m_Param to the parameter class for
        // that type, so a type and param that disagree throw InvalidCastException.
        if (s.m_ActionType == (byte)Amusement_ActionType.Action_DoPose)
        {
            LoveDance.Client.Network.Amusement.AmusementActionParam_Pose p = (LoveDance.Client.Network.Amusement.AmusementActionParam_Pose)s.m_Param;
            // While the room is still being created, the pose is queued with the other actions
            // instead of being played.
            if (AmusementData.m_IsCreatingRoom == true)
            {
                AmusementData.m_ActionList.Add(p);
            }
            else
            {
                AmusementData.DoActionPose(p.m_RoleID, p.m_PoseAniID);
            }
        }
        else if (s.m_ActionType == (byte)Amusement_ActionType.Action_StopPose)
        {
            LoveDance.Client.Network.Amusement.AmusementActionParam_StopPose p = (LoveDance.Client.Network.Amusement.AmusementActionParam_StopPose)s.m_Param;
            if (AmusementData.m_IsCreatingRoom == true)
            {
                AmusementData.m_ActionList.Add(p);
            }
            else
            {
                AmusementData.StopActionPose(p.m_RoleID);
            }
        }
        else if (s.m_ActionType == (byte)Amusement_ActionType.Action_UseItem)
        {
            LoveDance.Client.Network.Amusement.AmusementActionParam_UseItem p = (LoveDance.Client.Network.Amusement.AmusementActionParam_UseItem)s.m_Param;

            // Recorded before the creating check, so the item-use state is current whether the
            // action is queued or played.
            AmusementData.RecordItemUseState(p.m_RoleID, p.m_ItemIndex);

            if (AmusementData.m_IsCreatingRoom == true)
            {
                AmusementData.m_ActionList.Add(p);
            }
            else
            {
                AmusementData.DoActionUseItem(p.m_RoleID, p.m_ItemIndex, p.m_PartnerType, p.m_Duration, p.m_bIsInviter);
                // The cost is taken only when the action is played here, not when it is queued.
                TimeEggData.SerializeCost(p.mListCost);
            }
        }
        else if (s.m_ActionType == (byte)Amusement_ActionType.Action_StopUseItem)
        {
            LoveDance.Client.Network.Amusement.AmusementActionParam_StopUseItem p = (LoveDance.Client.Network.Amusement.AmusementActionParam_StopUseItem)s.m_Param;
            AmusementData.RemoveItemUseState(p.m_RoleID);
            if (AmusementData.m_IsCreatingRoom == true)
            {
                AmusementData.m_ActionList.Add(p);
            }
            else
            {
                AmusementData.StopActionUseItem(p.m_RoleID);
            }
        }
        else if (s.m_ActionType == (byte)Amusement_ActionType.Action_SendInvit)
        {
            LoveDance.Client.Network.Amusement.AmusementActionParam_GetRequest p = (LoveDance.Client.Network.Amusement.AmusementActionParam_GetRequest)s.m_Param;

            // A request from a blacklisted role is never shown; RefuseBlackInAmusement declines it
            // three seconds later.
            bool result = FriendData.IsInBlackList(p.m_RoleID);
            if (result)
            {
                StartCoroutine(RefuseBlackInAmusement(p));
            }
            else
            {
                // Otherwise the request is queued as a message box that opens the invite window,
                // with the request as its data and the sender's name.
                MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.UI_AmusementInviteDevice, p, p.m_RoleName);
            }
        }
        else if (s.m_ActionType == (byte)Amusement_ActionType.Action_TimeEgg)
        {
            LoveDance.Client.Network.Amusement.AmusementActionParam_GetTimeEggGiftList p = (LoveDance.Client.Network.Amusement.AmusementActionParam_GetTimeEggGiftList)s.m_Param;
            TimeEggData.SerilaizeGift(p);
        }
        else if (s.m_ActionType == (byte)Amusement_ActionType.Action_CreateTimeEggEnd)
        {
            // Finds who else is on the item the main player uses, and only the first mate counts.
            // With no mate, nothing happens and no close request is sent.
            List<uint> mateIDs = AmusementData.GetOtherPlayerOnItem(AmusementData.m_MeItemIndex, AmusementData.m_MeInfo.m_RoleId);
            if (mateIDs.Count > 0)
            {
                uint mateID = mateIDs[0];
                AmusePartnerType partnerType = AmusePartnerType.None;
                // The partner type is Lover only when the first mate is the main player's couple;
                // otherwise it stays None.
                if (CoupleData.m_MyCoupleInfo != null && CoupleData.m_MyCoupleInfo.m_CoupleRoleId == mateID)
                {
                    partnerType = AmusePartnerType.Lover;
                }
                // Plays the Create state. When it finishes, OnCreateTimeEggEnd sends the stop-use
                // request.
                AmusementData.DoActionChangeState(AmusementData.m_MeInfo.m_RoleId, AmusementData.m_MeItemIndex, (byte)partnerType, 0, AmuseActionState.Create, new SceneBehaviourParam.OnFinished(OnCreateTimeEggEnd));
            }
        }
        else if (s.m_ActionType == (byte)Amusement_ActionType.Action_OpenTimeEgg)
        {
            LoveDance.Client.Network.Amusement.AmusementActionParam_OpenTimeEgg p = (LoveDance.Client.Network.Amusement.AmusementActionParam_OpenTimeEgg)s.m_Param;

            // Check Target
            if (LoveDance.Client.Logic.CommonLogicData.IsMainPlayer(p.m_nSelfID))
            {
                // One open type shows the reward at once. The other first plays the Open state
                // with p passed along, and OnShowTimeEggReward receives p when that finishes.
                if (p.m_bOpenType == (byte)OpenEggType.OpenEgg_IQ_PH)
                {
                    OnShowTimeEggReward(p);
                }
                else if (p.m_bOpenType == (byte)OpenEggType.OpenEgg_IQ)
                {
                    List<uint> mateIDs = AmusementData.GetOtherPlayerOnItem(AmusementData.m_MeItemIndex, p.m_nSelfID);
                    // With no mate on the item, the reward is never shown for this open type.
                    if (mateIDs.Count > 0)
                    {
                        uint mateID = mateIDs[0];
                        AmusePartnerType partnerType = AmusePartnerType.None;
                        if (CoupleData.m_MyCoupleInfo != null && CoupleData.m_MyCoupleInfo.m_CoupleRoleId == mateID)
                        {
                            partnerType = AmusePartnerType.Lover;
                        }
                        AmusementData.DoActionChangeState(p.m_nSelfID, AmusementData.m_MeItemIndex
                            , (byte)partnerType, 0, AmuseActionState.Open, new SceneBehaviourParam.OnFinished(OnShowTimeEggReward), p);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Waits three seconds, then sends a refusal: a Response action with m_Accept false that echoes
    /// the requester's role ID and item index.
    /// </summary>
    IEnumerator RefuseBlackInAmusement(LoveDance.Client.Network.Amusement.AmusementActionParam_GetRequest param)
    {
        yield return new WaitForSeconds(3);

        LoveDance.Client.Network.Amusement.AmusementActionParam_Response responseParam = new LoveDance.Client.Network.Amusement.AmusementActionParam_Response();
        responseParam.m_Accept = false;
        responseParam.m_RoleID = param.m_RoleID;
        responseParam.m_ItemIndex = param.m_ItemIndex;
        LoveDance.Client.Network.NetworkMgr.SendMsg(new LoveDance.Client.Network.Amusement.GameMsg_C2S_DoAmusementAction()
        {
            m_ActionType = (byte)responseParam.ActionType,
            m_Param = responseParam
        });
    }
    /// <summary>
    /// The object from the finished callback is not used. The stop-use param is sent with its
    /// default field values.
    /// </summary>
    private void OnCreateTimeEggEnd(object o)
    {
        LoveDance.Client.Network.Amusement.AmusementActionParam_StopUseItem closeParam = new LoveDance.Client.Network.Amusement.AmusementActionParam_StopUseItem();
        LoveDance.Client.Network.NetworkMgr.SendMsg(new LoveDance.Client.Network.Amusement.GameMsg_C2S_DoAmusementAction()
        {
            m_ActionType = (byte)closeParam.ActionType,
            m_Param = closeParam,
        });
    }
    /// <summary>
    /// Reached either directly or as the OnFinished callback with the open-egg param. A non-empty
    /// message opens the message window with the param; an empty one builds the reward window
    /// instead.
    /// </summary>
    private void OnShowTimeEggReward(object o)
    {
        LoveDance.Client.Network.Amusement.AmusementActionParam_OpenTimeEgg p = (LoveDance.Client.Network.Amusement.AmusementActionParam_OpenTimeEgg)o;
        if (p.m_strWords.Length > 0)
        {
            UIMgr.ShowUISync(UIFlag.UI_TimeEggMessage, p);
        }
        else
        {
            TimeEggRewardWndParam reward = new TimeEggRewardWndParam();
            if (null != p)
            {
                reward.m_type = (OpenEggType)p.m_bOpenType;
                reward.m_str = p.m_strPartnerName;
                // The money shown is the sum of both parts; for example, extra 50 plus fixed 100
                // gives 150.
                reward.m_money = p.m_nExtraMoneyReward + p.m_nFixedMoneyReward;
                reward.m_CoupleId = p.m_nPartnerID;

                // Fixed rewards go into m_rewards before extra ones, while gift rewards go into
                // m_extraRewards.
                for (int i = 0; i < p.m_listFixedReward.Count; ++i)
                {
                    reward.m_rewards.Add(p.m_listFixedReward[i]);
                }
                for (int i = 0; i < p.m_listExtraReward.Count; ++i)
                {
                    reward.m_rewards.Add(p.m_listExtraReward[i]);
                }
                for (int i = 0; i < p.m_listGiftReward.Count; ++i)
                {
                    reward.m_extraRewards.Add(p.m_listGiftReward[i]);
                }
            }
            UIMgr.ShowUISync(UIFlag.UI_TimeEggReward, reward);
        }

    }
    private void OnAmusementEvent(GameMsgBase msg)
    {
        LoveDance.Client.Network.Amusement.GameMsg_S2C_AmusementEventNotic s = (LoveDance.Client.Network.Amusement.GameMsg_S2C_AmusementEventNotic)msg;
        // During room creation only the latest param per event ID is kept; a repeated ID
        // overwrites the earlier one.
        if (AmusementData.m_IsCreatingRoom == true)
        {
            if (AmusementData.m_EventDic.ContainsKey(s.m_EventID))
            {
                AmusementData.m_EventDic[s.m_EventID] = s.m_Param;
            }
            else
            {
                AmusementData.m_EventDic.Add(s.m_EventID, s.m_Param);
            }
        }
        else
        {
            if (CSceneBehaviour.Current != null)
            {
                // Delivered by name to the current scene. DontRequireReceiver keeps a scene
                // without SetAmusementEvent from raising an error, and with no current scene the
                // event is dropped.
                CSceneBehaviour.Current.SendMessage("SetAmusementEvent", s.m_Param, UnityEngine.SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    private void OnBindInvitationInfoSuc(GameMsgBase bMsg)
    {
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Recruit_InviteeRewardContent"));
    }

    private void OnBindInvitationInfoFail(GameMsgBase bMsg)
    {
        LoveDance.Client.Network.Activity.GameMsg_S2C_BindInvitationCodeFail msg = (LoveDance.Client.Network.Activity.GameMsg_S2C_BindInvitationCodeFail)bMsg;
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(msg.m_strError));
    }

    private void OnGetInvitationInfoSuc(GameMsgBase bMsg)
    {
        LoveDance.Client.Network.Activity.GameMsg_S2C_GetInvitationInviterInfoSuc msg = (LoveDance.Client.Network.Activity.GameMsg_S2C_GetInvitationInviterInfoSuc)bMsg;
        LoveDance.Client.Logic.Activity.RecruitData.SerializableRecruit(msg);
        UIMgr.ShowUISync(UIFlag.UI_Recruit, null);
    }

    private void OnGetInvitationInfoFail(GameMsgBase bMsg)
    {
        LoveDance.Client.Network.Activity.GameMsg_S2C_GetInvitationInviterInfoFail msg = (LoveDance.Client.Network.Activity.GameMsg_S2C_GetInvitationInviterInfoFail)bMsg;
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(msg.m_strError));
    }

    private void OnGetInvitationRewardSuc(GameMsgBase bMsg)
    {
        LoveDance.Client.Network.Activity.GameMsg_S2C_GetInvitationInviterRewardSuc msg = (LoveDance.Client.Network.Activity.GameMsg_S2C_GetInvitationInviterRewardSuc)bMsg;
        LoveDance.Client.Logic.Activity.RecruitRewardType rewardType = (LoveDance.Client.Logic.Activity.RecruitRewardType)msg.m_nType;
        // Marks that reward, keyed by its type and level, as taken before showing the tip.
        LoveDance.Client.Logic.Activity.RecruitData.UpdateRewardInfo(rewardType, msg.m_nLevel, RecruitRewardFlag.HaveReward); 
        if (rewardType == LoveDance.Client.Logic.Activity.RecruitRewardType.Recruit_Accumulate)
        {
            // The accumulate and cycle cases differ only in their tips key. The first argument
            // slot is left empty and the count fills the second.
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Recruit_InviteRewardContent_Accumulate", new string[] { string.Empty, msg.m_Cmulation.ToString() }));
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Recruit_InviteRewardContent_Cycle", new string[] { string.Empty, msg.m_Cmulation.ToString() }));
        }
    }

    private void OnGetInvitationRewardFail(GameMsgBase bMsg)
    {
        LoveDance.Client.Network.Activity.GameMsg_S2C_GetInvitationInviterRewardFail msg = (LoveDance.Client.Network.Activity.GameMsg_S2C_GetInvitationInviterRewardFail)bMsg;
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(msg.m_strError));
    }

    private void OnUpgradeInstanller(GameMsgBase msg)
    {
        // Only the yes answer has a callback, which starts the package download.
        GameExitControl.ShowYesNoBox(SystemTips.GetTipsContent("UpdateResource_DownTips", new string[] { string.Empty, GlobalValue.PackageSize }), OnDownPackageCallBk);
    }

    private void OnDownPackageCallBk()
    {
        GlobalFunc.ShowDownloadPackage();
    }

    private void OnGetBlackList(GameMsgBase msg)
    {
        LoveDance.Client.Network.Friend.GameMsg_S2C_BlackList bMsg = msg as LoveDance.Client.Network.Friend.GameMsg_S2C_BlackList;
        for (int i = 0; i < bMsg.m_BlackList.Count; ++i)
        {
            FriendData.AddBlackList(bMsg.m_BlackList[i]);
        }

        // Raised only after every entry has been added, so anything reading the flag sees the full
        // blacklist.
        hasRecBlackData = true;
    }

    private void OnGetMyDanceGroupInfo(GameMsgBase msg)
    {
        LoveDance.Client.Network.DanceGroup.GameMsg_S2C_DanceGroupInfo bMsg = msg as LoveDance.Client.Network.DanceGroup.GameMsg_S2C_DanceGroupInfo;
        // The coroutine waits for the main player before it stores the group info.
        MainCoroutine.mainCoroutine.StartCoroutine(_InitMyDanceGroupInfo(bMsg));
    }

    private void OnSelectDanceGroupTuanhui(GameMsgBase msg)
    {
        MyDanceGroupData.SerializeDanceGroupTuanhuiLockState(msg);
    }

    private void OnUnlockDanceGroupTuanhui(GameMsgBase msg)
    {
        MyDanceGroupData.SerializeDanceGroupTuanhuiUnlock(msg);
    }

    private void OnDanceGroupActivityStarGetInfo(GameMsgBase msg)
    {
        MyDanceGroupData.SerializeDanceGroupActivityInfo(msg);
    }

    private void OnDanceGroupAcitivityAddPower(GameMsgBase msg)
    {
        MyDanceGroupData.SerializeDanceGroupActivityAddPower(msg);
    }

    private void DanceGroupActivityAddPowerNotify(GameMsgBase msg)
    {
        LoveDance.Client.Network.DanceGroup.GameMsg_S2C_DanceGroupActivityStarAddPowerNotify notify = (LoveDance.Client.Network.DanceGroup.GameMsg_S2C_DanceGroupActivityStarAddPowerNotify)msg;

        // Star level and power are updated in place, with no full refresh of m_activityInfo.
        MyDanceGroupData.m_activityInfo.m_nStarLevel = notify.m_nStarLevel;
        MyDanceGroupData.m_activityInfo.m_nCurrentPowerValue = notify.m_nCurrentValue;
    }

    private void DanceGroupActivityStarOpenPacketResult(GameMsgBase msg)
    {
        LoveDance.Client.Network.DanceGroup.GameMsg_S2C_DanceGroupActivityStarOpenPacketResult result = (LoveDance.Client.Network.DanceGroup.GameMsg_S2C_DanceGroupActivityStarOpenPacketResult)msg;

        // Appends the star level of the opened packet; a level opened again is added again.
        MyDanceGroupData.m_activityInfo.m_openPacketList.Add(result.m_nStarLevel);
    }

    private void DanceGroupGetRecordsResult(GameMsgBase msg)
    {
        LoveDance.Client.Network.DanceGroup.GameMsg_S2C_DanceGroupGetRecrodsResult result = (LoveDance.Client.Network.DanceGroup.GameMsg_S2C_DanceGroupGetRecrodsResult)msg;

        MyDanceGroupData.SerializeDanceGroupRecords(result.m_recordList);
    }

    private void DanceGroupAddRecordsNotify(GameMsgBase msg)
    {
        MyDanceGroupData.AddRecord(msg);
    }

    private void DanceGroupChangeDayNotify(GameMsgBase msg)
    {
        LoveDance.Client.Network.DanceGroup.GameMsg_S2C_DanceGroupChangeDayNotify change = (LoveDance.Client.Network.DanceGroup.GameMsg_S2C_DanceGroupChangeDayNotify)msg;

        // A day change replaces the records through the same call as a full records reply.
        MyDanceGroupData.SerializeDanceGroupRecords(change.m_recordList);
    }

    IEnumerator _InitMyDanceGroupInfo(LoveDance.Client.Network.DanceGroup.GameMsg_S2C_DanceGroupInfo msg)
    {
        // Polls once per frame until the main player exists, then stores the group and raises the
        // flag. Without a main player the coroutine never finishes.
        while (CommonLogicData.MainPlayer == null)
        {
            yield return null;
        }
        MyDanceGroupData.SerializeMyDanceGroup(msg);
        hasRecMyDanceGroupData = true;
    }

    void OnPackageDownloaded(string rt)
    {
        // Clears the package type and then logs out; the string passed in is not used.
        LoveDance.Client.Common.CommonValue.s_PackageType = Package_Type.Invalid;
        OnMessageLogout(string.Empty);
    }

    void OnFresherAllSignReward(GameMsgBase msg) 
    { 
        // The window opens only when GetAllSignReward returns something; the message itself is not
        // read.
        LoveDance.Client.Network.Activity.FresherRewardInfo sendWarnInfo = LoveDance.Client.Logic.Activity.AllActivityData.m_FresherRewardDataInfo.GetAllSignReward(); 
        if (sendWarnInfo != null) 
        { 
            string str = SystemTips.GetTipsContent("VipReward_Type_2"); 
            string str2 = SystemTips.GetTipsContent("RewardWithVip_Content"); 
            byte type = 2; 
            RewardWithVipWndParam wndParam = new RewardWithVipWndParam(str, str2, type); 
            wndParam.SetReward(sendWarnInfo.m_ListReward); 
            UIMgr.ShowUISync(UIFlag.UI_RewardWithVip, wndParam); 
        } 
    }

    void OnUpdateQuestCount(GameMsgBase msg)
    {
       LoveDance.Client.Network.Quest.GameMsg_S2C_UnRewardQuest bMsg = msg as LoveDance.Client.Network.Quest.GameMsg_S2C_UnRewardQuest;
       LoveDance.Client.Logic.Quest.QuestData.UpdateNewQuestCount(bMsg.m_nQuestCount);
    }

    void OnLiveRoomEnterPlayer(GameMsgBase msg)
    {
        LoveDance.Client.Network.Room.GameMsg_S2C_LiveRoomEnterPlayer bMsg = msg as LoveDance.Client.Network.Room.GameMsg_S2C_LiveRoomEnterPlayer;
        RoomData.LiveRoomEnterPlayer(bMsg.m_PlayerInfo);
    }

    void OnLiveRoomEnterAudience(GameMsgBase msg)
    {
        LoveDance.Client.Network.Room.GameMsg_S2C_LiveRoomEnterAudience bMsg = msg as LoveDance.Client.Network.Room.GameMsg_S2C_LiveRoomEnterAudience;
        RoomData.LiveRoomEnterPlayer(bMsg.m_PlayerInfo);
    }

    void OnQuitLiveRoom(GameMsgBase msg)
    {
        LoveDance.Client.Network.Room.GameMsg_S2C_QuitLiveRoomSuc rMsg = (LoveDance.Client.Network.Room.GameMsg_S2C_QuitLiveRoomSuc)msg;
        PlayerBase player = LoveDance.Client.Logic.CommonLogicData.MainPlayer;
        if (null != player)
        {
            // Only the main player's own quit leaves the room, through QuitFromRoom with the quit
            // type, destination and kicker ID. Any other role is removed from the room data by its
            // room type, position and ID.
            if (player.RoleAttr.RoleID == rMsg.m_nRoleID)
            {
                MainCoroutine.mainCoroutine.StartCoroutine(QuitFromRoom((LoveDance.Client.Common.RoomQuitType)rMsg.m_nQuitType, (LoveDance.Client.Common.RoomQuitTo)rMsg.m_bQuitTo, rMsg.m_nKickRoleID));
                player.UnloadVIPEnterRoomEffect();
            }
            else
            {
                RoomData.LiveRoomQuitPlayer((LoveDance.Client.Common.RoleRoomType)rMsg.m_RoleRoomType, rMsg.m_nRolePos, rMsg.m_nRoleID);
            }
        }
        else
        {
            Debug.LogError("MainLogic OnQuitLiveRoom, NewPlayer can not be null.");
        }
    }

    void OnSetDefaultCloth(GameMsgBase msg)
    {
        LoveDance.Client.Network.Room.GameMsg_S2C_SetDefaultClothStateRes bMsg = msg as LoveDance.Client.Network.Room.GameMsg_S2C_SetDefaultClothStateRes;
        // The default-cloth flag changes only when the error string is empty.
        if (bMsg.m_strError == string.Empty)
        {
            RoomData.UseDefaultCloth = bMsg.m_bUseDefaultCloth;
        }
    }

    void OnCloseLiveRoomSuc(GameMsgBase msg)
    {
        RoomData.RoomStatus = LoveDance.Client.Common.LiveRoomStatus.Ending;
    }

    void OnUpdateLiveRoomDancer(GameMsgBase msg)
    {
        LoveDance.Client.Network.Room.GameMsg_S2C_UpdateLiveRoomDancerSuc bMsg = msg as LoveDance.Client.Network.Room.GameMsg_S2C_UpdateLiveRoomDancerSuc;
        RoomData.UpdateLiveRoomPlayer(bMsg.mDancerList, (LoveDance.Client.Common.RoleRoomType)bMsg.mSelfRoomType, bMsg.mIsOperator, bMsg.mAudienceList);
    }

    void OnMessageSinaWeibo(string strParam)
    {
    }

    void OnAntiAddictionTip(GameMsgBase msg)
    {
        LoveDance.Client.Network.AntiAddictionTip.GameMsg_S2C_AntiAddictionTip bMsg = msg as LoveDance.Client.Network.AntiAddictionTip.GameMsg_S2C_AntiAddictionTip;
        AddChatHint(LoveDance.Client.Common.ChatChannel.System, bMsg.m_strTipText);
    }

    void OnAntiAddictionJavaInvoke(string str)
    {
        // Expects at least two fields split on the marker, with empty fields dropped; only the
        // first field is used, parsed as a byte. Example: "1&@&x" gives 1, which is stored and
        // sent to the server. "300&@&x" fails TryParse, so nothing happens.
        string[] split = str.Split(new string[] { "&@&" }, StringSplitOptions.RemoveEmptyEntries);
        if (split.Length >= 2)
        {
            byte adult = 0;
            if (byte.TryParse(split[0], out adult))
            {
                ThirdData.Adult = adult;
                LoveDance.Client.Network.NetworkMgr.SendMsg(
                                                        new LoveDance.Client.Network.AntiAddictionTip.GameMsg_C2S_SynAdult()
                                                               {
                                                                   m_nAdult = adult
                                                               });
            }
        }
    }

    void OnGetRatingNotification(GameMsgBase msg)
    {
    }

    void OnMessageNoPushNotification()
    {

    }

    void OnGetMyAuditionScore(GameMsgBase msg)
    {
        LoveDance.Client.Network.Lantern.GameMsg_S2C_GetMyAuditionScore auditionMsg = msg as LoveDance.Client.Network.Lantern.GameMsg_S2C_GetMyAuditionScore;
        RoomData.UpdateMyAuditionScore(auditionMsg.m_Score, auditionMsg.m_ScoreRefreshTime);
    }

    void OnUpdateVoteStateSuc(GameMsgBase msg)
    {
        LoveDance.Client.Network.Room.GameMsg_S2C_OpenVoteSuc auditionMsg = msg as LoveDance.Client.Network.Room.GameMsg_S2C_OpenVoteSuc;
        RoomData.UpdateVoteState(auditionMsg.m_OpenVote);
    }

    void OnLiveLobbyAutoMatch(GameMsgBase msg)
    {
        LoveDance.Client.Network.Lantern.GameMsg_S2C_LiveRoomPrepareAudition m = msg as LoveDance.Client.Network.Lantern.GameMsg_S2C_LiveRoomPrepareAudition;
        // The room data is stored and the room prepared in audition mode before the lobby, if it
        // is open, starts its match coroutine with the stage.
        RoomData.Serialize(m.m_RoomInfo);

        RoomData.InAuditionMode = true;
        RoomData.PrepareRoom(true, m.m_nPlayScene, m.m_nPlayMusic,
        (LoveDance.Client.Common.SongMode)m.m_nPlayMode, (LoveDance.Client.Common.SongLevel)m.m_nPlayLevel, m.m_strCheckKey);

        if (LiveLobbyUI_Ctrl.liveLobbycontrol != null)
        {
            MainCoroutine.mainCoroutine.StartCoroutine(LiveLobbyUI_Ctrl.liveLobbycontrol.LiveLobbyToMatch(m.m_szStage));
        }
    }

    void OnSyncMyAuditionScore(GameMsgBase msg)
    {
        LoveDance.Client.Network.Room.GameMsg_S2C_SyncMyAuditionScore m = msg as LoveDance.Client.Network.Room.GameMsg_S2C_SyncMyAuditionScore;
        RoomData.SyncAuditionScore(m.m_TotalScore, m.m_PerScore);
    }

    void OnDancerVoteInfo(GameMsgBase msg)
    {
        LoveDance.Client.Network.Room.GameMsg_S2C_DancerVoteInfo dancerVoteInfo = msg as LoveDance.Client.Network.Room.GameMsg_S2C_DancerVoteInfo;
        RoomData.SyncDancerHotInfo(dancerVoteInfo.m_ListPlayerHotInfo);
    }

    void OnSetHeartBeatTeam(GameMsgBase msg)
    {
        LoveDance.Client.Network.Room.GameMsg_S2C_EndToSelectPartner m = (LoveDance.Client.Network.Room.GameMsg_S2C_EndToSelectPartner)msg;
        RoomData.SetHeartBeatTeamInfo(m.m_HBTeamInfo);
    }

    void OnSetHeartBeatMark(GameMsgBase msg)
    {
        LoveDance.Client.Network.Room.GameMsg_S2C_UpdateHeartBeatMark m = (LoveDance.Client.Network.Room.GameMsg_S2C_UpdateHeartBeatMark)msg;
        List<LoveDance.Client.Network.Room.HeartBeatMarkInfo> markInfo = m.m_HeartBeatMarkInfo;

        for (int i = 0, len = markInfo.Count; i < len; ++i)
        {
            RoomData.SetHeartBeatMark(markInfo[i]);
        }
    }

    void OnHeartBeatMakeFriend(GameMsgBase msg)
    {
        LoveDance.Client.Network.Friend.GameMsg_S2C_HeartBeatMakeFriend hbMakeFriend = (LoveDance.Client.Network.Friend.GameMsg_S2C_HeartBeatMakeFriend)msg;

        HeartBeatMakeFriendData hBMakeFrinedData = new HeartBeatMakeFriendData();
        hBMakeFrinedData.m_FriendID = hbMakeFriend.m_PartnerID;
        hBMakeFrinedData.m_FriendName = hbMakeFriend.m_PartnerName;
        hBMakeFrinedData.m_FriendSex = hbMakeFriend.m_PartnerSex;
        hBMakeFrinedData.m_IsVip = hbMakeFriend.m_PartnerIsVIP;
        hBMakeFrinedData.m_VipLev = hbMakeFriend.m_PartnerVIPLev;

        // Queued as a message box carrying the partner's data and name, the same way the amusement
        // invite is.
        MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.UI_HeartBeatMakeFriend, hBMakeFrinedData, hbMakeFriend.m_PartnerName);
    }

    void OnGetUCVIPStateSuc(GameMsgBase msg)
    {
        LoveDance.Client.Network.VIP.GameMsg_S2C_UCVIPStateSuc bMsg = msg as LoveDance.Client.Network.VIP.GameMsg_S2C_UCVIPStateSuc;
        LoveDance.Client.Logic.VIP.UCVIPData.getInstance().Serialize(bMsg.ucvipMsgs);
        UIMgr.ShowUISync(LoveDance.Client.Common.UIFlag.UI_UCVIPReward, null);
    }

    void OnGetUCVIPStateFail(GameMsgBase msg)
    {
        LoveDance.Client.Network.VIP.GameMsg_S2C_UCVIPStateFail bMsg = msg as LoveDance.Client.Network.VIP.GameMsg_S2C_UCVIPStateFail;
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(bMsg.errorStr));
    }

    void OnGetUCVIPDetailSuc(GameMsgBase msg)
    {
        LoveDance.Client.Network.VIP.GameMsg_S2C_GetUCVIPRewardDetailSuc bMsg = (LoveDance.Client.Network.VIP.GameMsg_S2C_GetUCVIPRewardDetailSuc)msg;
        List<LoveDance.Client.Network.RewardItemElem> rewards = bMsg.rewardItems;
        LoveDance.Client.Logic.VIP.UCVIPData.getInstance().RefreshVIPItem(bMsg.mLevel, bMsg.lowLevel, rewards);
        RewardWndParam wndParam = new RewardWndParam();
        // Both levels are passed to the reward window as strings through m_ReservedData.
        string[] str = new string[] { bMsg.mLevel + string.Empty, bMsg.lowLevel + string.Empty };
        wndParam.m_ReservedData = str;
        wndParam.m_type = RewardWndType.UCVIPReward;
        wndParam.m_rewards = rewards;
        UIMgr.ShowUISync(LoveDance.Client.Common.UIFlag.UI_Reward, wndParam);
    }

    void OnGetUCVIPDetailFail(GameMsgBase msg)
    {
        LoveDance.Client.Network.VIP.GameMsg_S2C_GetUCVIPRewardDetailFail bMsg = (LoveDance.Client.Network.VIP.GameMsg_S2C_GetUCVIPRewardDetailFail)msg;
        // The failure path stops the waiting indicator before showing the tip.
        MsgWaitControl.StopWaiting();
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(bMsg.errorStr));
    }
}
