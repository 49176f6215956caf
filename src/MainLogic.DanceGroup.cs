/*
 * Handles server messages for the main player's dance group, couple relationship, wedding room and
 * scene movement as part of MainLogic. Each handler casts the incoming GameMsgBase to its concrete
 * server message and writes the payload into shared data classes (MyDanceGroupData, CoupleData,
 * MyWeddingRoomData, AmusementData, DanceGroupCeremonyData). Results reach the player as chat
 * hints, OK or Yes/No tip boxes, or message-box entries. Handlers that change the main player's
 * group membership call RefreshMyDanceGroupTitle afterwards so the title under the player matches
 * the stored group. Scene switches and wedding-room player entry run as coroutines on
 * MainCoroutine.mainCoroutine.
 */
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Player;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Network.Couple;
using LoveDance.Client.Network.Wedding;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Common;
using LoveDance.Client.Network.DanceGroup;
using LoveDance.Client.Logic.Friend;
using LoveDance.Client.Logic;
using LoveDance.Client.Network.DanceGroupCeremony;
using LoveDance.Client.Network.Amusement;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic.DanceGroup;
using LoveDance.Client.Logic.Amusement;

public partial class MainLogic : NetMonoBehaviour
{
    /// <summary>
    /// Applies a full group snapshot. The group info is replaced first, then each listed member and
    /// each pending applicant is passed to the update calls, so the position check and the title
    /// refresh below read data that already includes this snapshot.
    /// </summary>
    private void GetMyDanceGroup(GameMsgBase msg)
    {
        GameMsg_S2C_SendDanceGroupInfo rMsg = (GameMsg_S2C_SendDanceGroupInfo)msg;
        MyDanceGroupData.UpdateGroupAllInfo(rMsg.m_GroupInfo);

        List<DanceGroupMember> memberList = rMsg.m_DanceGroupMemberList;
        // The count is read once into n. An empty list applies nothing and leaves earlier entries
        // in the store untouched.
        for (int i = 0, n = memberList.Count; i < n; ++i)
        {
            MyDanceGroupData.UpdateMemberInfo(memberList[i]);
        }
        List<ApplyMemberInfo> applyMemList = rMsg.m_ApplyMemberList;
        for (int i = 0, n = applyMemList.Count; i < n; ++i)
        {
            MyDanceGroupData.UpdateApplyInfo(applyMemList[i]);
        }

        // No system hint is posted when m_MyPosition equals 4. The title is refreshed in either
        // case.
        if (MyDanceGroupData.m_MyPosition != 4)
        {
            // The group name goes in slot 1 and slot 0 is left null. Other GetTipsContent calls in
            // this file also leave slot 0 empty and start their values at index 1.
            string[] _params = new string[] { null, MyDanceGroupData.m_MyGroupInfo.m_strGroupName };
            string tips = SystemTips.GetTipsContent("DanceGroup_EnterGroup", _params);
            AddChatHint(ChatChannel.System, tips);
        }

        RefreshMyDanceGroupTitle();
    }

    /// <summary>
    /// The group's name and the role's title under the main player's name (empty without a group).
    /// </summary>
    private void RefreshMyDanceGroupTitle()
    {
        // A null MainPlayer stays null through this cast. A MainPlayer of another PlayerBase type
        // throws InvalidCastException here instead of reaching the error log.
        NewPlayer mainPlayer = (NewPlayer)CommonLogicData.MainPlayer;
        if (mainPlayer != null)
        {
            if (mainPlayer.RoleTitle != null)
            {
                // Badge and effect are narrowed to byte. In an unchecked context a value such as
                // 300 keeps only its low 8 bits and becomes 44. This call also runs after
                // RemoveGroupInfo, so it passes whatever the store holds after removal.
                mainPlayer.RoleTitle.SetDanceGroup(MyDanceGroupData.m_MyGroupInfo.m_strGroupName,
                    MyDanceGroupData.m_MyPosition, (byte)MyDanceGroupData.m_MyGroupInfo.m_nBadge,
                    (byte)MyDanceGroupData.m_MyGroupInfo.m_nEffect);
            }
            else
            {
                // Only logs. The title keeps its previous group text.
                Debug.LogError("MainLogic GetMyDanceGroup, RoleTitle can not be null.");
            }
        }
        else
        {
            Debug.LogError("MainLogic GetMyDanceGroup, NewPlayer can not be null.");
        }
    }

    private void EnterDanceGroup(GameMsgBase msg)
    {
        GameMsg_S2C_EnterDanceGroupSuccess rMsg = (GameMsg_S2C_EnterDanceGroupSuccess)msg;
        // Only the group ID is stored here. The quest broadcast carries 0 and uses
        // DONT_REQUIRE_LISTENER mode.
        MyDanceGroupData.m_MyGroupId = rMsg.m_nGroupID;
        Messenger<uint>.Broadcast("QuestAddDanceGroup", 0, MessengerMode.DONT_REQUIRE_LISTENER);
    }

    private void QuitDanceGroupRes(GameMsgBase msg)
    {
        GameMsg_S2C_ExitDanceGroupResult result = (GameMsg_S2C_ExitDanceGroupResult)msg;
        // A result of 0 is treated as success. Any other code is ignored, with no hint and no
        // change to the stored group.
        if (result.m_nResult == 0)
        {
            MyDanceGroupData.RemoveGroupInfo();
            // The title refresh comes after RemoveGroupInfo so it reads the cleared group data.
            RefreshMyDanceGroupTitle();

            string tipsHint = SystemTips.GetTipsContent("DanceGroup_QuitAlready");
            AddChatHint(ChatChannel.System, tipsHint);
        }
    }

    private void DanceGroupKickOut(GameMsgBase msg)
    {
        // The hint is built before RemoveGroupInfo because it reads the group name from the store.
        // Swapping the order would read the name after removal.
        string[] _params = new string[] { null, MyDanceGroupData.m_MyGroupInfo.m_strGroupName };
        string tips = SystemTips.GetTipsContent("DanceGroup_BeKickOut", _params);
        AddChatHint(ChatChannel.System, tips);
        MyDanceGroupData.RemoveGroupInfo();
        RefreshMyDanceGroupTitle();
    }

    private void DanceGroupRemoved(GameMsgBase msg)
    {
        // This hint needs no group name, so removal can happen before the message is built.
        MyDanceGroupData.RemoveGroupInfo();
        RefreshMyDanceGroupTitle();

        string tips = SystemTips.GetTipsContent("DanceGroup_BeDismissed");
        AddChatHint(ChatChannel.System, tips);
    }

    private void UpdateMyDanceGroupInfo(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateDanceGroupBaseInfo rMsg = (GameMsg_S2C_UpdateDanceGroupBaseInfo)msg;
        MyDanceGroupData.UpdateGroupDataInfo(rMsg.m_MyGroupInfo);
    }

    private void UpdateDanceGroupAnnounce(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateDanceGroupAnnounce rMsg = (GameMsg_S2C_UpdateDanceGroupAnnounce)msg;
        MyDanceGroupData.UpdateGroupAnnouncement(rMsg.m_NewAnnounce);
    }

    private void UpdateDanceGroupProfile(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateDanceGroupProfile rMsg = (GameMsg_S2C_UpdateDanceGroupProfile)msg;
        MyDanceGroupData.UpdateGroupProfile(rMsg.m_NewProfile);
    }

    private void AddMyDanceGroupMember(GameMsgBase msg)
    {
        GameMsg_S2C_AddDanceGroupMember rMsg = (GameMsg_S2C_AddDanceGroupMember)msg;
        // With no main player, the whole message is dropped, including the member update.
        if (CommonLogicData.MainPlayer != null)
        {
            // The member is stored first so GetMemberNameById below can find the new entry. No
            // hint is posted when the new member is the main player.
            MyDanceGroupData.UpdateMemberInfo(rMsg.m_MemberInfo);
            if (!CommonLogicData.IsMainPlayer(rMsg.m_MemberInfo.m_nRoleId))
            {
                string[] _params = new string[] { null, MyDanceGroupData.GetMemberNameById(rMsg.m_MemberInfo.m_nRoleId) };
                string commentStr = SystemTips.GetTipsContent("DanceGroup_MemberEnter", _params);
                AddChatHint(ChatChannel.DanceGroup, commentStr);
            }
        }
    }

    private void UpdateMyDanceGroupMember(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateDanceGroupMember rMsg = (GameMsg_S2C_UpdateDanceGroupMember)msg;
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer != null)
        {
            MyDanceGroupData.UpdateMemberInfo(rMsg.m_MemberInfo);
            // Other members' updates only change the store. The title is refreshed only when the
            // updated entry is the main player's own.
            if (CommonLogicData.IsMainPlayer(rMsg.m_MemberInfo.m_nRoleId))
            {
                RefreshMyDanceGroupTitle();
            }
        }
    }

    private void RemoveMyDanceGroupMember(GameMsgBase msg)
    {
        GameMsg_S2C_RemoveDanceGroupMember rMsg = (GameMsg_S2C_RemoveDanceGroupMember)msg;
        // The name lookup must happen before RemoveMemberInfo below, since it reads the entry that
        // call removes. The main player's own removal posts no group-channel hint.
        if (!CommonLogicData.IsMainPlayer(rMsg.m_nRoleID))
        {
            string[] _params = new string[] { null, MyDanceGroupData.GetMemberNameById(rMsg.m_nRoleID) };
            string commentStr = SystemTips.GetTipsContent("DanceGroup_MemberQuit", _params);
            AddChatHint(ChatChannel.DanceGroup, commentStr);
        }
        MyDanceGroupData.RemoveMemberInfo(rMsg.m_nRoleID);
    }

    private void UpdateApplyMember(GameMsgBase msg)
    {
        GameMsg_S2C_NotifyRequestEnterDanceGroup rMsg = (GameMsg_S2C_NotifyRequestEnterDanceGroup)msg;
        MyDanceGroupData.UpdateApplyInfo(rMsg.m_ApplyInfo);
    }

    private void RemoveApplyMember(GameMsgBase msg)
    {
        GameMsg_S2C_NotifyRemoveRequestEnter rMsg = (GameMsg_S2C_NotifyRemoveRequestEnter)msg;
        MyDanceGroupData.RemoveApplyInfo(rMsg.m_nRoleID);
    }

    private void DanceGroupUpgrade(GameMsgBase msg)
    {
        GameMsg_S2C_RequestUpgradeGroupResult rMsg = (GameMsg_S2C_RequestUpgradeGroupResult)msg;
        if (rMsg.m_nResult == 0)
        {
            // On result 0 the current level and three new resource caps are stored together.
            // Nonzero results change nothing.
            MyDanceGroupData.UpgradeGroupLevel(rMsg.m_nCurLevel, rMsg.m_nNewMaxResA, rMsg.m_nNewMaxResB, rMsg.m_nNewMaxResC);
        }
    }

    private void OnChangeNameRes(GameMsgBase msg)
    {
        GameMsg_S2C_RequestChangeDanceGroupNameResult rMsg = (GameMsg_S2C_RequestChangeDanceGroupNameResult)msg;
        if (rMsg.m_nResult == 0)
        {
            // Only a result of 0 renames the stored group.
            MyDanceGroupData.ChangeGroupName(rMsg.m_strNewName);
        }
    }

    private void OnInviteDanceGroupMemberResult(GameMsgBase msg)
    {
        GameMsg_S2C_InviteDanceGroupMemberResult rMsg = (GameMsg_S2C_InviteDanceGroupMemberResult)msg;
        // A null msg casts to null and is logged here instead of being dereferenced.
        if (rMsg != null)
        {
            // m_nError is cast straight to the enum. Only the three listed values show a box.
            // Every other value, including values not defined in the enum, falls to default and
            // shows nothing.
            EInviteDanceGroupMemberResult inviteResult = (EInviteDanceGroupMemberResult)rMsg.m_nError;
            switch (inviteResult)
            {
                case EInviteDanceGroupMemberResult.EInviteDanceGroupMemberResult_InviteeHasGroup:
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("DanceGroup_InviteMemberResult_InviteeHasGroup"), null);
                    break;
                case EInviteDanceGroupMemberResult.EInviteDanceGroupMemberResult_MaxCount:
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("DanceGroup_InviteMemberResult_MaxCount"), null);
                    break;
                case EInviteDanceGroupMemberResult.EInviteDanceGroupMemberResult_InCD:
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("DanceGroup_InviteMemberResult_InCD"), null);
                    break;
                default:
                    break;
            }
        }
        else
        {
            Debug.LogError("GameMsg_S2C_InviteDanceGroupMemberResult can't be null !");
        }
    }

    private void OnBeInvitedAsDanceGroupMember(GameMsgBase msg)
    {
        GameMsg_S2C_BeInvitedAsDanceGroupMember rMsg = (GameMsg_S2C_BeInvitedAsDanceGroupMember)msg;
        if (rMsg != null)
        {
            // The tip's own text is empty. The inviter name, group name and group ID as a string
            // are kept in paramYes, in that order, for ShowBeInvitedNotice to read back.
            TipInfo tipInfo = new TipInfo();
            tipInfo.tips = string.Empty;
            tipInfo.type = TipMsgType.DanceGroupInvitationAlert;

            string[] _params = new string[] { rMsg.m_InviterName, rMsg.m_DanceGroupName, rMsg.m_DanceGroupId.ToString() };
            tipInfo.paramYes = _params;
            // The preview puts inviter and group name in slots 1 and 2, leaving slot 0 empty. The
            // string "ShowBeInvitedNotice" names the method below, so renaming that method also
            // means changing this string.
            MsgBoxData.AddTipMsg(MsgBoxInfoType.Message, SystemTips.GetTipsContent("DanceGroup_BeInvitedContent", new string[] { string.Empty, _params[0], _params[1] }), tipInfo, this.gameObject, "ShowBeInvitedNotice");
        }
        else
        {
            Debug.LogError("GameMsg_S2C_BeInvitedAsDanceGroupMember can't be null !");
        }
    }

    private void ShowBeInvitedNotice(object wndData)
    {
        TipInfo tipInfo = (TipInfo)wndData;
        if (tipInfo != null)
        {
            string[] _params = (string[])((TipInfo)wndData).paramYes;
            // Only a three-entry array, as built by OnBeInvitedAsDanceGroupMember, opens the
            // dialog. Any other length shows nothing.
            if (_params.Length == 3)
            {
                TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("DanceGroup_BeInvitedContent", new string[] { string.Empty, _params[0], _params[1] }), SystemTips.GetTipsContent("DanceGroup_AcceptInvitationText"),
                    () =>
                    {
                        // uint.Parse on the stored group ID throws on text that is not a number or
                        // exceeds uint.MaxValue. The catch logs it, and no accept message is sent.
                        try
                        {
                            NetworkMgr.SendMsg(new GameMsg_C2S_AcceptDanceGroupMemberInvitation
                            {
                                m_DanceGroupId = uint.Parse(_params[2]),
                                m_InviterName = _params[0]
                            });
                        }
                        catch (Exception ex)
                        {
                            Debug.LogException(ex);
                        }
                    },
                    () =>
                    {
                    });
            }
        }

    }

    private void OnAcceptDanceGroupMemberInvitationResult(GameMsgBase msg)
    {
        GameMsg_S2C_AcceptDanceGroupMemberInvitationResult rMsg = (GameMsg_S2C_AcceptDanceGroupMemberInvitationResult)msg;
        if (rMsg != null)
        {
            // Mirrors the invite result handling: only the three listed error codes produce a box,
            // and any other value is silent.
            EAcceptDanceGroupMemberResult acceptResult = (EAcceptDanceGroupMemberResult)rMsg.m_nError;
            switch (acceptResult)
            {
                case EAcceptDanceGroupMemberResult.EAcceptDanceGroupMemberResult_GroupNotExist:
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("DanceGruop_AcceptInvitationResult_GroupNotExist"), null);
                    break;
                case EAcceptDanceGroupMemberResult.EAcceptDanceGroupMemberResult_MaxCount:
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("DanceGroup_AcceptInvitationResult_MaxCount"), null);
                    break;
                case EAcceptDanceGroupMemberResult.EAcceptDanceGroupMemberResult_HasGroup:
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("DanceGroup_AcceptInvitationResult_HasGroup"), null);
                    break;
                default:
                    break;
            }
        }
        else
        {
            Debug.LogError("GameMsg_S2C_AcceptDanceGroupMemberInvitationResult can't be null !");
        }
    }

    private void OnGetCoupleApply(GameMsgBase msg)
    {
        GameMsg_S2C_GetCoupleApply rMsg = (GameMsg_S2C_GetCoupleApply)msg;
        bool rIsInBlackList = FriendData.IsInBlackList(rMsg.m_RoleId);
        // Requests from blacklisted roles never show a box. They are refused automatically after a
        // delay.
        if (!rIsInBlackList)
        {
            CoupleApplyResData tCoupleApply = new CoupleApplyResData();
            // m_IsResult false marks this entry as an incoming request. OnGetCoupleReply sets it
            // to true for replies, and both are shown through UI_Couple_Accept.
            tCoupleApply.m_IsResult = false;
            tCoupleApply.m_RoleId = rMsg.m_RoleId;
            tCoupleApply.m_RoleName = rMsg.m_RoleName;
            MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.UI_Couple_Accept, tCoupleApply, tCoupleApply.m_RoleName);
        }
        else
        {
            StartCoroutine(RefuseCoupleApply(rMsg));
        }
    }
    IEnumerator RefuseCoupleApply(GameMsg_S2C_GetCoupleApply applyInfo)
    {
        // WaitForSeconds uses scaled game time. Because the coroutine runs on this MonoBehaviour,
        // it stops without sending the refusal if this object is deactivated or destroyed during
        // the wait.
        yield return new WaitForSeconds(3.0f);

        NetworkMgr.SendMsg(new GameMsg_C2S_RefuseCoupleApply()
        { m_RoleId = applyInfo.m_RoleId, m_Reason = CoupleData.GetRefuseReason(1) });
    }

    private void OnGetCoupleReply(GameMsgBase msg)
    {
        GameMsg_S2C_GetCoupleReply rMsg = (GameMsg_S2C_GetCoupleReply)msg;
        // The couple is recorded only on agreement. The reply box below is queued for both
        // agreement and refusal, carrying m_IsAgree and m_Reason.
        if (rMsg.m_Agree)
        {
            CoupleData.BeCouple(new CoupleInfo()
            {
                m_CoupleRoleId = rMsg.m_RoleId,
                m_CoupleName = rMsg.m_RoleName,
                m_CoupleDate = rMsg.m_CoupleDate,
                m_nSmallRoleId = rMsg.m_nSmallRoleId,

            }, rMsg.m_PairId);
        }
        CoupleApplyResData tCoupleReply = new CoupleApplyResData();
        tCoupleReply.m_IsResult = true;
        tCoupleReply.m_RoleId = rMsg.m_RoleId;
        tCoupleReply.m_RoleName = rMsg.m_RoleName;
        tCoupleReply.m_IsAgree = rMsg.m_Agree;
        tCoupleReply.m_Reason = rMsg.m_Reason;
        MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.UI_Couple_Accept, tCoupleReply, tCoupleReply.m_RoleName);
    }
    private void NotifyBeSeparated(GameMsgBase msg)
    {
        string title = string.Empty;
        string content = string.Empty;
        // The title and text are chosen by m_HasMarried and built from the partner's name before
        // CoupleData.BeSeparate runs at the end. Moving that call earlier would build them from
        // post-separation data.
        if (CoupleData.m_MyCoupleInfo.m_HasMarried)
        {
            title = SystemTips.GetTipsContent("Couple_DivorceNoticTitle");
            content = SystemTips.GetTipsContent("Couple_DivorceNotic", new string[] { string.Empty, CoupleData.m_MyCoupleInfo.m_CoupleName });
        }
        else
        {
            title = SystemTips.GetTipsContent("Couple_SeparateNoticTitle");
            content = SystemTips.GetTipsContent("Couple_SeparateNotic", new string[] { string.Empty, CoupleData.m_MyCoupleInfo.m_CoupleName });
        }

        TipInfo tipInfo = new TipInfo();
        tipInfo.tips = content;
        tipInfo.type = TipMsgType.SelfWeddingAlert;

        // The tip stores the finished text. ShowSeparateNotic only displays it, so the partner's
        // name survives the separation below.
        MsgBoxData.AddTipMsg(MsgBoxInfoType.Message, title, tipInfo, this.gameObject, "ShowSeparateNotic");

        CoupleData.BeSeparate();
    }

    private void ShowSeparateNotic(object wndData)
    {
        // wndData is cast without a null check and must be the TipInfo queued by
        // NotifyBeSeparated.
        string tips = ((TipInfo)wndData).tips;
        TipsBoxMgr.ShowOKTipsBox(tips, null);
    }

    private void RefreshCoupleIntimacy(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateCoupleIntimacy rMsg = (GameMsg_S2C_UpdateCoupleIntimacy)msg;
        CoupleData.UpdateIntimacy(rMsg.m_NewIntimacy);
    }

    private void RefreshCoupleTitle(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateCoupleTitle rMsg = (GameMsg_S2C_UpdateCoupleTitle)msg;
        // The title update also carries the intimacy value sent with it.
        CoupleData.UpdateCoupleTitle(rMsg.m_NewTitle, rMsg.m_NewIntimacy);
    }

    private void RefreshCoupleName(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateCoupleName rMsg = (GameMsg_S2C_UpdateCoupleName)msg;
        CoupleData.UpdateCoupleName(rMsg.m_NewName);
    }

    private void UpdateCoupleLoveDeclaration(GameMsgBase msg)
    {
    }

    private void PerpareWeddingRemind(GameMsgBase msg)
    {
        GameMsg_S2C_NotifyWeddingPerpare rMsg = (GameMsg_S2C_NotifyWeddingPerpare)msg;
        string remindDate = string.Empty;
        string title = string.Empty;
        // m_Time of 0 selects the wedding-end text. Any other value is converted by
        // CommonFunc.GetDateTimeByInt32From1970 and formatted as yyyy-MM-dd. The title is the same
        // in both branches.
        if (rMsg.m_Time == 0)
        {
            remindDate = SystemTips.GetTipsContent("Couple_WeddingEndRemind");
            title = SystemTips.GetTipsContent("Couple_WeddingPerpareRemind");
        }
        else
        {
            string heldTime = CommonFunc.GetDateTimeByInt32From1970((int)(rMsg.m_Time)).ToString("yyyy-MM-dd");
            // The room ID is zero-padded to at least three digits by "D3". For example, 7 becomes
            // "007" and 1234 stays "1234".
            remindDate = SystemTips.GetTipsContent("Couple_Perare", new string[] { string.Empty, heldTime, rMsg.m_strLineName, rMsg.m_RoomId.ToString("D3") });
            title = SystemTips.GetTipsContent("Couple_WeddingPerpareRemind");
        }
        TipInfo tipInfo = new TipInfo();
        tipInfo.tips = remindDate;
        tipInfo.type = TipMsgType.SelfWeddingAlert;

        MsgBoxData.AddTipMsg(MsgBoxInfoType.Message, title, tipInfo, this.gameObject, "ShowWeddingRemind");
    }

    private void ShowWeddingRemind(object wndData)
    {
        string tips = ((TipInfo)wndData).tips;
        TipsBoxMgr.ShowOKTipsBox(tips, null);
    }

    private void StartWedding(GameMsgBase msg)
    {
        GameMsg_S2C_NotifyWeddingStart rMsg = (GameMsg_S2C_NotifyWeddingStart)msg;
        // Only the groom or the bride records the marriage in CoupleData. Guests update only the
        // room data and switch scene.
        if (CommonLogicData.IsMainPlayer(rMsg.m_GroomId) || CommonLogicData.IsMainPlayer(rMsg.m_Brideid))
        {
            CoupleData.BeMarried(rMsg.m_WeddingDate);
        }

        // Remaining time is zeroed and the bless value stored before the switch coroutine starts.
        // The switch uses the wedding type already held in MyWeddingRoomData.
        MyWeddingRoomData.m_WeddingTimeRemain = 0;
        MyWeddingRoomData.m_nBlessValue = rMsg.m_BlessValue;
        MainCoroutine.mainCoroutine.StartCoroutine(SwitchToWeddingInRoom(MyWeddingRoomData.m_WeddingType));
    }

    private void EnterWeddingRoom(GameMsgBase msg)
    {
        GameMsg_S2C_EnterWeddingRoomSuc rMsg = (GameMsg_S2C_EnterWeddingRoomSuc)msg;

        // The room info is stored before the scene switch starts. The switch itself takes the
        // wedding type directly from the message.
        MyWeddingRoomData.SerializeWeddingRoom(rMsg.m_RoomInfo);

        MainCoroutine.mainCoroutine.StartCoroutine(SwitchToWeddingOutRoom(rMsg.m_RoomInfo.m_nWeddingType));
    }

    private void QuitWeddingRoom(GameMsgBase msg)
    {
        GameMsg_S2C_QuitWeddingRoomSuc rMsg = (GameMsg_S2C_QuitWeddingRoomSuc)msg;
        if (rMsg != null)
        {
            // The quit destination comes from m_HallId. Leaving the room runs as a coroutine on
            // the data class, started on MainCoroutine.
            EWeddingRoomQuitTo quitTo = rMsg.m_HallId;
            MainCoroutine.mainCoroutine.StartCoroutine(MyWeddingRoomData.QuitRoom(quitTo));
        }
    }

    private void EnterWeddingPlayer(GameMsgBase msg)
    {
        GameMsg_S2C_EnterWeddingPlayer rMsg = (GameMsg_S2C_EnterWeddingPlayer)msg;
        // Entering a player is asynchronous, while QuitPlayer below runs immediately. A quit can
        // therefore be handled while an earlier entry is still in progress.
        MainCoroutine.mainCoroutine.StartCoroutine(MyWeddingRoomData.EnterPlayer(rMsg.m_PlayerInfo));
    }

    private void QuitWeddingPlayer(GameMsgBase msg)
    {
        GameMsg_S2C_QuitWeddingPlayer rMsg = (GameMsg_S2C_QuitWeddingPlayer)msg;
        MyWeddingRoomData.QuitPlayer(rMsg.m_QuitPlayerId);
    }

    private void KickWeddingPlayerSuc(GameMsgBase msg)
    {
        GameMsg_S2C_KickWeddingPlayerSuc rMsg = (GameMsg_S2C_KickWeddingPlayerSuc)msg;
        // A kicked player is removed through the same QuitPlayer path as a player who left.
        MyWeddingRoomData.QuitPlayer(rMsg.m_RoleId);
    }

    private void ChangeWeddingRoomPwd(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeWeddingRoomPwdSuc rMsg = (GameMsg_S2C_ChangeWeddingRoomPwdSuc)msg;
        MyWeddingRoomData.ChangeWeddingRoomPwd(rMsg.m_NewPwd);
    }

    private void SetWeddingPlayerType(GameMsgBase msg)
    {
        GameMsg_S2C_SetWeddingPlayerTypeSuc rMsg = (GameMsg_S2C_SetWeddingPlayerTypeSuc)msg;
        // Both this handler and ChangeWeddingPlayerType write through SetWeddingPlayerType with a
        // role ID and a type.
        MyWeddingRoomData.SetWeddingPlayerType(rMsg.m_RoleId, rMsg.m_PlayerType);
    }

    private void ChangeWeddingPlayerType(GameMsgBase msg)
    {
        GameMsg_S2C_NotifyChangeWeddingPlayerType rMsg = (GameMsg_S2C_NotifyChangeWeddingPlayerType)msg;
        MyWeddingRoomData.SetWeddingPlayerType(rMsg.m_RoleId, rMsg.m_PlayerType);
    }

    private void WeddingRoomStateChange(GameMsgBase msg)
    {
        GameMsg_S2C_WeddingRoomStateChanged rMsg = (GameMsg_S2C_WeddingRoomStateChanged)msg;
        // Only an invalid state is acted on. A message with m_IsValid true changes nothing.
        if (!rMsg.m_IsValid)
        {
            MyWeddingRoomData.WeddingRoomNotValid();
        }
    }

    private void OnPlayerMoveResult(GameMsgBase baseMsg)
    {
        GameMsg_S2C_PlayerMoveTo msg = (GameMsg_S2C_PlayerMoveTo)baseMsg;
        // The scene ID selects which store is searched for the moving role. Any scene other than
        // the three handled below leaves MovePlayer null, so the message has no effect.
        SceneMove scneceMove = (SceneMove)msg.m_nSceneID;

        PlayerBase MovePlayer = null;
        if (scneceMove == SceneMove.WeddingRoom)
        {
            MovePlayer = MyWeddingRoomData.GetWeddingPlayerById(msg.m_nRoleID);
            if (MovePlayer != null)
            {
                MovePlayer.RoleAttr.RolePosition = new Vector3(msg.m_fPosX, msg.m_fPosY, msg.m_fPosZ);
            }
        }
        else if (scneceMove == SceneMove.Amusement)
        {
            AmusementPlayer amusePlayer = AmusementData.GetAmusementGuestById(msg.m_nRoleID);
            // In the amusement scene a move is applied only when the guest has m_ItemIndex 0 and
            // m_PoseAniID 0. Otherwise the move is ignored.
            if (amusePlayer != null && amusePlayer.m_ItemIndex == 0 && amusePlayer.m_PoseAniID == 0)
            {
                MovePlayer = AmusementData.GetAmusementPlayerById(msg.m_nRoleID);
                if (MovePlayer != null)
                {
                    MovePlayer.RoleAttr.RolePosition = new Vector3(msg.m_fPosX, msg.m_fPosY, msg.m_fPosZ);
                }
            }
        }
        else if (scneceMove == SceneMove.CeremonyOut)
        {
            CeremonyPlayerShowInfo ceremonyplayer = DanceGroupCeremonyData.GetCeremonyGuestById(msg.m_nRoleID);
            // A ceremony move needs both guest info and a player object for the role. A missing
            // either one drops the move.
            if (ceremonyplayer != null)
            {
                MovePlayer = DanceGroupCeremonyData.GetCeremonyPlayerById(msg.m_nRoleID);
                if (MovePlayer != null)
                {
                    MovePlayer.RoleAttr.RolePosition = new Vector3(msg.m_fPosX, msg.m_fPosY, msg.m_fPosZ);
                }
            }
        }

        if (MovePlayer != null && MovePlayer.MovementMotor != null)
        {
            // Floats are compared exactly. Only a direction of exactly (0, 0) snaps the transform
            // to the sent position. For example, (0, 0) snaps and stops the motor, while (1, 0.5)
            // leaves the transform where it is.
            if (msg.m_fDirectionX == 0 && msg.m_fDirectionZ == 0)
            {
                MovePlayer.transform.position = new Vector3(msg.m_fPosX, msg.m_fPosY, msg.m_fPosZ);
            }
            // The direction is set whenever a motor exists, with Y forced to 0. For example, (1,
            // 0.5) becomes (1, 0, 0.5).
            MovePlayer.MovementMotor.movementDirection = new Vector3(msg.m_fDirectionX, 0, msg.m_fDirectionZ);
        }
    }
}
