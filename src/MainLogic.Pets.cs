/*
 * Applies server responses to client-side static state for the carried pet, the pet library and
 * pet exchange, the info-center message box, the dance group ceremony and cloth effect upgrades,
 * and also uploads charge info. Nearly every handler casts the incoming GameMsgBase to its
 * concrete type, checks an error code, and writes into holders such as PetData, MsgBoxData and
 * DanceGroupCeremonyData. The ceremony flow runs as a chain: a state sync queues a message box
 * that calls back ShowCeremonyNotice, which offers DoEnterCeremony or DoSwitchLine. A successful
 * enter response starts SwitchToCeremonyOutRoom, and a start response runs SwitchToCeremonyInRoom,
 * which waits on the m_bIsCreatingRoom flag the out-room coroutine sets and clears.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Player;
using LoveDance.Client.Network.Pet;
using LoveDance.Client.Network.Mail;
using LoveDance.Client.Network.Activity;
using LoveDance.Client.Network.MsgBox;
using LoveDance.Client.Network.SystemSetting;
using LoveDance.Client.Network.DanceGroup;
using LoveDance.Client.Network.Currency;
using LoveDance.Client.Network.Login;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network.DanceGroupCeremony;

public partial class MainLogic : NetMonoBehaviour
{
    /// <summary>
    /// Stores the new grid count only when the error type is 0; a failed unlock leaves the old
    /// count and shows nothing here.
    /// </summary>
    private void OnUnlockPetGrid(GameMsgBase msg)
    {
        // A direct cast, so a message of any other type throws InvalidCastException instead of
        // being skipped.
        LoveDance.Client.Network.Pet.GameMsg_S2C_RequestUnlockPetGridRes res = (LoveDance.Client.Network.Pet.GameMsg_S2C_RequestUnlockPetGridRes)msg;
        if (res.m_nErrorType == 0)
        {
            PetData.m_nPetGridCount = res.m_nGridCount;
        }
    }

    /// <summary>
    /// Acts only when the improved pet is the one currently carried and the main player's RoleAttr
    /// exists, because the model refresh below needs the player's RoleID.
    /// </summary>
    private void OnGetImproveRes(GameMsgBase msg)
    {
        LoveDance.Client.Network.Pet.GameMsg_S2C_RequestImproveQualityRes res = (LoveDance.Client.Network.Pet.GameMsg_S2C_RequestImproveQualityRes)msg;
        if (res.m_nErrorType == 0 && res.m_nImprovePetID == PetData.CurrentCarryPetID && CommonLogicData.MainPlayer != null && CommonLogicData.MainPlayer.RoleAttr != null)
        {
            // Carried info is replaced only if one is already held; a null carried info stays
            // null, though the library entry below is still updated.
            if (null != PetData.m_PetInfoCurrentCarry)
            {
                PetData.m_PetInfoCurrentCarry = res.m_NewPetInfo;
            }

            // Keeps the library list in step with the carried pet, so both views show the new
            // quality.
            PetData.AddPetInfoToLibraryList(res.m_NewPetInfo);

            // The equipped pet object is looked up by the main player's RoleID; if none exists,
            // only the data is updated and no model work is done.
            Pet pet = PetData.GetPlayerEquipedPet(CommonLogicData.MainPlayer.RoleAttr.RoleID);
            if (null != pet)
            {
                if (pet.PetAttr != null)
                {
                    pet.PetAttr.RefreshPetQuality(res.m_NewPetInfo.m_nPetQuality);
                }

                // Rebuilds the pet's physics as a coroutine on this component after the attribute
                // refresh, so the refreshed quality is in place before it runs.
                StartCoroutine(pet.CreatePetPhysics(true, true));
            }
        }
    }

    /// <summary>
    /// Same flow as OnGetImproveRes, except that the equipped pet is refreshed with the new upgrade
    /// progress instead of the quality.
    /// </summary>
    private void OnGetUpgradeRes(GameMsgBase msg)
    {
        LoveDance.Client.Network.Pet.GameMsg_S2C_RequestUpgradeRes res = (LoveDance.Client.Network.Pet.GameMsg_S2C_RequestUpgradeRes)msg;
        if (res.m_nErrorType == 0 && res.m_nUpgradePetID == PetData.CurrentCarryPetID && CommonLogicData.MainPlayer != null && CommonLogicData.MainPlayer.RoleAttr != null)
        {
            if (null != PetData.m_PetInfoCurrentCarry)
            {
                PetData.m_PetInfoCurrentCarry = res.m_NewPetInfo;
            }

            PetData.AddPetInfoToLibraryList(res.m_NewPetInfo);

            Pet pet = PetData.GetPlayerEquipedPet(CommonLogicData.MainPlayer.RoleAttr.RoleID);
            if (null != pet)
            {
                if (pet.PetAttr != null)
                {
                    pet.PetAttr.RefreshPetUpgrade(res.m_NewPetInfo.m_nPetUpgradeProgress);
                }

                StartCoroutine(pet.CreatePetPhysics(true, true));
            }
        }
    }

    /// <summary>
    /// Replaces carried info with the server copy whenever the fed pet is the carried one, without
    /// the null check the improve and upgrade handlers use, and without touching the library list
    /// or the pet model.
    /// </summary>
    private void OnGetFeedingRes(GameMsgBase msg)
    {
        LoveDance.Client.Network.Pet.GameMsg_S2C_RequestFeedingRes res = (LoveDance.Client.Network.Pet.GameMsg_S2C_RequestFeedingRes)msg;
        if (res.m_nErrorType == 0 && res.m_nFeedPetID == PetData.CurrentCarryPetID)
        {
            PetData.m_PetInfoCurrentCarry = res.m_NewPetInfo;
        }
    }

    /// <summary>
    /// Requires a carried info to exist, because the skill is looked up inside it; a skill ID not
    /// found there is ignored.
    /// </summary>
    private void OnGetTrainingSkillRes(GameMsgBase msg)
    {
        LoveDance.Client.Network.Pet.GameMsg_S2C_RequestTrainingSkillRes res = (LoveDance.Client.Network.Pet.GameMsg_S2C_RequestTrainingSkillRes)msg;
        if (res.m_nErrorType == 0 && PetData.m_PetInfoCurrentCarry != null && res.m_nTrainingPetID == PetData.CurrentCarryPetID)
        {
            PetSkillInfo skill = PetData.m_PetInfoCurrentCarry.GetSkillInfoByID(res.m_nTrainingSkillID);
            if (null != skill)
            {
                // Fields are copied into the existing PetSkillInfo rather than swapping the
                // object, so any other reference to that skill sees the new values; fields not
                // listed here, such as the ID, keep their old values.
                skill.m_bSkillActived = res.m_NewSkillInfo.m_bSkillActived;
                skill.m_nSkillCurLevel = res.m_NewSkillInfo.m_nSkillCurLevel;
                skill.m_nSkillMaxLevel = res.m_NewSkillInfo.m_nSkillMaxLevel;
                skill.m_nUpdateMoneyType = res.m_NewSkillInfo.m_nUpdateMoneyType;
                skill.m_nUpdateMoneyCount = res.m_NewSkillInfo.m_nUpdateMoneyCount;
                skill.m_strCurDescription = res.m_NewSkillInfo.m_strCurDescription;
                skill.m_strNextDescription = res.m_NewSkillInfo.m_strNextDescription;
            }
        }
    }

    /// <summary>
    /// Unlike training, the skill lists are replaced wholesale by the lists from the message, and
    /// the counts are set alongside them.
    /// </summary>
    private void OnGetResetSkillRes(GameMsgBase msg)
    {
        LoveDance.Client.Network.Pet.GameMsg_S2C_RequestResetSkillsRes res = (LoveDance.Client.Network.Pet.GameMsg_S2C_RequestResetSkillsRes)msg;
        if (res.m_nErrorType == 0 && PetData.m_PetInfoCurrentCarry != null && res.m_nResetSkillPetID == PetData.CurrentCarryPetID)
        {
            PetData.m_PetInfoCurrentCarry.m_nDanceSkillCount = res.m_nDanceSkillCount;
            PetData.m_PetInfoCurrentCarry.m_nFightSkillCount = res.m_nFightSkillCount;
            PetData.m_PetInfoCurrentCarry.m_listDanceSkill = res.m_listDanceSkill;
            PetData.m_PetInfoCurrentCarry.m_listFightSkill = res.m_listFightSkill;
        }
    }

    /// <summary>
    /// The room dancer is found by role ID; if that role is not among the room's dancers, the skill
    /// cast is dropped.
    /// </summary>
    private void OnCastPetDanceSkill(GameMsgBase msg)
    {
        LoveDance.Client.Network.Pet.GameMsg_S2C_CastPetDanceSkill res = (LoveDance.Client.Network.Pet.GameMsg_S2C_CastPetDanceSkill)msg;
        RoomPlayer player = RoomData.GetRoomDancerById(res.m_nRoleID);
        if (null != player)
        {
            player.AddPetSkill(res.m_ListPetSkillID);
        }
    }


    /// <summary>
    /// The carried pet's counts and lists are overwritten only when the refreshed pet is the
    /// carried one.
    /// </summary>
    private void OnPetSkillChange(GameMsgBase msg)
    {
        LoveDance.Client.Network.Pet.GameMsg_S2C_RefreshPetSkillList res = (LoveDance.Client.Network.Pet.GameMsg_S2C_RefreshPetSkillList)msg;
        if (res.m_nPetSkillInfo != null)
        {
            if (res.m_nPetSkillInfo.m_nPetID == PetData.CurrentCarryPetID)
            {
                PetData.m_PetInfoCurrentCarry.m_nDanceSkillCount = res.m_nPetSkillInfo.m_nDanceSkillCount;
                PetData.m_PetInfoCurrentCarry.m_nFightSkillCount = res.m_nPetSkillInfo.m_nFightSkillCount;
                PetData.m_PetInfoCurrentCarry.m_listDanceSkill = res.m_nPetSkillInfo.m_listDanceSkill;
                PetData.m_PetInfoCurrentCarry.m_listFightSkill = res.m_nPetSkillInfo.m_listFightSkill;
            }

            // The refresh tip is shown for any non-null skill info, even when the refreshed pet is
            // not the carried pet.
            string strSkillRefreshTips = SystemTips.GetTipsContent("Pet_Skill_Refresh");
            TipsBoxMgr.ShowOKTipsBox(strSkillRefreshTips, null);
        }
    }

    /// <summary>
    /// Handles one page of the exchange list: the total count is stored first, then the current
    /// page entries are cleared and refilled, so pages replace each other instead of accumulating.
    /// </summary>
    void OnMsg_GetExchangeCurPagePets(GameMsgBase msg)
    {
        LoveDance.Client.Network.Pet.GameMsg_S2C_PetGetExchangeListRes petExchangeMsg = (LoveDance.Client.Network.Pet.GameMsg_S2C_PetGetExchangeListRes)msg;
        // A direct cast turns a null message into null, so this check only catches a null msg; a
        // wrong type would already have thrown.
        if (null == petExchangeMsg)
        {
            return;
        }
        PetMallData.SetPetCount(petExchangeMsg.m_nPetCount);

        PetMallData.ClearPetExchangeInfo();

        for (int i = 0; i < petExchangeMsg.m_listExchangeInfos.Count; i++)
        {
            PetMallData.AddPetExchangeInfo(petExchangeMsg.m_listExchangeInfos[i]);
        }
    }

    /// <summary>
    /// A non-zero error code is logged with its ePetExchangeRes name and ends the handler without a
    /// tip; only code 0 reaches the success box.
    /// </summary>
    void OnMsg_ExchangeResult(GameMsgBase msg)
    {
        LoveDance.Client.Network.Pet.GameMsg_S2C_PetExchangeRes exchangeResult = (LoveDance.Client.Network.Pet.GameMsg_S2C_PetExchangeRes)msg;
        if (null == exchangeResult)
        {
            return;
        }

        if (exchangeResult.m_nErrorCode != 0)
        {
            Debug.LogWarning("[Warnning] OnMsg_ExchangeResult Error " + (LoveDance.Client.Network.Pet.ePetExchangeRes)exchangeResult.m_nErrorCode);
            return;
        }
        //显示成功tips
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Pet_ExchangeSuc"), null);
    }

    /// <summary>
    /// Parses the info string into the upload structure, stamps it with the phone OS narrowed to a
    /// byte, and sends it to the server; no response is awaited here.
    /// </summary>
    void ChargeLog(string info)
    {
        LoveDance.Client.Network.Currency.GameMsg_UploadChargeInfo chargeMsg = new LoveDance.Client.Network.Currency.GameMsg_UploadChargeInfo();
        chargeMsg.m_UploadRechargeInfo.Parse(info);
        chargeMsg.m_UploadRechargeInfo.m_nPhoneOS = (Byte)CommonValue.PhoneOS;
        NetworkMgr.SendMsg(chargeMsg);
    }

    void OnMsg_GetLibraryPetList(GameMsgBase msg)
    {
        LoveDance.Client.Network.Pet.GameMsg_S2C_GetPetLibraryTypeListRes res = (LoveDance.Client.Network.Pet.GameMsg_S2C_GetPetLibraryTypeListRes)msg;
        // The library type IDs are stored and sorted under the role ID the server sent, not under
        // the main player's ID.
        PetData.SetAndSortLibraryIDs(res.m_nRoleID, res.m_listPetType);
    }

    void OnMsg_GetLibraryBaseInfo(GameMsgBase msg)
    {
        LoveDance.Client.Network.Pet.GameMsg_S2C_GetPetLibraryListRes res = (LoveDance.Client.Network.Pet.GameMsg_S2C_GetPetLibraryListRes)msg;

        // Adds the whole received list through the same AddPetInfoToLibraryList that the improve
        // and upgrade handlers use for single pets.
        PetData.AddPetInfoToLibraryList(res.m_listPet);
    }

    /// <summary>
    /// Any non-zero error discards the whole list. Each entry is routed by m_type: 0 goes to news,
    /// 1 goes to SNS, and any other value is dropped.
    /// </summary>
    void OnMsg_InfoCenterGetIDRes(GameMsgBase msg)
    {
        LoveDance.Client.Network.MsgBox.GameMsg_S2C_InfoCenterGetIDRes msgBoxList = (LoveDance.Client.Network.MsgBox.GameMsg_S2C_InfoCenterGetIDRes)msg;
        if (0 != msgBoxList.m_nError)
        {
            return;
        }
        for (int i = 0; i < msgBoxList.m_listInfos.Count; i++)
        {
            LoveDance.Client.Network.MsgBox.InfoCenterTranFull fullInfo = msgBoxList.m_listInfos[i];
            if (fullInfo.m_type == 0)
            {
                MsgBoxData.AddNewsInfo(MsgNewsInfo.CopyFromInfoCenterTranFull(fullInfo));
            }
            else if (fullInfo.m_type == 1)
            {
                MsgBoxData.AddSnsInfo(MsgSnsInfo.CopyFromInfoCenterTranFull(fullInfo));
            }
        }
    }

    /// <summary>
    /// The key's m_nType picks the category (0 news, 1 SNS), and m_nMsgType picks the operation (1
    /// add, 2 change, 3 delete). An unknown value of either is ignored.
    /// </summary>
    void OnMsg_InfoCenterChange(GameMsgBase msg)
    {
        LoveDance.Client.Network.MsgBox.GameMsg_S2C_InfoCenterChange msgBoxChange = (LoveDance.Client.Network.MsgBox.GameMsg_S2C_InfoCenterChange)msg;
        if (msgBoxChange.m_keyInfo.m_nType == 0)
        {
            switch (msgBoxChange.m_nMsgType)
            {
                case 1: //add
                    MsgBoxData.AddNewsMsg(msgBoxChange.m_keyInfo);
                    break;
                case 2: //change
                    MsgBoxData.ChangeNewsMsg(msgBoxChange.m_keyInfo);
                    break;
                case 3: //delete
                    MsgBoxData.DeleteNewsMsg(msgBoxChange.m_keyInfo);
                    break;
                default:
                    break;
            }
        }
        else if (msgBoxChange.m_keyInfo.m_nType == 1)
        {
            switch (msgBoxChange.m_nMsgType)
            {
                case 1: //add
                    MsgBoxData.AddSnsMsg(msgBoxChange.m_keyInfo);
                    break;
                case 2: //change
                    MsgBoxData.ChangeSnsMsg(msgBoxChange.m_keyInfo);
                    break;
                case 3: //delete
                    MsgBoxData.DeleteSnsMsg(msgBoxChange.m_keyInfo);
                    break;
                default:
                    break;
            }
        }
    }

    #region 舞会

    /// <summary>
    /// Copies the ceremony pricing and praise settings wholesale; the server's praise duration is
    /// stored as the praise CD time.
    /// </summary>
    void OnSyncCeremonyConfig(GameMsgBase msg)
    {
        GameMsg_S2C_SyncCeremonyConfig ceremonyConfig = (GameMsg_S2C_SyncCeremonyConfig)msg;

        DanceGroupCeremonyData.m_nFreeCeremonyCount = ceremonyConfig.m_nFreeCeremonyCount;
        DanceGroupCeremonyData.m_nCeremonyMoneyType = ceremonyConfig.m_nCeremonyMoneyType;
        DanceGroupCeremonyData.m_nCeremonyMoneyCount = ceremonyConfig.m_nCeremonyMoneyCount;
        DanceGroupCeremonyData.m_nFreePraiseCount = ceremonyConfig.m_nFreePraiseCount;
        DanceGroupCeremonyData.m_nPraiseMoneyType = ceremonyConfig.m_nPraiseMoneyType;
        DanceGroupCeremonyData.m_nPraiseMoneyCount = ceremonyConfig.m_nPraiseMoneyCount;
        DanceGroupCeremonyData.m_nPraiseCDTime = ceremonyConfig.m_nPraiseDuration;
    }

    /// <summary>
    /// The apply count is kept only when the player has a dance group with loaded info; otherwise
    /// the sync is dropped.
    /// </summary>
    void OnSyncCeremonyApplyCount(GameMsgBase msg)
    {
        GameMsg_S2C_SyncCermonyApplyTimes applyCountMsg = (GameMsg_S2C_SyncCermonyApplyTimes)msg;
        if (MyDanceGroupData.HasDanceGroup && MyDanceGroupData.m_MyGroupInfo != null)
        {
            MyDanceGroupData.m_MyGroupInfo.m_nCeremonyCount = applyCountMsg.m_nCeremonyApplyCount;
        }
    }

    /// <summary>
    /// The state is always stored first, so ShowCeremonyNotice later reads whatever is current when
    /// the player opens the box.
    /// </summary>
    void OnSyncCeremonyState(GameMsgBase msg)
    {
        GameMsg_S2C_SyncCeremonyState ceremonyStateMsg = (GameMsg_S2C_SyncCeremonyState)msg;

        DanceGroupCeremonyData.SyncGroupCeremonyState(ceremonyStateMsg);

        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.DanceGroupCeremony))
        {
            // A notice is queued only when the ceremony function switch is on, the state is 1 and
            // the player is not already in a ceremony room. The callback is named by the string
            // "ShowCeremonyNotice" together with this gameObject, so renaming that method means
            // changing this string too.
            if (ceremonyStateMsg.m_nCeremonyState == 1 && !DanceGroupCeremonyData.m_bHasRoom)
            {
                string title = SystemTips.GetTipsContent("Ceremony_MsgBoxTitle");
                TipInfo tip = new TipInfo();
                tip.tips = string.Empty;
                tip.type = TipMsgType.CeremonyNotice;
                MsgBoxData.AddTipMsg(MsgBoxInfoType.Message, title, tip, gameObject, "ShowCeremonyNotice");
            }
        }
    }

    /// <summary>
    /// Branches on the ceremony state at the moment the box is opened, not when it was queued. If
    /// the ceremony has since finished (0) or started (2), an OK tip explains that instead; any
    /// other state shows nothing.
    /// </summary>
    void ShowCeremonyNotice(object ob)
    {
        string strContent = string.Empty; 
        string go = SystemTips.GetTipsContent("Ceremony_MsgBoxGo"); ;

        if (DanceGroupCeremonyData.m_nMyGroupCeremonyState == 1)
        {
            // In state 1, nothing is shown when the main player or its RoleAttr is missing.
            PlayerBase player = CommonLogicData.MainPlayer;
            if (null != player && player.RoleAttr != null)
            {
                //判断是否和舞会在同一线路
                if (player.RoleAttr.CurLineID == DanceGroupCeremonyData.m_nMyGroupCeremonyLineID)
                {
                    // Same line as the ceremony: Yes enters directly through DoEnterCeremony.
                    strContent = SystemTips.GetTipsContent("Ceremony_MsgBoxTipsCurLine");
                    TipsBoxMgr.ShowYesNoTipsBox(strContent, go, DoEnterCeremony, null);
                }
                else
                {
                    // Different line: the ceremony's line name goes in as the second format
                    // argument with an empty first one, and Yes switches line through
                    // DoSwitchLine.
                    strContent = SystemTips.GetTipsContent("Ceremony_MsgBoxTipsOtherLine", new string[2] { string.Empty, DanceGroupCeremonyData.m_strMyGroupCeremonyLineName });
                    TipsBoxMgr.ShowYesNoTipsBox(strContent, go, DoSwitchLine, null);
                }
            }
        }
        else if (DanceGroupCeremonyData.m_nMyGroupCeremonyState == 0)
        {
            strContent = SystemTips.GetTipsContent("Ceremony_MsgCeremonyFin");
            TipsBoxMgr.ShowOKTipsBox(strContent, null);
        }
        else if (DanceGroupCeremonyData.m_nMyGroupCeremonyState == 2)
        {
            strContent = SystemTips.GetTipsContent("Ceremony_MsgCeremonyStart");
            TipsBoxMgr.ShowOKTipsBox(strContent, null);
        }
    }

    /// <summary>
    /// Each blocking condition is checked in turn, and each later failure overwrites the message.
    /// For example, a player in both a room and a wedding room sees only the wedding tip. These
    /// checks are duplicated in DoSwitchLine, so both must change together.
    /// </summary>
    void DoEnterCeremony() 
    {
        bool bCanEnter = true;
        string strErrContent = string.Empty;

        if (0 != RoomData.RoomID)
        {
            bCanEnter = false;
            strErrContent = SystemTips.GetTipsContent("Ceremony_EnterFakeRoom_InRoom");
        }

        if (0 != AmusementData.m_RoomId)
        {
            bCanEnter = false;
            strErrContent = SystemTips.GetTipsContent("Ceremony_EnterFakeRoom_InAmuse");
        }

        if (0 != MyWeddingRoomData.m_WeddingRoomId)
        {
            bCanEnter = false;
            strErrContent = SystemTips.GetTipsContent("Ceremony_EnterFakeRoom_InWedding");
        }

        if (DanceGroupCeremonyData.m_bHasRoom)
        {
            bCanEnter = false;
            strErrContent = SystemTips.GetTipsContent("Ceremony_EnterFakeRoom_InCeremony");
        }

        if (bCanEnter)
        {
            // The request is sent once, and waiting is started on the enter response, which
            // OnEnterCeremonyRes handles.
            GameMsg_C2S_RequestEnterCeremony enterCeremonyMsg = new GameMsg_C2S_RequestEnterCeremony();
            NetworkMgr.SendMsg(enterCeremonyMsg);

            MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_EnterCeremonyRes);
        }
        else
        {
            if (!string.IsNullOrEmpty(strErrContent))
            {
                TipsBoxMgr.ShowOKTipsBox(strErrContent, null);
            }
        }
    }

    /// <summary>
    /// Runs the same four checks as DoEnterCeremony, with the same last-failure-wins message,
    /// before asking to move to the ceremony's line.
    /// </summary>
    void DoSwitchLine() 
    {
        bool bCanSwitch = true;
        string strErrContent = string.Empty;

        if (0 != RoomData.RoomID)
        {
            bCanSwitch = false;
            strErrContent = SystemTips.GetTipsContent("Ceremony_EnterFakeRoom_InRoom");
        }

        if (0 != AmusementData.m_RoomId)
        {
            bCanSwitch = false;
            strErrContent = SystemTips.GetTipsContent("Ceremony_EnterFakeRoom_InAmuse");
        }

        if (0 != MyWeddingRoomData.m_WeddingRoomId)
        {
            bCanSwitch = false;
            strErrContent = SystemTips.GetTipsContent("Ceremony_EnterFakeRoom_InWedding");
        }

        if (DanceGroupCeremonyData.m_bHasRoom)
        {
            bCanSwitch = false;
            strErrContent = SystemTips.GetTipsContent("Ceremony_EnterFakeRoom_InCeremony");
        }

        if (bCanSwitch)
        {
            LoveDance.Client.Network.SwitchLine.GameMsg_C2S_SwitchLine switchMsg = new LoveDance.Client.Network.SwitchLine.GameMsg_C2S_SwitchLine();
            // Targets the line ID stored from the ceremony state sync.
            switchMsg.m_LineId = DanceGroupCeremonyData.m_nMyGroupCeremonyLineID;
            NetworkMgr.SendMsg(switchMsg);
            // Waits for either the switch-line response or role creation on the new line.
            MsgWaitControl.StartWaiting(new GameMsgType[]
                {
                        GameMsgType.MSG_S2C_SwitchLineRes,
                        GameMsgType.MSG_S2C_CreateRoleSuc
                });
        }
        else
        {
            if (!string.IsNullOrEmpty(strErrContent))
            {
                TipsBoxMgr.ShowOKTipsBox(strErrContent, null);
            }
        }
    }

    /// <summary>
    /// On success, the room info is stored before the out-room coroutine starts, because that
    /// coroutine creates players from it. On failure, the tip key is built from the code, so error
    /// 3 reads "Ceremony_EnterRes_3".
    /// </summary>
    void OnEnterCeremonyRes(GameMsgBase msg)
    {
        GameMsg_S2C_EnterCeremonyRes enterCeremonyMsg = (GameMsg_S2C_EnterCeremonyRes)msg;
        if (enterCeremonyMsg.m_nErrorType == 0)
        {
            DanceGroupCeremonyData.SerializeCeremonyRoom(enterCeremonyMsg.m_CeremonyRoomInfo);
            // Runs on the shared MainCoroutine object rather than on this component, and passes
            // isFakeRoom false.
            MainCoroutine.mainCoroutine.StartCoroutine(SwitchToCeremonyOutRoom(false));
        }
        else
        {
            string strErrorID = "Ceremony_EnterRes_" + enterCeremonyMsg.m_nErrorType.ToString();
            string strErrorTip = SystemTips.GetTipsContent(strErrorID);
            TipsBoxMgr.ShowOKTipsBox(strErrorTip, null);
        }
    }

    /// <summary>
    /// Only a successful quit is acted on. The quit type, the kicker ID and the destination are
    /// passed through to the quit coroutine unchanged.
    /// </summary>
    void OnQuitCeremonyRes(GameMsgBase msg)
    {
        GameMsg_S2C_QuitCeremonyRes quitCeremonyMsg = (GameMsg_S2C_QuitCeremonyRes)msg;
        if (quitCeremonyMsg.m_nErrorType == 0)
        {
            MainCoroutine.mainCoroutine.StartCoroutine(DanceGroupCeremonyData.QuitCeremonyRoom(quitCeremonyMsg.m_nQuitType,
                                                                                  quitCeremonyMsg.m_nKickerID,
                                                                                  quitCeremonyMsg.m_QuitTo));
        }
    }

    /// <summary>
    /// Re-stores the room info, then recreates the players and re-enters the existing out-room
    /// scene, without reloading it.
    /// </summary>
    void OnRefreshCeremonyRes(GameMsgBase msg)
    {
        GameMsg_S2C_RefreshCeremonyRes refreshCeremonyMsg = (GameMsg_S2C_RefreshCeremonyRes)msg;
        if (refreshCeremonyMsg.m_nErrorType == 0)
        {
            DanceGroupCeremonyData.SerializeCeremonyRoom(refreshCeremonyMsg.m_CeremonyRoomInfo);
            MainCoroutine.mainCoroutine.StartCoroutine(RefreshCeremonyOutRoom());
        }
    }

    void OtherPlayerEnterCeremony(GameMsgBase msg)
    {
        GameMsg_S2C_OtherPlayerEnterCeremony otherPlayerMsg = (GameMsg_S2C_OtherPlayerEnterCeremony)msg;
        // Player creation runs as a coroutine; removal on quit below is a plain call.
        MainCoroutine.mainCoroutine.StartCoroutine(DanceGroupCeremonyData.EnterCeremonyPlayer(otherPlayerMsg.m_PlayerInfo));
    }

    void OtherPlayerQuitCeremony(GameMsgBase msg)
    {
        GameMsg_S2C_OtherPlayerQuitCeremony otherPlayerMsg = (GameMsg_S2C_OtherPlayerQuitCeremony)msg;
        DanceGroupCeremonyData.QuitCeremonyPlayer(otherPlayerMsg.m_nPlayerID);
    }

    void OnSyncCeremonyRookie(GameMsgBase msg)
    {
        GameMsg_S2C_SyncCeremonyRookie rookieMsg = (GameMsg_S2C_SyncCeremonyRookie)msg;
        // Rookie state is applied as a coroutine together with the player info sent.
        MainCoroutine.mainCoroutine.StartCoroutine(DanceGroupCeremonyData.SyncRookie(rookieMsg.m_nRoleId, rookieMsg.m_bIsRookie, rookieMsg.m_PlayerInfo));
    }

    /// <summary>
    /// The rookie praise list is stored before switching, so it is in place when the indoor scene
    /// starts.
    /// </summary>
    void OnStartCeremonyRes(GameMsgBase msg)
    {
        GameMsg_S2C_StartCeremonyRes startCeremonyRes = (GameMsg_S2C_StartCeremonyRes)msg;
        if (startCeremonyRes.m_nErrorType == 0)
        {
            DanceGroupCeremonyData.m_ListRookiePraiseInfos = startCeremonyRes.m_ListRookieInfos;
            MainCoroutine.mainCoroutine.StartCoroutine(SwitchToCeremonyInRoom());
        }
    }

    /// <summary>
    /// The tip key is built from the error, so error 2 reads "Ceremony_StartRes_2". Dismissing the
    /// box calls DoQuitCeremony, which leaves the ceremony room.
    /// </summary>
    void OnStartCeremonyFail(GameMsgBase msg)
    {
        GameMsg_S2C_StartCeremonyFail startCeremonyFail = (GameMsg_S2C_StartCeremonyFail)msg;
        string strErrorID = "Ceremony_StartRes_" + startCeremonyFail.m_nErrorType.ToString();
        string strErrorTip = SystemTips.GetTipsContent(strErrorID);
        TipsBoxMgr.ShowOKTipsBox(strErrorTip, DoQuitCeremony);        
    }

    void DoQuitCeremony() 
    {
        // A local quit to the world with type 0 and kicker 0, without sending a request from here.
        MainCoroutine.mainCoroutine.StartCoroutine(DanceGroupCeremonyData.QuitCeremonyRoom(0, 0, ECeremonyRoomQuitTo.QuitTo_World));
    }

    /// <summary>
    /// Nested enumerators are pumped by hand with MoveNext, yielding null each step. Each inner
    /// step therefore takes one frame, and any value the inner routine yields, such as a wait, is
    /// discarded.
    /// </summary>
    public static IEnumerator RefreshCeremonyOutRoom()
    {
        IEnumerator itor = DanceGroupCeremonyData.CreateAllCeremonyPlayer();
        while (itor.MoveNext())
        {
            yield return null;
        }

        CeremonyOutScene curScene = null;
        if (null != CSceneBehaviour.Current)
        {
            // Reuses the CeremonyOutScene already on the scene object (GetComponent, not
            // AddComponent); if none is found, the players are created but not entered.
            curScene = CSceneBehaviour.Current.gameObject.GetComponent<CeremonyOutScene>();
            if (null != curScene)
            {
                curScene.PlayerEnterScene(true, true);
            }
        }
    }

    /// <summary>
    /// The flags are set before the first yield. m_bHasRoom makes DoEnterCeremony and DoSwitchLine
    /// refuse another attempt, and m_bIsCreatingRoom holds SwitchToCeremonyInRoom until this
    /// routine finishes.
    /// </summary>
    public static IEnumerator SwitchToCeremonyOutRoom(bool isFakeRoom) 
    {
        DanceGroupCeremonyData.IsFakeRoom = isFakeRoom;
        DanceGroupCeremonyData.m_bIsCreatingRoom = true;
        DanceGroupCeremonyData.m_bHasRoom = true;

        //播放切换效果
        IEnumerator itor = SwitchingControl.ShowSwitching();
        while (itor.MoveNext())
        {
            yield return null;
        }

        //清除原始的Window和data
        UIMgr.DestoryAllUI();

        // Unloads the animations of every other scene kind before loading the ceremony outdoor
        // set.
        AnimationLoader.ClearGuideSceneAnimation();
        AnimationLoader.ClearRoomSceneAnimation();
        AnimationLoader.ClearStageSceneAnimation();
        AnimationLoader.ClearStudioSceneAnimation();
        AnimationLoader.ClearWeddingOutSceneAnimation();

        //创建动画资源
        itor = AnimationLoader.LoadCeremonyOutSceneAnimation();
        while (itor.MoveNext())
        {
            yield return null;
        }

        //创建场景
        itor = SceneLoader.LoadStageScene("Stage_ceremony_outdoor");
        while (itor.MoveNext())
        {
            yield return null;
        }

        //创建场景行为
        CeremonyOutScene curScene = null;
        // Without a current scene behaviour, no CeremonyOutScene is added and PlayerEnterScene
        // below is skipped, while the players are still created.
        if (null != CSceneBehaviour.Current)
        {
            curScene = CSceneBehaviour.Current.gameObject.AddComponent<CeremonyOutScene>();
        }

        //创建玩家
        itor = DanceGroupCeremonyData.CreateAllCeremonyPlayer();
        while (itor.MoveNext())
        {
            yield return null;
        }

        if (null != curScene)
        {
            curScene.PlayerEnterScene(true, false);
        }

        // The room UI is skipped once the ceremony has started, since SwitchToCeremonyInRoom shows
        // its own UI.
        if (!DanceGroupCeremonyData.m_bIsStartCeremony)
        {
            itor = UIMgr.ShowUIAsync(UIFlag.UI_DanceGroupCeremonyRoom);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        // Clearing this releases the wait loop in SwitchToCeremonyInRoom; it must stay before
        // HideSwitching and must run on every path, or that routine waits forever.
        DanceGroupCeremonyData.m_bIsCreatingRoom = false;

        SwitchingControl.HideSwitching();
    }


    public static IEnumerator SwitchToCeremonyInRoom() 
    {
        // Music, ceremony start and chat bubbles are handled at once, before the wait, so they
        // take effect even while the outdoor room is still being built.
        MediaPlayerControl.StopMusic();
        DanceGroupCeremonyData.StartCeremony();
        DanceGroupCeremonyData.HidePlayerChatBubble();

        //创建过程中，不允许强行切换场景
        while (DanceGroupCeremonyData.m_bIsCreatingRoom)
        {
            // Polls once per frame until SwitchToCeremonyInRoom's counterpart,
            // SwitchToCeremonyOutRoom, clears m_bIsCreatingRoom, so two scene loads never overlap.
            yield return null;
        }

        //播放切换效果
        IEnumerator itor = SwitchingControl.ShowSwitching();
        while (itor.MoveNext())
        {
            yield return null;
        }

        //清除原始的Window和data
        UIMgr.DestoryAllUI();
        AnimationLoader.ClearGuideSceneAnimation();
        AnimationLoader.ClearRoomSceneAnimation();
        AnimationLoader.ClearStageSceneAnimation();
        AnimationLoader.ClearStudioSceneAnimation();
        AnimationLoader.ClearWeddingOutSceneAnimation();
        // Unlike the outdoor switch, this also unloads the ceremony outdoor animations, since that
        // scene is being left.
        AnimationLoader.ClearCeremonyOutSceneAnimation();

        //创建场景
        itor = SceneLoader.LoadStageScene("Stage_ceremony_Indoor");
        while (itor.MoveNext())
        {
            yield return null;
        }

        //创建场景行为
        if (null != CSceneBehaviour.Current)
        {
            // Adds CeremonyInScene and runs its PlayerEnterScene to completion before the UI is
            // shown; with no current scene behaviour, this step is skipped.
            CeremonyInScene tempScene = CSceneBehaviour.Current.gameObject.AddComponent<CeremonyInScene>();
            if (null != tempScene)
            {
                itor = tempScene.PlayerEnterScene();
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }

        itor = UIMgr.ShowUIAsync(UIFlag.UI_DanceGroupCeremony);
        while (itor.MoveNext())
        {
            yield return null;
        }

        // FinishCeremony runs only after the scene and UI are up, just before the switching effect
        // is hidden.
        DanceGroupCeremonyData.FinishCeremony();

        SwitchingControl.HideSwitching();
    }

    #endregion

    #region 外观效果升级
    void OnClothEffectLevelUpResult(GameMsgBase msg)
    {
        // Uses an "as" cast, so a message of the wrong type yields null and is skipped instead of
        // throwing as the direct casts above do. The success window is opened synchronously with
        // the item type and effect ID.
        GameMsg_S2C_LevelUpEffectResult resultMsg = msg as GameMsg_S2C_LevelUpEffectResult;
        if (null != resultMsg)
        {
            ClothEffectSucWndParm parm = new ClothEffectSucWndParm();
            parm.m_SucType = ClothEffectSucType.LevelUp;
            parm.m_ItemType = resultMsg.m_ItemType;
            parm.m_EffectId = resultMsg.m_EffectId;
            UIMgr.ShowUISync(UIFlag.UI_ClothEffectSuc, parm);
        }
    }

    #endregion
}
