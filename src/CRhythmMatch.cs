/*
 * Runs the client side of a rhythm-mode dance match. It turns the stage's round and show-time data
 * into timed timeline events and reacts to those events and to server messages, driving the mark
 * board, the lead dancer, player animations and stage pets. Server messages registered in OnAwake
 * update other dancers' marks and end the room. HandleBeatMark and HandleRoundMark take the local
 * player's own results, refresh the board and report them to the server. m_bMatchOpen is set in
 * OnMatchBegin and cleared at match end, and it gates the end-of-room settlement. The two
 * show-time flags mute rank animations from a stop-miss event until show time ends.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Common;
using LoveDance.Client.Network.Room;
using LoveDance.Client.Data.Setting;

public class CRhythmMatch : CMatchBase
{
    [SerializeField]
    private RhythmAnimation m_Animation;
    [SerializeField]
    private CMatchMarkBoard m_MarkBoard;
    [SerializeField]
    private Camera m_OperatorCam;
    [SerializeField]
    private GameObject m_btnQuitRoom;
    
    [SerializeField]
    private GameObject m_RankEffect;
    [SerializeField]
    private GameObject m_EffectNormal;

    /// <summary>
    /// The same object is returned by both StageInfo and StageDatail. SetMatchEvent reads its
    /// timings, round list and show-time list.
    /// </summary>
    private CRhythmStageInfo mStageInfo = new CRhythmStageInfo();
    private CMatchLeadDance mLeadDance = new CMatchLeadDance();
    private bool m_bIsDancer;
    /// <summary>
    /// True from OnMatchBegin until OnMatchEnd, or OnRoomEnd for a non-dancer, clears it. The
    /// check-and-clear keeps the end steps from running twice.
    /// </summary>
    private bool m_bMatchOpen;
    /// <summary>
    /// True between OnShowTimeBegin and OnShowTimeEnd; while set, rank animations are not played.
    /// </summary>
    private bool m_bIsShowTime;
    /// <summary>
    /// Set by the stop-miss event one round before show time begins and cleared with m_bIsShowTime,
    /// so rank animations stop a round early.
    /// </summary>
    private bool m_bStopMissForShowTime;
    /// <summary>
    /// Last combo bonus level seen by HandleBeatMark. A report and a bonus effect happen only when
    /// the newly computed level differs from it.
    /// </summary>
    private ContinuousBeatBonus m_OldBeatBonus;
    /// <summary>
    /// Dancer and audience counts cached in OnMatchBegin. With one dancer and no audience,
    /// HandleBeatMark skips the network report of combo changes.
    /// </summary>
    private int m_nPlayernCount;
    private int m_nAudienceCount;
    /// <summary>
    /// Pet reactions to board position fire only on rounds that are multiples of this, e.g. rounds
    /// 4, 8 and 12.
    /// </summary>
    private int m_nIntervalRound = 4;
    public override CMatchStageInfo StageInfo
    {
        get 
        {
            return mStageInfo;
        }
    }

    public CRhythmStageInfo StageDatail
    {
        get 
        {
            return mStageInfo;
        }
    }

    public bool MatchOpen
    {
        get
        {
            return m_bMatchOpen;
        }
    }

    public bool IsDancer
    {
        get
        {
            return m_bIsDancer;
        }
    }

    public override void OnAwake()
    {
        base.OnAwake();
        RegistRhythmMsg();
    }

    public override void OnUpdate()
    {
        // The rhythm animation and the lead dance advance only once the match has started, while
        // the base update runs every frame after them.
        if (IsStart)
        {
            m_Animation.OnUpdate();
            
            mLeadDance.OnUpdate(DeltaTime);  
        }

        base.OnUpdate();
    }
    /// <summary>
    /// Seconds that ShowResult waits before opening the score UI, set through
    /// SetShowResultDelayTime.
    /// </summary>
    float mShowResultDelayTime = 0;
    public override void SetShowResultDelayTime(float delayTime)
    {
        mShowResultDelayTime = delayTime;
    }
        
    void RegistRhythmMsg()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncRoundMark, OnSyncRoundMark);
        
        // Normal room end and lantern stage end share the same settlement handler.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EndRoomSuc, OnRoomEnd);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncEffectState, OnEffectState);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LanternStageEnd, OnRoomEnd);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncPetDanceEmotion, OnSyncPetEmotion);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetChallengeStageEnd, OnGetChallengeStageEnd);
    }

    void OnSyncPetEmotion(GameMsgBase msgbase)
    {
        LoveDance.Client.Network.Pet.GameMsg_S2C_SyncPetDanceEmotion msg = msgbase as LoveDance.Client.Network.Pet.GameMsg_S2C_SyncPetDanceEmotion;
        // The pet reacts only if the role is a dancer in this room and its equipped pet is in
        // stage style.
        RoomPlayer dancer = RoomData.GetPlayerInfoByID(RoleRoomType.Dancer, msg.m_nRoleID);
        if (dancer != null)
        {
            Pet pet = PetData.GetPlayerEquipedPet(msg.m_nRoleID);
            if (pet != null && pet.CurrentStyle == PlayerStyleType.Stage)
            {
                PetStageStyle petStage = pet.GetComponent<PetStageStyle>();
                if (petStage != null)
                {
                    petStage.SetPetEmotion((PetDanceEmotion)msg.m_nPetEmotionType);
                }
            }
        }
    }
    /// <summary>
    /// 实时广播当前有哪些Mark
    /// </summary>
    /// <param name="msgbase"></param>
    void OnSyncRoundMark(GameMsgBase msgbase)
    {
        GameMsg_S2C_SyncRoundMark msg = msgbase as GameMsg_S2C_SyncRoundMark;
        
        // 更新MarkBoard数据
        RoomData.ChangeMark(RoleRoomType.Dancer, (int)msg.m_nDancerPos, (int)msg.m_nRound, msg.m_nMark);
        m_MarkBoard.RefreshMark((int)msg.m_nDancerPos);

        // Board rank is read after RefreshMark, so it reflects this update. A dancer that is now
        // on top becomes the lead.
        bool isFirstMark = m_MarkBoard.IsTopMark((int)msg.m_nDancerPos);
        bool isLastMark = m_MarkBoard.IsLastMark((int)msg.m_nDancerPos);
        // 控制领舞
        if (isFirstMark)
        {
            mLeadDance.UpdateLead((int)msg.m_nDancerPos);  
        }

        PlayerBase player = RoomData.GetRoomPlayerByPos((int)msg.m_nDancerPos);
        if (player != null)
        {
            // m_nSpecial is treated as a combo count, e.g. 12 gives Lv2.
            ContinuousBeatBonus bonus = CalcComboBonus_RhythmMode((int)msg.m_nSpecial);
            // During show time, or in the round before it, the rank animation is muted, but the
            // bonus effect below still plays.
            if (!m_bIsShowTime && !m_bStopMissForShowTime)
            {
                player.gameObject.SendMessage("OnRankAction", (BeatResultRank)msg.m_nRank, SendMessageOptions.DontRequireReceiver);
            }
            player.gameObject.SendMessage("OnBonusEffect", bonus, SendMessageOptions.DontRequireReceiver);

            if (player.RoleAttr != null)
            {
                Pet pet = PetData.GetPlayerEquipedPet(player.RoleAttr.RoleID);
                if (pet != null && pet.CurrentStyle == PlayerStyleType.Stage)
                {
                    PetStageStyle petStage = pet.GetComponent<PetStageStyle>();
                    if (petStage != null)
                    {
                        // Every m_nIntervalRound rounds the pet reacts to the board: top is happy
                        // and celebrates, last is upset and cries, and any other place is upset.
                        if (((int)msg.m_nRound) % m_nIntervalRound == 0)
                        {
                            if (isFirstMark)
                            {
                                petStage.SetPetMood(PetDanceMood.Happy);
                                petStage.SetPetEmotion(PetDanceEmotion.Celebrate);
                            }
                            else if (isLastMark)
                            {
                                petStage.SetPetMood(PetDanceMood.Upset);
                                petStage.SetPetEmotion(PetDanceEmotion.Cry);
                            }
                            else
                            {
                                petStage.SetPetEmotion(PetDanceEmotion.Upset);
                            }
                        }
                        if (((int)msg.m_nRank) == 1)//大失误
                        {
                            petStage.SetPetEmotion(PetDanceEmotion.Upset, false, true);
                        }
                       
                    }
                }
            }
        }
    }

    void OnGetChallengeStageEnd(GameMsgBase msg)
    {
        // With no challenge score info the player goes straight back to the world. Result type 0
        // settles like a normal room end, and other types show a tip first.
        if (LoveDance.Client.Logic.DanceGroupChallenge.DanceGroupChallengeData.m_ScoreInfo != null)
        {
            if (LoveDance.Client.Logic.DanceGroupChallenge.DanceGroupChallengeData.m_ScoreInfo.m_nResType == 0)
            {
                OnRoomEnd(msg);
            }
            else
            {
                // A result type other than 1, 2 or 3 leaves the content empty but still shows the
                // box.
                string content = string.Empty;
                BackToWorldData backData = new BackToWorldData();
                if (LoveDance.Client.Logic.DanceGroupChallenge.DanceGroupChallengeData.m_ScoreInfo.m_nResType == 1)
                {
                    content = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Challenge_StageEndClose");
                    // Only result type 1 gives a second UI flag, so the return from the world
                    // opens the dance group UI.
                    ChallengeSwitchInfo info = new ChallengeSwitchInfo(UIFlag.UI_MyDanceGroup);
                    backData.m_SecondFlagToWorld = info;
                }
                else if (LoveDance.Client.Logic.DanceGroupChallenge.DanceGroupChallengeData.m_ScoreInfo.m_nResType == 2)
                {
                    content = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Challenge_StageEndKickOut");
                }
                else if (LoveDance.Client.Logic.DanceGroupChallenge.DanceGroupChallengeData.m_ScoreInfo.m_nResType == 3)
                {
                    content = LoveDance.Client.Data.Tips.SystemTips.GetTipsContent("Challenge_StageEndRemoved");
                }
                // Leaving happens only when the player confirms the box, which passes backData to
                // ChallengeToWorld.
                TipsBoxMgr.ShowOKTipsBox(content, ChallengeToWorld, backData);
            }
        }
        else
        {
            BackToWorldData backData = new BackToWorldData();
            ChallengeToWorld(backData);
        }
    }

    void ChallengeToWorld(object ob)
    {
        BackToWorldData backData = (BackToWorldData)ob;
        // The room is destroyed and the challenge score cleared before the return to the world
        // starts.
        RoomData.DestroyRoom();
        LoveDance.Client.Logic.DanceGroupChallenge.DanceGroupChallengeData.ClearChallengeScoreInfo();
        MainCoroutine.mainCoroutine.StartCoroutine(MainLogic.BackToWorld(UIFlag.UI_World, backData));
    }

    void OnRoomEnd(GameMsgBase msgbase)
    {
        // For a non-dancer whose match is still open, the server's end message closes it here and
        // stops the music.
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
            // If a dancer's own timeline has not yet reached OnMatchEnd, m_bMatchOpen is still
            // true and nothing is settled here.
            if (!m_bMatchOpen)
            {
                // Walks the four dancer positions and skips empty ones.
                for (int i = 0; i < 4; i++)
                {
                    PlayerBase player = RoomData.GetRoomPlayerByPos(i);
                    if (player != null)
                    {
                        bool isWinner = false;
                        RoomPlayer info = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);

                        // In a challenge room, every non-boss dancer counts as a winner.
                        if (RoomData.RoomType == CreateRoomType.Challenge)
                        {
                            if (info != null && !info.IsBoss)
                            {
                                isWinner = true;
                            }
                        } 
                        else
                        {
                            switch (RoomData.DanceMode)
                            {
                                case RoomDanceMode.SINGLE:
                                    // In single mode only the dancer in first place wins. Other
                                    // modes ask RoomData whether the dancer's team won.
                                    if (info != null && info.MarkInfo.Place == 1)
                                    {
                                        isWinner = true;
                                    }
                                    break;
                                default:
                                    if (info != null)
                                    {
                                        isWinner = RoomData.IsWinnerTeam(info);
                                    }
                                    break;
                            }
                            // Lantern result checks: on success every non-boss wins, and on
                            // failure every boss wins. These checks only ever set isWinner to
                            // true, so a winner from the mode check stays a winner.
                            if (info != null && !info.IsBoss && LoveDance.Client.Logic.Lantern.LanternData.m_IsSuc)
                            {
                                isWinner = true;
                            }
                            if (info != null && info.IsBoss && LoveDance.Client.Logic.Lantern.LanternData.m_IsSuc == false)
                            {
                                isWinner = true;
                            }
                        }
                        ShowSettleDown(false);
                        // RequireReceiver means the player object must handle OnEndAction.
                        player.gameObject.SendMessage("OnEndAction", isWinner, SendMessageOptions.RequireReceiver);  
                        Pet pet = PetData.GetPlayerEquipedPet(player.RoleAttr.RoleID);
                        if (pet != null && pet.CurrentStyle == PlayerStyleType.Stage)
                        {
                            PetStageStyle petStage = pet.GetComponent<PetStageStyle>();
                            if (petStage != null)
                            {
                                if (isWinner)
                                {
                                    petStage.SetPetMood(PetDanceMood.Happy);
                                }
                                else
                                {
                                    petStage.SetPetMood(PetDanceMood.Upset);
                                }
                            }
                        }
                        // Only the local player gets the win or lose cheer clip.
                        if (CommonLogicData.IsMainPlayer(player.RoleAttr.RoleID))
                        {
                            AudioClip cheer = isWinner ? WinClip : LoseClip;
                            player.gameObject.SendMessage("OnEndCheer", cheer, SendMessageOptions.DontRequireReceiver);
                        }
                    }
                }
                // Lantern and challenge rooms open their own score UI at once. Other rooms go
                // through ShowResult, which waits for the delay.
                if (RoomData.RoomType == CreateRoomType.Lantern)
                {
                    UIMgr.ShowUISync(UIFlag.UI_LanternStageScore, null, UIFlag.UI_Rhythm);
                }
                else if (RoomData.RoomType == CreateRoomType.Challenge)
                {
                    UIMgr.ShowUISync(UIFlag.UI_DanceGroupChallengeScore, null, UIFlag.UI_Rhythm);
                }
                else
                {
                    MainCoroutine.mainCoroutine.StartCoroutine(ShowResult());
                }

            }
        }
    }

    IEnumerator ShowResult()
    {
        // Gathers dancers in position order 0 to 3, keeping only those with a place above zero.
        List<RoomPlayer> players = new List<RoomPlayer>();
        int pos = 0;
        while (pos < 4)
        {
            RoomPlayer playerInfo = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, pos);

            if (playerInfo != null && playerInfo.MarkInfo.Place > 0)
            {
                players.Add(playerInfo);
            }
            pos++;
        }

        // The player list is built before the wait, so the UI gets the places as they stood when
        // settlement began.
        yield return new WaitForSeconds(mShowResultDelayTime);
        UIMgr.ShowUISync(UIFlag.UI_Score, players, UIFlag.UI_Rhythm);
    }

    void OnMatchPrepare(bool isDancer)
    {
        // Dancers get the operator camera and rank effects, and only non-dancers see the quit
        // button. The mark board is reset before the timeline is built.
        m_bIsDancer = isDancer;
        m_MarkBoard.InitBoard();
        m_OperatorCam.gameObject.SetActive(isDancer);
		m_RankEffect.SetActive(isDancer);
		m_EffectNormal.SetActive(isDancer);
		
        m_btnQuitRoom.SetActive(!m_bIsDancer); 
        SetMatchEvent();
    }

    void OnMatchBegin()
    {
        // Counts are cached here for HandleBeatMark's decision whether to report combo changes.
        m_nPlayernCount = RoomData.DancerCount();
        m_nAudienceCount = RoomData.AudienceCount();
        m_bMatchOpen = true;   
        mLeadDance.InitLead();
    }

    void OnMatchEnd(TimeLineElement tle)
    {
        // Runs once per match. If the player already quit it goes to the lobby, and otherwise a
        // dancer asks the server to end the room before the local settle-down and the end
        // animation.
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
                if (m_bIsDancer)
                {
                    NetworkMgr.SendMsg(new GameMsg_C2S_EndRoom() { m_nRoomType = (byte)RoomData.RoomType });
                }
                ShowSettleDown(true);
                m_Animation.OnMatchEnd();
            }
        }
    }

    void SetMatchEvent()
    {
        // Example: roundTime 2 and offset 10 put Ready at 8 with a time adjustment there, and Go
        // at 9.7.
        float roundTime = mStageInfo.RoundTime;
        float fReadyTime = mStageInfo.mOffset;
        //准备
        AddCountDown(fReadyTime - roundTime, MatchCountDown.Ready);
        AddAdjustTime(fReadyTime - roundTime);
        //开始
        AddCountDown(fReadyTime-0.3f, MatchCountDown.Go);	
        
        // If the offset leaves room for four rounds, the prepare dance starts four rounds before
        // the first beat. For example, offset 10 and roundTime 2 start it at 2. Otherwise it
        // starts one round before, e.g. offset 6 starts it at 4.
        float allPrepareTime = roundTime * 4f;
        if (fReadyTime >= allPrepareTime)
        {
            AddPrepareDance(fReadyTime-allPrepareTime);
        }
        else
        {
            AddPrepareDance(fReadyTime - roundTime); 
        }
        AddStartDance(mStageInfo.mDanceTime);	
        AddMatchEnd(mStageInfo.mMatchTime);
        // The queue state gets the dance start time and the song BPM as a ratio to the default
        // stage BPM.
        OnQueueState(mStageInfo.mDanceTime, RoomData.PlaySongBPM / PlayerStageStyle.DefaultBpm);
        //本地玩家
        if (m_bIsDancer)
        {            
            // Balls cover the track in passTime = roundTime / mKSpeed, so speed = track length /
            // passTime. For example, length 10, roundTime 2 and mKSpeed 2 give passTime 1 and
            // speed 10.
            float length = m_Animation.TrackLength;
            float passTime = roundTime / mStageInfo.mKSpeed;
            float speed = length / passTime;
            m_Animation.BallSpeed = speed;
            // Ball times start passTime before the first beat, so a ball added at ftime reaches
            // the end of the track on its beat.
            float ftime = fReadyTime - passTime;
            float endOffsetTime = 0.5f;
            int nAdjustTime = 0;
            // bBadBall marks a valid ball seen but not yet added, whose hold length is still
            // unknown. fTimeOld, keyBallTypeOld and bEndOld hold its data until it is added.
            bool bBadBall = false;
            float fTimeOld = ftime;
            RhythmBallType keyBallTypeOld = RhythmBallType.Begin;
            bool bEndOld = false;
            int nEndCount = 0;
            float fBallWidth = 0;
            // Each round is split into equal slots of roundTime / slot count. ftime moves one slot
            // per entry, so a pending ball can carry across rounds.
            foreach (CRhythmRoundInfo roundInfo in mStageInfo.RoundInfoList)
            {
                // A round of only Empty slots adds its whole length to ftime and counts toward a
                // run of rests.
                if (roundInfo.m_bAllEmpty)
                {
                    ftime += roundTime;	
                    nAdjustTime++;
                    continue;
                }
                // After at least RhythmMode_AdjustRound rest rounds in a row, a time adjustment is
                // added 0.5 s before the next round's first ball time.
                if (nAdjustTime >= PlayerSetting.RhythmMode_AdjustRound)
                {
                    AddAdjustTime(ftime - endOffsetTime);
                }                    
                nAdjustTime = 0;
                if (roundInfo != null && roundInfo.BallList.Count > 0)
                {
                    int ballCount = 0;
                    foreach (RhythmBallType oneball in roundInfo.BallList)
                    {
                        // Counts valid balls first, so the loop below can flag the last one in the
                        // round.
                        if (CRhythmBallType.IsValid(oneball))
                        {
                            ballCount++;
                        }
                    }
                    int nIndex = 0;
                    fBallWidth = roundTime / roundInfo.BallList.Count;
                    foreach (RhythmBallType ball in roundInfo.BallList)
                    {
                        if (CRhythmBallType.IsValid(ball))
                        {
                            nEndCount = 0;                            
                            // A new valid ball closes the pending one as a plain ball with zero
                            // width and zero count.
                            if (bBadBall)
                            {
                                bBadBall = false;     
                                AddRoundBall(fTimeOld, keyBallTypeOld, 0, bEndOld, 0);   
                            }
                            nIndex++;
                            bBadBall = true;
                            fTimeOld = ftime;
                            keyBallTypeOld = ball;                            
                            // Flags the ball as the last valid ball of its round.
                            bEndOld = (nIndex == ballCount)? true:false;
                        }
                        else if (RhythmBallType.Empty == ball)
                        {
                            // Empty slots after a valid ball extend the span measured by the next
                            // End.
                            nEndCount++;
                        }
                        else if (RhythmBallType.End == ball)
                        {
                            // End closes the pending ball as a hold ball covering the slots from
                            // it to the End. For example, with 4 slots in 2 s (0.5 s each) and
                            // slots Tap, Empty, End, the Tap gets width 2 × 0.5 × speed and count
                            // 2.
                            nEndCount++;                              
                            if (bBadBall)
                            {
                                bBadBall = false;  
                                AddRoundBall(fTimeOld, keyBallTypeOld, nEndCount*fBallWidth*speed, bEndOld, nEndCount);   
                            }
                            nEndCount = 0;
                        }
                        ftime += fBallWidth;
                    }                    
                }
            }
            // A ball still pending after the last round is added with the Empty slots counted
            // since it, using the last round's slot width.
            if (bBadBall)
            {
                bBadBall = false;                
                AddRoundBall(fTimeOld, keyBallTypeOld, nEndCount * fBallWidth * speed, bEndOld, nEndCount);   
            }
            //告诉server结束
            float fRoundAllOverTime = ftime+passTime+endOffsetTime;
            AddRoundOver(fRoundAllOverTime);	
        }
        //showtime
        foreach (CRhythmShowTime showTimeInfo in mStageInfo.ShowTimeList)
        {
            // 开始转圈之前，先向前提一圈棒
            int nBeginTime = showTimeInfo.BeginTime - 2;
            if (nBeginTime < 0)
            {
                nBeginTime = 0;
            }
            // Example: with BeginTime 5, roundTime 2 and offset 10, stop-miss is at 16 and show
            // time begins at 18. An EndTime of 8 ends it at 24. A BeginTime of 1 clamps the
            // stop-miss to the offset itself.
            AddStopMissForShowTime(fReadyTime + roundTime * nBeginTime);

            AddShowTimeBegin(fReadyTime + roundTime * (showTimeInfo.BeginTime - 1));
            AddShowTimeEnd(fReadyTime + roundTime * (showTimeInfo.EndTime - 1));
        }
    }
    /// <summary>
    /// 添加一轮中棒
    /// </summary>
    /// <param name="ftime"></param>
    /// <param name="ballType"></param>
    void AddRoundBall(float ftime, RhythmBallType ballType, float fBallWidth, bool bkeyBall, int ballCount)
    {
        // The function name is a string, so it must stay in step with the handler of that name.
        // The four params are pushed in a fixed order: type, width, last-in-round flag, slot
        // count.
        TimeLineElement RoundBall = new TimeLineElement();
        RoundBall.m_functionName = "OnAddRoundBall";
        RoundBall.m_Time = ftime;
        RoundBall.pushParam(ballType);
        RoundBall.pushParam(fBallWidth);
        RoundBall.pushParam(bkeyBall);
        RoundBall.pushParam(ballCount);
        AddEvent(RoundBall);
    }
    /// <summary>
    /// 开始转圈，视为miss状态，停止判定
    /// </summary>
    void AddStopMissForShowTime(float ftime)
    {
        TimeLineElement showTime = new TimeLineElement();
        // This string names the handler OnStopMissForShowTime below, so a rename must change both.
        showTime.m_functionName = "OnStopMissForShowTime";
        showTime.m_Time = ftime;
        AddEvent(showTime);
    }

    void OnStopMissForShowTime(TimeLineElement tle)
    {
        // From here until OnShowTimeEnd, rank animations are muted for both local and synced
        // results.
        m_bStopMissForShowTime = true;
    }

    void OnRoundOver()
    {
        // Turns off the dancer-only objects that OnMatchPrepare turned on.
        m_OperatorCam.gameObject.SetActive(false);
        m_RankEffect.SetActive(false);
        m_EffectNormal.SetActive(false);
    }

    void OnShowTimeBegin(TimeLineElement tle)
    {
        m_bIsShowTime = true;
        for (int pos = 0; pos < 4; pos++)
        {
            PlayerBase player = RoomData.GetRoomPlayerByPos(pos);
            if (player != null)
            {
                // Each player is told whether they are on top of the board as show time begins.
                player.gameObject.SendMessage("OnShowTimeBegin", m_MarkBoard.IsTopMark(pos), SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void OnShowTimeEnd(TimeLineElement tle)
    {
        for (int pos = 0; pos < 4; pos++)
        {
            PlayerBase player = RoomData.GetRoomPlayerByPos(pos);
            if (player != null)
            {
                // RequireReceiver means every player object present must handle OnEndShowTime.
                // Both flags are cleared after the players are told.
                player.gameObject.SendMessage("OnEndShowTime", SendMessageOptions.RequireReceiver);
            }
        }
        m_bIsShowTime = false;
        m_bStopMissForShowTime = false;
    }

    /// <summary>
    /// The beat mark is stored on the local player's mark info and the board is refreshed. The pet
    /// reacts to combo milestones.
    /// </summary>
    public void HandleBeatMark(int round, WrappedInt beatMark, WrappedInt comboCount)
    {
        // 本地记录Bit Mark，更新MarkBoard
        if (RoomData.Me != null)
        {
            RoomData.Me.MarkInfo.ObtainMark(round, (uint)beatMark.Value);
            m_MarkBoard.RefreshMark(RoomData.Me.RolePos);

            Pet pet = PetData.GetPlayerEquipedPet(RoomData.Me.RoleID);
            if (pet != null && pet.CurrentStyle == PlayerStyleType.Stage)
            {
                PetStageStyle petStage = pet.GetComponent<PetStageStyle>();
                if (petStage != null && comboCount.Value != 0)
                {
                    // Multiples of 50 are checked first, so 150 gives BeProud. Other multiples of
                    // 30 give PlayCute, e.g. 30, 60 and 90, and a combo of 0 gives no reaction.
                    if (comboCount.Value % 50 == 0)
                    {
                        petStage.SetPetEmotion(PetDanceEmotion.BeProud, true);
                    }
                    else if (comboCount.Value % 30 == 0)
                    {
                        petStage.SetPetEmotion(PetDanceEmotion.PlayCute, true);
                    }
                }
            }
        }
        // 获取连击数奖励
        ContinuousBeatBonus nowBonus = CalcComboBonus_RhythmMode(comboCount.Value);       
        // 广播连击变化
        if (m_OldBeatBonus != nowBonus)
        {
            // The report and the bonus effect fire only when the bonus level changes, e.g. when
            // the combo goes from 9 to 10 (Lv1 to Lv2), not on every beat.
            m_OldBeatBonus = nowBonus;

            // The combo change is sent only when someone else is watching: another dancer or any
            // audience.
            if (m_nPlayernCount > 1 || m_nAudienceCount > 0)
            {
                NetworkMgr.SendMsg(new GameMsg_C2S_ReportEffectChange(RoomData.Me.MarkInfo.Mark, comboCount.Value, (byte)round, RoomData.CheckKey) { m_nRoomType = (byte)RoomData.RoomType });
            }

            PlayerBase player = CommonLogicData.MainPlayer;
            if (player != null)
            {
                player.gameObject.SendMessage("OnBonusEffect", nowBonus, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                Debug.LogError("CRhythmMatch HandleBeatMark, PlayerBase can not be null.");
            }
        }
    }

    /// <summary>
    /// The local player's board place decides the lead dancer and the pet reaction. The round
    /// result is then always reported to the server, and the local rank animation plays unless show
    /// time is near.
    /// </summary>
    public void HandleRoundMark(int round, WrappedInt roundMark, WrappedInt keyRank, List<WrappedInt> roundRank)
    {
        // 更新MarkBoard 和领舞状态
        if (RoomData.Me != null)
        {
            // Board rank is read from the board as it stands, since this method does not call
            // RefreshMark.
            bool isFirstMark = m_MarkBoard.IsTopMark(RoomData.Me.RolePos);
            bool isLastMark = m_MarkBoard.IsLastMark(RoomData.Me.RolePos);
            if (isFirstMark)
            {
                mLeadDance.UpdateLead(RoomData.Me.RolePos);  
            }

            Pet pet = PetData.GetPlayerEquipedPet(RoomData.Me.RoleID);
            if (pet != null && pet.CurrentStyle == PlayerStyleType.Stage)
            {
                PetStageStyle petStage = pet.GetComponent<PetStageStyle>();
                if (petStage != null)
                {
                    if (round % m_nIntervalRound == 0)
                    {
                        if (isFirstMark)
                        {
                            petStage.SetPetMood(PetDanceMood.Happy);
                            petStage.SetPetEmotion(PetDanceEmotion.Celebrate);
                        }
                        else if (isLastMark)
                        {
                            petStage.SetPetMood(PetDanceMood.Upset);
                            petStage.SetPetEmotion(PetDanceEmotion.Cry);
                        }
                        else
                        {
                            petStage.SetPetEmotion(PetDanceEmotion.Upset);
                        }
                    }
                    if (keyRank.Value == 1)//大失误
                    {
                        petStage.SetPetEmotion(PetDanceEmotion.Upset, false, true);
                    }
                }
            }
        }
        // 广播Mark
        GameMsg_C2S_ReportRoundMark msgRoundMark = new GameMsg_C2S_ReportRoundMark();
        msgRoundMark.m_nRound = (byte)round;
        msgRoundMark.m_nKeyRank = (byte)keyRank.Value;
        msgRoundMark.m_nMark = (uint)roundMark.Value;
        msgRoundMark.m_nRoomType = (byte)RoomData.RoomType;
        // Each per-slot rank is narrowed to a byte in the report.
        foreach (WrappedInt rank in roundRank)
        {
            msgRoundMark.m_lstRoundRank.Add((byte)rank.Value);
        }
        msgRoundMark.m_strMD5Code = RoomData.CheckKey;
        NetworkMgr.SendMsg(msgRoundMark);
        
        // 反馈给本地玩家
        // 转圈后，关闭Rank动画显示，提高表现力
        if (!m_bIsShowTime && !m_bStopMissForShowTime)
        {
            // The rank animation is muted from the stop-miss event until show time ends.
            PlayerBase player = CommonLogicData.MainPlayer;
            if (player != null)
            {
                player.gameObject.SendMessage("OnRankAction", (BeatResultRank)keyRank.Value, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                Debug.LogError("CRhythmMatch HandleRoundMark, PlayerBase can not be null.");
            }
        }
    }

    /// <summary>
    /// Maps a combo count to a bonus level: below 5 is None, 5 to 9 Lv1, 10 to 29 Lv2, 30 to 49
    /// Lv3, 50 to 79 Lv4, and 80 or more Lv5. For example, 35 gives Lv3. Higher thresholds are
    /// checked first.
    /// </summary>
    public static ContinuousBeatBonus CalcComboBonus_RhythmMode(int comboCount)
    {
        ContinuousBeatBonus bonus = ContinuousBeatBonus.None;
        if (comboCount >= 80)
        {
            bonus = ContinuousBeatBonus.Lv5;
        }
        else if (comboCount >= 50)
        {
            bonus = ContinuousBeatBonus.Lv4;
        }
        else if (comboCount >= 30)
        {
            bonus = ContinuousBeatBonus.Lv3;
        }
        else if (comboCount >= 10)
        {
            bonus = ContinuousBeatBonus.Lv2;
        }
        else if (comboCount >= 5)
        {
            bonus = ContinuousBeatBonus.Lv1;
        }

        return bonus;
    }

    /// <summary>
    /// A synced combo change from another dancer. It updates the board and the lead like a round
    /// mark, but plays only the bonus effect, with no rank animation or pet reaction.
    /// </summary>
    void OnEffectState(GameMsgBase msgbase)
    {
        GameMsg_S2C_SyncEffectState msg = msgbase as GameMsg_S2C_SyncEffectState;
        
        // 更新MarkBoard数据
        RoomData.ChangeMark(RoleRoomType.Dancer, (int)msg.m_nDancerPos, (int)msg.m_nRound, msg.m_nMark);
        m_MarkBoard.RefreshMark((int)msg.m_nDancerPos);
        // 控制领舞
        if (m_MarkBoard.IsTopMark((int)msg.m_nDancerPos))
        {
            mLeadDance.UpdateLead((int)msg.m_nDancerPos);  
        }

        ContinuousBeatBonus bonus = CalcComboBonus_RhythmMode((int)msg.m_nSpecial);
        PlayerBase player = RoomData.GetRoomPlayerByPos((int)msg.m_nDancerPos);
        if (player != null)
        {
            player.gameObject.SendMessage("OnBonusEffect", bonus, SendMessageOptions.DontRequireReceiver);
        }
    }
    
    /// <summary>
    /// The quit button, which OnMatchPrepare shows only to non-dancers, goes through the base
    /// class's quit.
    /// </summary>
    void OnClick_QuitRoom()
    {
        OnQuitRoom();
    }
}
