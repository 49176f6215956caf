/*
 * Runs one audition match on top of CMatchBase. OnMatchPrepare records whether the local player
 * dances, then calls SetMatchEvent, which turns the stage timing in mStageInfo into timeline
 * events; the handlers below are named by string. Local round results arrive through
 * HandleRoundMark, which updates the mark board, drives the pet and reports to the server. Other
 * dancers' results arrive as network messages registered in OnAwake. The flags m_bMatchOpen,
 * m_bIsShowTime and m_bStopMissForShowTime are shared between timeline handlers and message
 * handlers: they decide whether rank actions play and whether the end-of-room result is shown.
 */
using System;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.DanceGroupChallenge;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Room;
using UnityEngine;
using System.Collections;
using LoveDance.Client.Network.Pet;

public class AuditionMatch : CMatchBase
{
    [SerializeField]
    private AuditionAnimation m_Animation;

    [SerializeField]
    private CMatchMarkBoard m_MarkBoard;

    [SerializeField]
    private Camera m_OperatorCam;

    [SerializeField]
    private Transform m_TimeLineBegin;

    [SerializeField]
    private Transform m_TimeLineEnd;

    [SerializeField]
    private Transform m_CheckLine;

    [SerializeField]
    private Transform m_CheckEdgeRight;

    [SerializeField]
    private GameObject m_btnQuitRoom;

    /// <summary>
    /// Set only by OnMatchPrepare. Dancers get the operator camera, round events and the end-room
    /// request; others get the quit button.
    /// </summary>
    private bool m_bIsDancer = false;

    /// <summary>
    /// Raised by the timeline one round before a show time and cleared together with m_bIsShowTime
    /// when show time ends. While either flag is set, rank actions are not sent to players.
    /// </summary>
    private bool m_bStopMissForShowTime = false;
    private bool m_bIsShowTime = false;

    /// <summary>
    /// True from OnMatchBegin until OnMatchEnd or OnRoomEnd closes it. OnRoomEnd shows results only
    /// once it is false.
    /// </summary>
    private bool m_bMatchOpen = false;
    /// <summary>
    /// Seconds ShowResult waits before opening the score UI; it stays 0 until
    /// SetShowResultDelayTime is called.
    /// </summary>
    private float mShowResultDelayTime = 0f;

    private AuditionStageInfo mStageInfo = new AuditionStageInfo();

    private CMatchLeadDance mLeadDance = new CMatchLeadDance();

    public override CMatchStageInfo StageInfo
    {
        get { return mStageInfo; }
    }

    /// <summary>
    /// Returns the same object as StageInfo, typed as AuditionStageInfo.
    /// </summary>
    public AuditionStageInfo StageDatail
    {
        get { return mStageInfo; }
    }

    public bool IsDancer
    {
        get { return m_bIsDancer; }
    }

    /// <summary>
    /// Counts rounds judged locally by HandleRoundMark. It is only ever incremented here, so it
    /// grows for the component's lifetime.
    /// </summary>
    int m_nValidRound = 0;

    /// <summary>
    /// Pet mood changes when m_nValidRound is a multiple of this: every 4th local round, and also
    /// while the count is still 0.
    /// </summary>
    int m_nIntervalRound = 4;

    public override void OnAwake()
    {
        base.OnAwake();

        RegistAuditionMsg();
    }

    /// <summary>
    /// Handlers are added by message id. MSG_S2C_EndRoomSuc and MSG_S2C_LanternStageEnd both route
    /// to OnRoomEnd, so both endings share one settlement path.
    /// </summary>
    void RegistAuditionMsg() { 
       //同步玩家单轮分数
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_SyncRoundMark, OnSyncRoundMark);


       //结束本局游戏通知
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_EndRoomSuc, OnRoomEnd);
        //同步玩家翻牌排名
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_LanternStageEnd, OnRoomEnd);


        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_SyncPetDanceEmotion, OnSyncPetEmotion);


        //领取挑战赛舞队排名
        NetObserver.AddNetMsgProcessor((ushort)GameMsgType.MSG_S2C_GetChallengeStageEnd, OnGetChallengeStageEnd);
    }

    /// <summary>
    /// Applies a server-chosen emotion to a dancer's equipped pet. It acts only when the role is a
    /// dancer in the room and the pet is in stage style; the message integer is cast straight to
    /// PetDanceEmotion.
    /// </summary>
    void OnSyncPetEmotion(GameMsgBase msgbase){
        GameMsg_S2C_SyncPetDanceEmotion recvMsg = (GameMsg_S2C_SyncPetDanceEmotion)msgbase;

        RoomPlayer player = RoomData.GetPlayerInfoByID(RoleRoomType.Dancer, recvMsg.m_nRoleID);
        if (player != null)
        {
            Pet pet = PetData.GetPlayerEquipedPet(recvMsg.m_nRoleID);
            if (pet != null && pet.CurrentStyle == PlayerStyleType.Stage)
            {
                PetStageStyle petStyle = pet.GetComponent<PetStageStyle>();
                if (petStyle != null)
                {
                    petStyle.SetPetEmotion((PetDanceEmotion)recvMsg.m_nPetEmotionType, false,false);
                }
            }
        }
    }

    /// <summary>
    /// Handles another dancer's round result. The mark is stored before RefreshMark so the board
    /// sees it, and top and last are read after the refresh.
    /// </summary>
    void OnSyncRoundMark(GameMsgBase msg){
        GameMsg_S2C_SyncRoundMark smsg = msg as GameMsg_S2C_SyncRoundMark;

        RoomData.ChangeMark(RoleRoomType.Dancer, smsg.m_nDancerPos, smsg.m_nRound,smsg.m_nMark);
        //同步完以后最高分知道了
        m_MarkBoard.RefreshMark(smsg.m_nDancerPos);

        bool isLeadDancer = m_MarkBoard.IsTopMark(smsg.m_nDancerPos);
        bool beLastman = m_MarkBoard.IsLastMark(smsg.m_nDancerPos);
        if (isLeadDancer) {
            mLeadDance.UpdateLead(smsg.m_nDancerPos);
        }

        PlayerBase player = RoomData.GetRoomPlayerByPos(smsg.m_nDancerPos);
        if (player != null)
        {
            // m_nSpecial is treated as the continuous-perfect count: it feeds the bonus lookup
            // here and the %5 and %3 checks below.
            ContinuousBeatBonus bonus = CommonFunc.CalcuPerfectBonus(smsg.m_nSpecial);

            //球结束后下一轮球之前显示状态
            if (!m_bIsShowTime && !m_bStopMissForShowTime)
            {
                // Skipped during show time and the stop-miss window before it; the bonus effect
                // below is sent regardless.
                player.gameObject.SendMessage("OnRankAction", (BeatResultRank)smsg.m_nRank, SendMessageOptions.DontRequireReceiver);
            }
            player.gameObject.SendMessage("OnBonusEffect", bonus, SendMessageOptions.DontRequireReceiver);


            // 单轮结算后，宠物进行状态
            if (player.RoleAttr != null)
            {
                Pet pet = PetData.GetPlayerEquipedPet(player.RoleAttr.RoleID);
                if (pet != null && pet.CurrentStyle == PlayerStyleType.Stage)
                {
                    PetStageStyle petStyle = pet.GetComponent<PetStageStyle>();
                    if (petStyle != null)
                    {
                        // m_nValidRound is advanced only by HandleRoundMark, so this check follows
                        // the local player's count of judged rounds, not the sender's.
                        if (m_nValidRound % m_nIntervalRound == 0)
                        {
                            if (isLeadDancer)
                            {
                                petStyle.SetPetMood(PetDanceMood.Happy);
                                petStyle.SetPetEmotion(PetDanceEmotion.Celebrate, false,false);
                            }
                            else if (beLastman)
                            {
                                petStyle.SetPetMood(PetDanceMood.Upset);
                                petStyle.SetPetEmotion(PetDanceEmotion.Cry, false,false);
                            }
                            else
                            {
                                petStyle.SetPetEmotion(PetDanceEmotion.Upset, false,false);
                            }
                        }

                        //重置随机表情时间
                        if (smsg.m_nRank == 1)
                        {
                            petStyle.SetPetEmotion(PetDanceEmotion.Upset, false,true);
                        }

                        //特殊判定后播放表情动作
                        if (smsg.m_nSpecial != 0)
                        {
                            // Order matters: 15 matches both tests and %5 is checked first, so it
                            // gives BeProud; 9 gives PlayCute and 10 gives BeProud.
                            if (smsg.m_nSpecial % 5 == 0)
                            {
                                petStyle.SetPetEmotion(PetDanceEmotion.BeProud, false,false);
                            }
                            else if (smsg.m_nSpecial % 3 == 0)
                            {
                                petStyle.SetPetEmotion(PetDanceEmotion.PlayCute, false,false);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Result type 0 goes through the normal OnRoomEnd settlement. Types 1, 2 and 3 each pick a tip
    /// text, and only type 1 also sets a second flag returning to the my-dance-group UI; any other
    /// type leaves the tip empty. The OK box then calls ChallengeToWorld with the prepared data.
    /// With no score info, it returns to the world at once.
    /// </summary>
    void OnGetChallengeStageEnd(GameMsgBase msg)
    {
        if (DanceGroupChallengeData.m_ScoreInfo != null)
        {
            if (DanceGroupChallengeData.m_ScoreInfo.m_nResType == 0)//正常结算
            {
                OnRoomEnd(msg);
            }
            else
            {
                string strTips = string.Empty;
                BackToWorldData data = new BackToWorldData();

                if (DanceGroupChallengeData.m_ScoreInfo.m_nResType == 1)
                {                
                    strTips = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Challenge_StageEndClose");
                    ChallengeSwitchInfo switchinfo = new ChallengeSwitchInfo(UIFlag.UI_MyDanceGroup, null);
                    data.m_SecondFlagToWorld = switchinfo;
                }
                else if (DanceGroupChallengeData.m_ScoreInfo.m_nResType == 2)
                {
                    strTips = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Challenge_StageEndKickOut");
                   
                }
                else if (DanceGroupChallengeData.m_ScoreInfo.m_nResType == 3)
                {
                    strTips = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Challenge_StageEndRemoved");
                }

                LoveDance.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(strTips, ChallengeToWorld,data);
            }
        }
        else
        {
            BackToWorldData data = new BackToWorldData();
            ChallengeToWorld(data);
        }
    }

    /// <summary>
    /// ob must be a BackToWorldData. Room and challenge score info are cleared before the
    /// world-return coroutine starts on the shared MainCoroutine.
    /// </summary>
    void ChallengeToWorld(object ob)
    {
        BackToWorldData data = (BackToWorldData)ob;
        RoomData.DestroyRoom();
        DanceGroupChallengeData.ClearChallengeScoreInfo();

        MainCoroutine.mainCoroutine.StartCoroutine(MainLogic.BackToWorld(UIFlag.UI_World, data));
    }

    /// <summary>
    /// If a non-dancer's match is still open, it is closed here. If the player has quit, they go
    /// back to the lobby. Otherwise, and only once the match is closed, each occupied position gets
    /// an end action and pet mood, the main player gets a win or lose cheer, and the room type
    /// picks the score UI. A dancer whose match is still open gets nothing past the quit check.
    /// </summary>
    void OnRoomEnd(GameMsgBase msg)
	{
        //主机本来自己的时候已经发送了结束消息，这里以服务器返回为准
        if (!m_bIsDancer && m_bMatchOpen)
        {
            m_bMatchOpen = false;
            ClearMusic();
        }

        if (RoomData.HasQuit)
        {
            BackToLobby();
        }
        else
        {
            if (!m_bMatchOpen)
            {
                // 游戏结束后的宠物情感
                for (int i = (int)DancerGroupPos.Player_1; i < (int)DancerGroupPos.Player_Max; ++i)
                {
                    PlayerBase pbase = RoomData.GetRoomPlayerByPos(i);
                    if (pbase != null)
                    {
                        bool isWinner = false;
                        RoomPlayer roomPlayer = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);

                        // In challenge rooms every non-boss player counts as a winner.
                        if(RoomData.RoomType == CreateRoomType.Challenge)
                        {
                            if (roomPlayer != null && !roomPlayer.IsBoss)
                            {
                                isWinner = true;
                            }                           
                        }
                        else
                        {
                            //判断该玩家的队伍获胜条件
                            RoomDanceMode danceMode = RoomData.DanceMode;
                            // SINGLE mode treats place 1 as the winner; other modes ask
                            // RoomData.IsWinnerTeam.
                            if (danceMode == RoomDanceMode.SINGLE)//1v1和1v3的结算
                            {
                                if (roomPlayer != null && roomPlayer.MarkInfo.Place == 1)
                                {
                                    isWinner = true;
                                }
                            }
                            else//2v2的结算
                            {
                                if (roomPlayer != null)
                                {
                                    isWinner = RoomData.IsWinnerTeam(roomPlayer);
                                }
                            }

                            // These two checks run after the mode result and override it with the
                            // lantern outcome. On success non-boss players win, on failure bosses
                            // win; otherwise the earlier result stands.
                            if (roomPlayer != null && !roomPlayer.IsBoss && LoveDance.Client.Logic.Lantern.LanternData.m_IsSuc == true)
                            {
                                isWinner = true;
                            }

                            if (roomPlayer != null && roomPlayer.IsBoss && LoveDance.Client.Logic.Lantern.LanternData.m_IsSuc == false)
                            {
                                isWinner = true;
                            }
                        }

                        // Called once per occupied position, with false; OnMatchEnd calls it with
                        // true.
                        ShowSettleDown(false);
                        // RequireReceiver makes Unity log an error if the player object has no
                        // OnEndAction handler.
                        pbase.gameObject.SendMessage("OnEndAction", isWinner, SendMessageOptions.RequireReceiver);

                        Pet pet = PetData.GetPlayerEquipedPet(pbase.RoleAttr.RoleID);
                        if(pet != null && pet.CurrentStyle == PlayerStyleType.Stage)
                        {
                            PetStageStyle petStyle = pet.GetComponent<PetStageStyle>();
                            if(petStyle != null)
                            {
                                if (isWinner)
                                {
                                    petStyle.SetPetMood(PetDanceMood.Happy);
                                }
                                else
                                {
                                    petStyle.SetPetMood(PetDanceMood.Upset);
                                }
                            }
                        }

                        if (CommonLogicData.IsMainPlayer(pbase.RoleAttr.RoleID))
                        {
                            // Only the main player's object gets the cheer clip.
                            AudioClip clip = isWinner ? WinClip : LoseClip;
                            pbase.gameObject.SendMessage("OnEndCheer", clip, SendMessageOptions.DontRequireReceiver);
                        }
                    }
                }

                // Lantern and challenge rooms open their own score UI at once; other rooms go
                // through ShowResult and its delay.
                if (RoomData.RoomType == CreateRoomType.Lantern)
                {
                    UIMgr.ShowUISync(UIFlag.UI_LanternStageScore, null, UIFlag.UI_Audition);
                }
                else if (RoomData.RoomType == CreateRoomType.Challenge)
                {
                    UIMgr.ShowUISync(UIFlag.UI_DanceGroupChallengeScore, null, UIFlag.UI_Audition);
                }
                else
                {
                    MainCoroutine.mainCoroutine.StartCoroutine(ShowResult());
                }
            }
        }
    }

    /// <summary>
    /// Collects dancers with a positive place before waiting, so the list reflects the data at call
    /// time. After mShowResultDelayTime seconds it opens the score UI with that list.
    /// </summary>
    IEnumerator ShowResult()
    {
        List<RoomPlayer> players = new List<RoomPlayer>();
        for (int pos = (int)DancerGroupPos.Player_1; pos < (int)DancerGroupPos.Player_Max; ++pos)
        {
            RoomPlayer rp = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, pos);
            if (rp != null && rp.MarkInfo.Place > 0)
            {
                players.Add(rp);
            }
        }

        yield return new WaitForSeconds(mShowResultDelayTime);

		UIMgr.ShowUISync(UIFlag.UI_Score, players, UIFlag.UI_Audition);
    }

    /// <summary>
    /// Animation and lead tracking advance only while IsStart is true; the base update runs every
    /// call.
    /// </summary>
    public override void OnUpdate()
    {
        if (IsStart)
        {
            m_Animation.OnUpdate();
            mLeadDance.OnUpdate(DeltaTime);
        }

        base.OnUpdate();
    }

    public override void SetShowResultDelayTime(float delayTime) {
        mShowResultDelayTime = delayTime;
    }

    /// <summary>
    /// Converts stage timing into timeline events, in seconds from the start. Example with
    /// RoundTime 2 and mOffset 9: intTimeLine = (int)4.5 - 1 = 3, and suppleTime = 9 - 6 = 3. Ready
    /// fires at 7, and since showTime 8 is at most 9, the prepare dance starts at 1.
    /// </summary>
    void SetMatchEvent()
    {
        float roundTime = mStageInfo.RoundTime;
        float timeLine = mStageInfo.mOffset;
        // A speed other than 1 moves the begin marker so the track length becomes the end-to-begin
        // distance times mKSpeed; begin 0, end 10 and speed 1.5 give begin -5. The scene position
        // itself changes, so each call scales from the current marker.
        if (!Mathf.Approximately(mStageInfo.mKSpeed, 1f))
        {
            Vector3 beginPoint = m_TimeLineBegin.position;
            beginPoint.x = m_TimeLineEnd.position.x - (m_TimeLineEnd.position.x - m_TimeLineBegin.position.x) * mStageInfo.mKSpeed;
            m_TimeLineBegin.position = beginPoint;
        }

        //总时间线
        float timeLineTotal = m_TimeLineEnd.position.x - m_TimeLineBegin.position.x;
        //校对时间线
        float timeLineCheck = m_TimeLineEnd.position.x - m_CheckLine.position.x;
        int intTimeLine = (int)(timeLine / roundTime) - 1;//第一个球距离开始的轮数
        float suppleTime = timeLine - roundTime * intTimeLine;//第一个球到场景总ready时间

        AddCountDown(timeLine - roundTime, MatchCountDown.Ready);

        // For positive values suppleTime lies between one and two rounds. Offsets shorter than
        // four rounds start the prepare dance at suppleTime instead of going negative.
        float showTime = roundTime * 4f;
        if (timeLine >= showTime)
        {
            AddPrepareDance(timeLine - showTime);
        }
        else
        {
            AddPrepareDance(suppleTime);
        }

        //随GO时间
        timeLine += timeLineCheck * roundTime / timeLineTotal;
        // The offset was shifted by the share of a round a ball needs from the check line to the
        // end. With check distance 2 of total 10 and RoundTime 2, that adds 0.4, so 9 becomes 9.4,
        // and Go fires 0.3 s earlier at 9.1. All later events use the shifted time.
        AddCountDown(timeLine - 0.3f, MatchCountDown.Go);

        //以及gameplay上的时间点
        AddStartDance(mStageInfo.mDanceTime);
        AddMatchEnd(mStageInfo.mMatchTime);

        //设置队列滚动状态;
        OnQueueState(mStageInfo.mDanceTime, RoomData.PlaySongBPM / PlayerStageStyle.DefaultBpm);

        //随队列移动时间点
        if (m_bIsDancer)
        {
            // The first speed covers the whole track in suppleTime; at suppleTime the timeline
            // switches to one track length per round.
            float remainderTime = timeLineTotal / suppleTime;
            m_Animation.TimeLineSpeed = remainderTime;
            remainderTime = timeLineTotal / roundTime;
            AddAdjustSpeed(suppleTime, remainderTime);
            float checkTime = 0f;
            // effectTime is the travel time from the begin marker to the right check edge, so each
            // round's OnRoundEnd follows its OnRoundBegin by that much.
            float effectTime = (m_CheckEdgeRight.position.x - m_TimeLineBegin.position.x) * roundTime / timeLineTotal;
            foreach (KeyValuePair<int, AuditionRoundInfo> ele in mStageInfo.RoundInfoMap)
            {
                // Round k begins at the shifted offset plus (k - 1) rounds; in the example, round
                // 1 is at 9.4 and round 3 at 13.4. Round numbers missing from the map get no
                // events.
                checkTime = timeLine + roundTime * (ele.Key - 1);
                AddRound(checkTime, checkTime + effectTime, ele.Key);
            }
            // Uses checkTime from the last entry enumerated. With an empty map checkTime stays 0,
            // giving effectTime + 0.5.
            float roundOver = checkTime + effectTime + 0.5f;
            AddRoundOver(roundOver);
        }

        //抢镜头事件的时间点
        foreach (AuditionShowTime ele in mStageInfo.ShowTimeList)
        {
            // The stop-miss window opens one round before show time, clamped to 0. BeginTime 5
            // gives stop at round index 3 and begin at 4; BeginTime 1 puts both at the shifted
            // offset. These events are added for dancers and non-dancers alike.
            int stopBeginRound = ele.BeginTime - 2;
            if (stopBeginRound < 0)
            {
                stopBeginRound = 0;
            }
            AddStopMissForShowTime(timeLine + roundTime * stopBeginRound);
            AddShowTimeBegin(timeLine + roundTime * (ele.BeginTime - 1));
            AddShowTimeEnd(timeLine + roundTime * (ele.EndTime - 1));
        }
    }

    #region Timeline
    /// <summary>
    /// Each helper here queues a TimeLineElement whose m_functionName matches a handler method
    /// below; any params travel with it.
    /// </summary>
    void AddStopMissForShowTime(float ftime)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnStopMissForShowTime";
        tle.m_Time = ftime;
        AddEvent(tle);
    }

    void AddAdjustSpeed(float ftime, float speed)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnAdjustSpeed";
        tle.m_Time = ftime;
        tle.pushParam((object)speed);
        AddEvent(tle);
    }

    /// <summary>
    /// Only the begin event carries the round index; OnRoundEnd gets no param.
    /// </summary>
    void AddRound(float fbegin, float fend, int index)
    {
        TimeLineElement tle = new TimeLineElement();
        tle.m_functionName = "OnRoundBegin";
        tle.m_Time = fbegin;
        tle.pushParam((object)index);
        AddEvent(tle);

        tle = new TimeLineElement();
        tle.m_functionName = "OnRoundEnd";
        tle.m_Time = fend;
        AddEvent(tle);
    }
    #endregion

    #region Event

    /// <summary>
    /// m_bIsDancer must be set before SetMatchEvent, which adds speed and round events only for
    /// dancers.
    /// </summary>
    void OnMatchPrepare(bool isDancer)
    {
        m_bIsDancer = isDancer;

        m_MarkBoard.InitBoard();
        m_OperatorCam.gameObject.SetActive(isDancer);

        m_btnQuitRoom.SetActive(!m_bIsDancer);

        SetMatchEvent(); 
    }

    void OnMatchBegin()
    {
        m_bMatchOpen = true;
        mLeadDance.InitLead();
    }

    /// <summary>
    /// Guarded by m_bMatchOpen so it acts only while the match is open. Only dancers send the
    /// end-room request; the per-player settlement waits for the server's end message in OnRoomEnd.
    /// </summary>
    void OnMatchEnd(TimeLineElement tle)
    {
        if (m_bMatchOpen)
        {
            m_bMatchOpen = false;
            ClearMusic();

            if (RoomData.HasQuit)
            {
                BackToLobby();
            }
            else 
            {
                //队长发送结束通知(通知服务器结束)
                if (m_bIsDancer)
                {
                    GameMsg_C2S_EndRoom endMsg = new GameMsg_C2S_EndRoom();
                    endMsg.m_nRoomType = (byte)RoomData.RoomType;
                    NetworkMgr.SendMsg(endMsg);
                }
                ShowSettleDown(true);

            }
        }
    }

    void OnRoundOver()
    {
        m_OperatorCam.gameObject.SetActive(false);
    }

    void OnStopMissForShowTime(TimeLineElement tle)
    {
        m_bStopMissForShowTime = true;
    }

    void OnShowTimeBegin(TimeLineElement tle)
    {
        m_bIsShowTime = true;
        for (int i = (int)DancerGroupPos.Player_1; i < (int)DancerGroupPos.Player_Max; ++i)
        {
            PlayerBase pbase = RoomData.GetRoomPlayerByPos(i);
            if (pbase != null)
            {
                // Each player learns whether it currently holds the top mark.
                pbase.gameObject.SendMessage("OnShowTimeBegin", m_MarkBoard.IsTopMark(i), SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// Both show-time flags are cleared only after every occupied player has been told;
    /// RequireReceiver logs an error for a player without OnEndShowTime.
    /// </summary>
    void OnShowTimeEnd(TimeLineElement tle)
    {
        for (int i = (int)DancerGroupPos.Player_1; i < (int)DancerGroupPos.Player_Max; ++i)
        {
            PlayerBase pbase = RoomData.GetRoomPlayerByPos(i);
            if (pbase != null)
            {
                pbase.gameObject.SendMessage("OnEndShowTime", SendMessageOptions.RequireReceiver);
            }
        }
        m_bIsShowTime = false;
        m_bStopMissForShowTime = false;
    }

    #endregion

    /// <summary>
    /// 处理轮判定结果
    /// </summary>
    /// <param name="rank">the rank of the match result: perfect,cool,good,bad,old</param>
    public void HandleRoundMark(int round, WrappedInt roundMark, WrappedInt rank, int nContinuousPCount)
    {
        m_nValidRound++;

        RoomData.Me.MarkInfo.ObtainMark(round, (uint)roundMark.Value);
        m_MarkBoard.RefreshMark(RoomData.Me.RolePos);

        bool isLeadDancer = m_MarkBoard.IsTopMark(RoomData.Me.RolePos);
        bool beLastman = m_MarkBoard.IsLastMark(RoomData.Me.RolePos);
        if (isLeadDancer) {
            mLeadDance.UpdateLead(RoomData.Me.RolePos);
        }

        // 单轮结算后，宠物进行状态
        if(RoomData.Me!= null)
        {
            Pet pet = PetData.GetPlayerEquipedPet(RoomData.Me.RoleID);
            if (pet != null && pet.CurrentStyle == PlayerStyleType.Stage)
            {
                PetStageStyle petStyle = pet.GetComponent<PetStageStyle>();
                if (petStyle != null)
                {
                    if (m_nValidRound % m_nIntervalRound == 0)
                    {
                        if (isLeadDancer)
                        {
                            petStyle.SetPetMood(PetDanceMood.Happy);
                            petStyle.SetPetEmotion(PetDanceEmotion.Celebrate, false,false);
                        }
                        else if (beLastman)
                        {
                            petStyle.SetPetMood(PetDanceMood.Upset);
                            petStyle.SetPetEmotion(PetDanceEmotion.Cry, false,false);
                        }
                        else
                        {
                            petStyle.SetPetEmotion(PetDanceEmotion.Upset, false,false);
                        }
                    }

                    //重置随机表情时间
                    if (rank.Value == 1)
                    {
                        petStyle.SetPetEmotion(PetDanceEmotion.Upset, false,true);
                    }

                    //特殊判定后播放表情动作
                    if (nContinuousPCount != 0)
                    {
                        if (nContinuousPCount % 5 == 0)
                        {
                            petStyle.SetPetEmotion(PetDanceEmotion.BeProud, false,false);
                        }
                        else if (nContinuousPCount % 3 == 0)
                        {
                            petStyle.SetPetEmotion(PetDanceEmotion.PlayCute, false,false);
                        }
                    }
                }
            }
        }


        //package the result and send it to server
        GameMsg_C2S_ReportRoundMark resultMsg = new GameMsg_C2S_ReportRoundMark();
        // Round and rank are narrowed to byte, so a round above 255 wraps in the message. The rank
        // goes both into m_nKeyRank and as the single entry of m_lstRoundRank, with
        // RoomData.CheckKey attached.
        resultMsg.m_nRound = (byte)round;
        resultMsg.m_nKeyRank = (byte)rank.Value;
        resultMsg.m_nMark = (uint)roundMark.Value;

        resultMsg.m_lstRoundRank.Add((byte)rank.Value);

        resultMsg.m_strMD5Code = RoomData.CheckKey;

        resultMsg.m_nRoomType = (byte)RoomData.RoomType;
        NetworkMgr.SendMsg(resultMsg);

        if (!m_bIsShowTime && !m_bStopMissForShowTime)
        {
            // Same show-time suppression as in OnSyncRoundMark, applied to the main player.
            CommonLogicData.MainPlayer.gameObject.SendMessage("OnRankAction", (BeatResultRank)rank.Value,SendMessageOptions.DontRequireReceiver);
        }

        ContinuousBeatBonus bonus = CommonFunc.CalcuPerfectBonus(nContinuousPCount);
        CommonLogicData.MainPlayer.gameObject.SendMessage("OnBonusEffect", bonus, SendMessageOptions.DontRequireReceiver);      
    }

    /// <summary>
    /// Quit button handler; the button is shown only to non-dancers.
    /// </summary>
    void OnClick_QuitRoom() {

        OnQuitRoom();
    }
}
