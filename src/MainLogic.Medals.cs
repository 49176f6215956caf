/*
 * Handlers that take server messages and pass their contents into static data stores (MedalData,
 * AllActivityData, RoomData, VehicleData) or into tip boxes, plus a few client-side callbacks that
 * send a message or queue a dialog. Each medal handler casts the generic GameMsgBase to its
 * concrete message type and writes into MedalData, so a message of the wrong type throws at the
 * cast. Reward handlers share a pattern: a success message updates activity data with no tip, and
 * a failure message only shows the server's error text. A successful challenge start prepares the
 * room and then runs a coroutine that moves the client into the match.
 */
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Medal;
using LoveDance.Client.Logic.RedEnvelope;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Medal;
using UnityEngine;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Network.SystemSetting;
using LoveDance.Client.Network.Activity;
using LoveDance.Client.Logic.Activity;
using LoveDance.Client.Logic.LuckDraw;
using LoveDance.Client.Network.LuckDraw;
using LoveDance.Client.Network.DanceGroupChallenge;
using LoveDance.Client.Network.Room;
using LoveDance.Client.Network.Vehicle;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Logic.DanceGroupChallenge;

public partial class MainLogic : NetMonoBehaviour
{
    private void OnMsg_GetMedalInfo(GameMsgBase msg)
    {
        GameMsg_S2C_GetMedalInfo data = (GameMsg_S2C_GetMedalInfo)msg;

        // Entries are added one at a time in the order received, so MedalData sees them in the
        // server's list order.
        for (int i = 0; i < data.m_listInfos.Count; i++)
        {
            MedalData.AddMedalInfo(data.m_listInfos[i]);
        }
    }

    private void OnMsg_GetMedalCondition(GameMsgBase msg)
    {
        GameMSg_S2C_GetMedalConditionInfo data = (GameMSg_S2C_GetMedalConditionInfo)msg;
        MedalData.AddMedalConditionInfos(data.m_listConditionInfo);
    }

    private void OnMsg_GetMedalLibrary(GameMsgBase msg)
    {
        GameMsg_S2C_MedalHandBook data = (GameMsg_S2C_MedalHandBook)msg;

        MedalData.AddMedalLibraryKeys(data.m_listKeys);
    }

    private void OnMsg_GetMedalExchangeList(GameMsgBase msg)
    {
        GameMsg_S2C_MedalExchangeInfo data = (GameMsg_S2C_MedalExchangeInfo)msg;

        MedalData.AddMedalExchangeList(data.m_listExchangeInfos);
    }

    private void OnMsg_GetMedalShowList(GameMsgBase msg)
    {
        GameMSg_S2C_SetMedalShow data = (GameMSg_S2C_SetMedalShow)msg;
        // Assigns the message's list as the show list outright; nothing is merged with the earlier
        // one.
        MedalData.ListMedalOnShow = data.m_listIDs;
    }

    private void OnMsg_ReturnMedalExchange(GameMsgBase msg)
    {
        GameMsg_S2C_Medal_Exchange data = (GameMsg_S2C_Medal_Exchange)msg;

        // Only error code 1 goes on to update equip positions; any other value returns without
        // changing data or showing a tip.
        if (data.m_nErrorCode != 1)
        {
            return;
        }

        MedalData.ResetEquipPos(data.m_nMedalType, data.m_nMedalID);
    }

    private void OnMsg_GetMedalEquipList(GameMsgBase msg)
    {
        GameMsg_S2C_Medal_ActivityInfo data = (GameMsg_S2C_Medal_ActivityInfo)msg;

        // Equip positions are reset even when no main player exists, so MedalData stays current
        // before the role is loaded.
        for (int i = 0; i < data.m_listKeys.Count; i++)
        {
            MedalData.ResetEquipPos(data.m_listKeys[i].m_nType, data.m_listKeys[i].m_nMedalId);
        }

        if (CommonLogicData.MainPlayer == null)
        {
            return;
        }

        for (int i = 0; i < data.m_listKeys.Count; i++)
        {
            // The type is cast to byte as the key, so a later entry of the same type overwrites
            // the earlier icon.
            CommonLogicData.MainPlayer.RoleAttr.DicMedalIcon[(byte)data.m_listKeys[i].m_nType] = data.m_listKeys[i].m_strIcon;
        }

        // The icon dictionary is already updated at this point, so a missing title only skips the
        // rebuild of the icons shown.
        if (CommonLogicData.MainPlayer.RoleTitle == null)
        {
            return;
        }

        CommonLogicData.MainPlayer.RoleTitle.StartCreateMedalIcon(CommonLogicData.MainPlayer.RoleAttr.DicMedalIcon);
    }

    private void OnMsg_ReturnMedalGet(GameMsgBase msg)
    {
        GameMsg_S2C_Medal_GetConditionReward data = (GameMsg_S2C_Medal_GetConditionReward)msg;

        if (data.m_nErrorCode != 1)
        {
            return;
        }

        // Runs only on code 1, in this order: equip position, mark the medal as got, then drop it
        // from the completed list.
        MedalData.ResetEquipPos(data.m_nMedalType, data.m_nMedalID);
        MedalData.SetMedalHasGet(data.m_nMedalID);
        MedalData.DeleteCompleteMedalID(data.m_nMedalID);
    }

    private void OnMsg_MedalInit(GameMsgBase msg)
    {
        GameMsg_S2C_Medal_Init data = (GameMsg_S2C_Medal_Init)msg;

        // Init replaces the show list wholesale, like the show-list handler above.
        MedalData.ListMedalOnShow = data.m_listOnShow;
    }

    private void OnRefreshCompleteIDList(GameMsgBase msg)
    {
        GameMsg_S2C_GetCompleteMedal data = (GameMsg_S2C_GetCompleteMedal)msg;

        MedalData.SetCompleteMedalIDList(data.m_CompleteMedalIDList);
    }

    private void OnMsg_UpdateBuyItemGotMedal(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateBuyItemGotMedalCurrentCount data = (GameMsg_S2C_UpdateBuyItemGotMedalCurrentCount)msg;

        AllActivityData.UpdateBuyItemGotMedal(data.m_nIndex, data.m_nCurrentCount);
    }

    private void OnMsg_SpendForMedalRewardSuc(GameMsgBase msg)
    {
        GameMsg_S2C_GetCumulativeSpendForMedalRewardSuc data = (GameMsg_S2C_GetCumulativeSpendForMedalRewardSuc)msg;

        AllActivityData.SetSpendForMedalRewardSuc(data.n_nLevel);
    }

    private void OnMsg_SpendForMedalRewardFail(GameMsgBase msg)
    {
        GameMsg_S2C_GetCumulativeSpendForMedalRewardFail data = (GameMsg_S2C_GetCumulativeSpendForMedalRewardFail)msg;

        // Unlike the success handler above, failure leaves AllActivityData untouched and only
        // shows the server's error string.
        TipsBoxMgr.ShowOKTipsBox(data.m_strError);
    }

    private void OnMsg_BuyItemGotMedalRewardSuc(GameMsgBase msg)
    {
        GameMsg_S2C_RequestBuyItemGotMedalRewardSuc data = (GameMsg_S2C_RequestBuyItemGotMedalRewardSuc)msg;

        AllActivityData.SetBuyItemGotMedalSuc(data.m_nIndex);
    }

    private void OnMsg_BuyItemGotMedalRewardFail(GameMsgBase msg)
    {
        GameMsg_S2C_RequestBuyItemGotMedalRewardFail data = (GameMsg_S2C_RequestBuyItemGotMedalRewardFail)msg;

        TipsBoxMgr.ShowOKTipsBox(data.m_strError);
    }

    void OnItem_BugReport(string str)
    {
        // The report string is sent exactly as passed, with no check for null or length.
        GameMsg_C2S_Msg_BugReport msg = new GameMsg_C2S_Msg_BugReport();
        msg.m_BugList = str;
        NetworkMgr.SendMsg(msg);
    }

    private void OnLuckDrawRefreshTip(GameMsg_S2C_SyncLuckDrawRes res)
    {
        // A stored version below zero skips the tip entirely. For example, stored 3 and received 4
        // shows the tip in a lobby scene, while stored -1 or received 3 shows nothing.
        if (LuckDrawData.m_LuckDrawVersion >= 0 && res.m_LuckDrawVer != LuckDrawData.m_LuckDrawVersion )
        {
            if(CSceneBehaviour.Current != null)
            {
                StageScene stage = CSceneBehaviour.Current.gameObject.GetComponent<StageScene>();
                // A scene that has a StageScene component, or an active match, suppresses the tip
                // so a dance is not interrupted.
                if (stage == null && !RoomData.HasInMatch)
                {
                    string content = SystemTips.GetTipsContent("LuckDraw_NeedRefresh");
                    TipsBoxMgr.ShowOKTipsBox(content);
                }
            }
        }
    }

    private void OnShowAuctionBidNotice(string tipTitle, string tipContent)
    {
        string title = SystemTips.GetTipsContent("SpecialMall_AuctionBidTitle");

        TipInfo tipInfo = new TipInfo();
        // The tip text comes from the key passed as tipTitle, with tipContent filled in, while the
        // box title always uses the fixed auction key.
        tipInfo.tips = SystemTips.GetTipsContent(tipTitle,string.Empty, tipContent);
        tipInfo.type = TipMsgType.AuctionBidNotice;

        // The last argument names the ShowAuctionBidNotice method on this object, so renaming that
        // method requires changing this string as well.
        MsgBoxData.AddTipMsg(MsgBoxInfoType.Message, title, tipInfo, this.gameObject, "ShowAuctionBidNotice");
    }

    private void ShowAuctionBidNotice(object ob)
    {
        // The argument must be a TipInfo; any other type throws at the cast.
        string content = ((TipInfo)ob).tips;

        TipsBoxMgr.ShowOKTipsBox(content);
    }

    private void ShowQuotaExtraReward(object ob)
    {
        string content = ((TipInfo)ob).tips;
        TipsBoxMgr.ShowOKTipsBox(content);
    }

    private void OnRefreshQuota(GameMsgBase msg)
    {
    }

    private void OnPlayerDownLoadProgress(GameMsgBase msg)
    {
        GameMsg_S2C_PlayerDownloading data = (GameMsg_S2C_PlayerDownloading)msg;

        // Only logs role and progress; no state changes.
        Debug.Log(data.m_nRoleID + "  " + data.m_nProgress);
    }

    static void SetDataToPlatform()
    {
    }

    private void OnGetStartChallengeRes( GameMsgBase msg )
    {
        GameMsg_S2C_RequestStartChallengeRes data = (GameMsg_S2C_RequestStartChallengeRes)msg;
        // Only error type 0 starts the match. Room data is serialized and prepared before the
        // coroutine starts, so the coroutine sees a prepared room.
        if( data.m_nErrorType == 0 )
        {
            RoomData.SerializeChallengeRoom( data.m_RoomInfo );
            RoomData.PrepareRoom( false , data.m_RoomInfo.m_nSceneID , data.m_RoomInfo.m_nSongID , (SongMode)data.m_RoomInfo.m_nMode , (SongLevel)data.m_RoomInfo.m_nLevel , data.m_strCheckKey );
            // The coroutine runs on MainGame.maingame, not on this component.
            MainGame.maingame.StartCoroutine( ChallengeToMatch( data.m_szStage ) );
        }
    }

    /// <summary>
    /// Order matters: stop music, show loading, set match flags, wait for room creation, clear UI,
    /// create players, report progress 10, load the match, then hide loading. Inner iterators are
    /// stepped once per frame by MoveNext, so whatever they yield is ignored and each step simply
    /// costs one frame.
    /// </summary>
    private IEnumerator ChallengeToMatch( byte[] stageInfo )
    {
        IEnumerator itor = null;

        MediaPlayerControl.StopMusic();
        Loading_StageCtrl.ShowStageLoading( true );
        
        // The flag is set before any waiting, so OnLuckDrawRefreshTip already suppresses its tip
        // while loading.
        RoomData.HasInMatch = true;
        RoomData.HasInEquip = false;
        
        // Polls once per frame until room creation finishes, because creating players needs the
        // finished room.
        while( RoomData.IsCreatingRoom == true )
        {
            yield return null;
        }
        
        UIMgr.DestoryAllUI();

        itor = RoomData.CreateAllRoomPlayer();

        while( itor.MoveNext() == true )
        {
            yield return null;
        }

        RequestProgressMsg( 10 );

        itor = UIMgr.LoadMatch( stageInfo );
        
        while( itor.MoveNext() == true )
        {
            yield return null;
        }

        Loading_StageCtrl.ShowStageLoading( false );
    }

    private void NewRedEnvelopeNotice(string senderName)
    {
        MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.UI_RedEnvelope, null, null);
    }

    private void ShowGuideDialog(string npcImage, string content)
    {
        UIMgr.ShowUISync(UIFlag.UI_GuideDialog, new string[] { npcImage, content });
    }
    
    private void OnSyncVehicleState(GameMsgBase msg)
    {
        GameMsg_S2C_SyncPlayerVehicleState data = (GameMsg_S2C_SyncPlayerVehicleState)msg;

        // Both IDs must be nonzero to board. For example, owner 5 with vehicle 0 takes the role
        // off its vehicle in the given scene.
        if (data.m_nOwnerID != 0 && data.m_nVehicleID != 0)
        {
            VehicleData.PlayerOnVehicle(data.m_nRoleID, data.m_nOwnerID, data.m_nVehicleID, data.m_nVehiclePos, data.m_nSceneID);
        }
        else
        {
            VehicleData.PlayerOffVehicle(data.m_nRoleID, data.m_nSceneID, true);
        }
    }

    private void SyncVehiclePassengerAni(uint ownerID, byte moveState)
    {
        // The raw byte is cast straight to AniMoveState with no range check.
        VehicleData.SyncVehiclePlayerAnimation(ownerID, (AniMoveState)moveState);
    }

    private void OnRefreshLevel(GameMsgBase msg)
    {
        GameMsg_S2C_RefreshLevel data = (GameMsg_S2C_RefreshLevel)msg;

        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        // The effect plays only when the new level is higher, so a repeated or lower level plays
        // nothing; then the role has the level.
        if (mainPlayer != null && mainPlayer.RoleAttr != null)
        {
            if (mainPlayer.RoleAttr.Level < data.nLevel)
            {
                DynamicPrefabMgr.Instance.LevelUp.OnLevelUp();
            }
            mainPlayer.RoleAttr.Level = data.nLevel;
        }
    }

    private void OnRefreshExp(GameMsgBase msg)
    {
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        // Exp is overwritten, not added, and the message is cast only when a main player with
        // attributes exists.
        if (mainPlayer != null && mainPlayer.RoleAttr != null)
        {
            mainPlayer.RoleAttr.Exp = ((GameMsg_S2C_RefreshExp)msg).m_nExp;
        }
    }
}
