/*
 * Runs one rainbow-ball dance match on the client. It turns the stage info into a timeline of
 * countdowns, round bars, balls, hidden-UI spans and show-time spans, and it reacts to server
 * messages about marks, effects, pet emotions and room end. OnMatchPrepare sets mIsDancer before
 * anything is scheduled, and that flag decides whether round bars and balls are added at all.
 * During play, HandleBeatMark and HandleRoundMark carry the local player's scores to the mark
 * board, the pet and the server, while OnSyncRoundMark and OnEffectState apply other dancers'
 * results. The timeline handlers and the message handlers share the mIsDancer, mMatchOpen and
 * show-time flags, and OnRoomEnd reads them to choose between the lobby, the settle-down view and
 * the score screens.
 */
using LoveDance.Client.Common;
using LoveDance.Client.Data;
using LoveDance.Client.Data.Setting;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Lantern;
using LoveDance.Client.Logic.Tips;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Lantern;
using LoveDance.Client.Network.Pet;
using LoveDance.Client.Network.Room;
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Logic.DanceGroupChallenge;
using UnityEngine;

public class RainbowMatch : CMatchBase
{
	private CRainbowStageInfo mStageInfo = new CRainbowStageInfo();
	private CMatchLeadDance mLeadDance = new CMatchLeadDance();

	[SerializeField] private RainbowAnimation m_Animation;
	[SerializeField] private CMatchMarkBoard m_MarkBoard;
	[SerializeField] private Camera m_OperatorCam;
	[SerializeField] private Camera m_EffectCam;
	[SerializeField] private Transform m_BeginPos;
	[SerializeField] private Transform m_CheckPos;
	[SerializeField] private Transform m_CheckEdgeRight;
	[SerializeField] private GameObject m_btnQuitRoom;

	private bool mIsDancer;
	private bool mMatchOpen;
	private bool m_bIsShowTime;
	private bool m_bStopMissForShowTime;

	/// <summary>
	/// Holds the last combo bonus level that HandleBeatMark acted on. A report and an effect go out
	/// only when the newly computed level differs from it.
	/// </summary>
	private ContinuousBeatBonus m_OldBeatBonus;
	private int m_nIntervalRound = 4;//每隔四个round会重新播放表情

	/// <summary>
	/// These counts gate the effect-change report in HandleBeatMark, which is sent only when there
	/// is more than one player or at least one audience member.
	/// </summary>
	private int m_nPlayernCount;
	private int m_nAudienceCount;

	public override CMatchStageInfo StageInfo { get { return this.mStageInfo; } }

	public bool IsDancer { get { return this.mIsDancer; } }
	public bool MatchOpen { get { return this.mMatchOpen; } }

	/// <summary>
	/// Seconds that ShowResult waits before it opens the score screen, set through
	/// SetShowResultDelayTime.
	/// </summary>
	private float mShowResultDelayTime;

	public override void OnAwake()
	{
		base.OnAwake();

		this.RegistAuditionMsg();
	}

	/// <summary>
	/// The room-end message and the lantern-stage-end message both go to OnRoomEnd.
	/// </summary>
	void RegistAuditionMsg()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncRoundMark, this.OnSyncRoundMark);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EndRoomSuc, this.OnRoomEnd);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncEffectState, this.OnEffectState);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LanternStageEnd, this.OnRoomEnd);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncPetDanceEmotion, this.OnSyncPetEmotion);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetChallengeStageEnd, this.OnGetChallengeStageEnd);
	}

	void OnSyncPetEmotion(GameMsgBase msgbase)
	{
		// Acts only when the role is a dancer in this room and its equipped pet is in stage style
		// with a PetStageStyle component.
		GameMsg_S2C_SyncPetDanceEmotion msg = (GameMsg_S2C_SyncPetDanceEmotion)msgbase;
		RoomPlayer playerInfo = RoomData.GetPlayerInfoByID(RoleRoomType.Dancer, msg.m_nRoleID);
		if (playerInfo != null)
		{
			Pet pet = PetData.GetPlayerEquipedPet(msg.m_nRoleID);
			if (pet != null && pet.CurrentStyle == PlayerStyleType.Stage)
			{
				PetStageStyle noteStyle = pet.GetComponent<PetStageStyle>();
				if (noteStyle != null)
				{
					noteStyle.SetPetEmotion((PetDanceEmotion)msg.m_nPetEmotionType);
				}
			}
		}
	}

	void OnSyncRoundMark(GameMsgBase msg)
	{
		var roundMarkInfo = msg as GameMsg_S2C_SyncRoundMark;
		// The mark is stored before the board refreshes, because IsTopMark and IsLastMark below
		// read the refreshed standings.
		RoomData.ChangeMark(RoleRoomType.Dancer, roundMarkInfo.m_nDancerPos, roundMarkInfo.m_nRound, roundMarkInfo.m_nMark);
		this.m_MarkBoard.RefreshMark(roundMarkInfo.m_nDancerPos);

		var isTopScore = this.m_MarkBoard.IsTopMark(roundMarkInfo.m_nDancerPos);
		var isLastScore = this.m_MarkBoard.IsLastMark(roundMarkInfo.m_nDancerPos);
		if (isTopScore)
		{
			this.mLeadDance.UpdateLead(roundMarkInfo.m_nDancerPos);
		}

		PlayerBase player = RoomData.GetRoomPlayerByPos(roundMarkInfo.m_nDancerPos);
		if (player != null)
		{
			var bonus = CalcComboBonus(roundMarkInfo.m_nSpecial);
			// Rank animations are held back during show time and from the stop-miss point one
			// round before it, but the bonus effect still plays.
			if (this.m_bIsShowTime == false && m_bStopMissForShowTime == false)
			{
				player.gameObject.SendMessage("OnRankAction", (BeatResultRank)roundMarkInfo.m_nRank, SendMessageOptions.DontRequireReceiver);
			}
			player.gameObject.SendMessage("OnBonusEffect", bonus, SendMessageOptions.DontRequireReceiver);
			if (player.RoleAttr != null)
			{
				Pet pet = PetData.GetPlayerEquipedPet(player.RoleAttr.RoleID);
				if (pet != null && pet.CurrentStyle == PlayerStyleType.Stage)
				{
					PetStageStyle noteStyle = pet.GetComponent<PetStageStyle>();
					if (noteStyle != null)
					{
						//每隔四个round会重新播放表情
						if (roundMarkInfo.m_nRound % m_nIntervalRound == 0)
						{
							if (isTopScore)
							{
								noteStyle.SetPetMood(PetDanceMood.Happy);
								noteStyle.SetPetEmotion(PetDanceEmotion.Celebrate);
							}
							else if (isLastScore)
							{
								noteStyle.SetPetMood(PetDanceMood.Upset);
								noteStyle.SetPetEmotion(PetDanceEmotion.Cry);
							}
							else
							{
								noteStyle.SetPetEmotion(PetDanceEmotion.Upset);
							}
						}
						// A rank of 1 plays an extra Upset emotion in any round, after the
						// interval emotion when both apply.
						if (roundMarkInfo.m_nRank == 1)//miss播放表情
						{
							noteStyle.SetPetEmotion(PetDanceEmotion.Upset, false, true);
						}
					}
				}
			}
		}
	}

	void OnGetChallengeStageEnd(GameMsgBase msg)
	{
		// With no score info the client returns straight to the world. Otherwise m_nResType 0 ends
		// the room normally, and any other value shows an OK box whose callback returns to the
		// world.
		if(DanceGroupChallengeData.m_ScoreInfo != null)
		{
			if(DanceGroupChallengeData.m_ScoreInfo.m_nResType == 0)
			{
				this.OnRoomEnd(msg);
			}
			else
			{
				string sContent = string.Empty;
				BackToWorldData backData = new BackToWorldData();
				// Type 1 also sets a second flag so that the return to the world opens the dance
				// group UI. A type outside 1 to 3 shows the box with empty content.
				if(DanceGroupChallengeData.m_ScoreInfo.m_nResType == 1)
				{

					sContent = SystemTips.GetTipsContent("Challenge_StageEndClose");
					ChallengeSwitchInfo showInfo = new ChallengeSwitchInfo(UIFlag.UI_MyDanceGroup, null);
					backData.m_SecondFlagToWorld = showInfo;
				}
				else if(DanceGroupChallengeData.m_ScoreInfo.m_nResType == 2)
				{
					sContent = SystemTips.GetTipsContent("Challenge_StageEndKickOut");
				}
				else if(DanceGroupChallengeData.m_ScoreInfo.m_nResType == 3)
				{
					sContent = SystemTips.GetTipsContent("Challenge_StageEndRemoved");
				}
				TipsBoxMgr.ShowOKTipsBox(sContent, ChallengeToWorld, backData);
			}
		}
		else
		{
			BackToWorldData backData = new BackToWorldData();
			this.ChallengeToWorld(backData);
		}
	}

	void ChallengeToWorld(object ob)
	{
		// ob must be a BackToWorldData, passed either directly by OnGetChallengeStageEnd or
		// through the tips box callback.
		BackToWorldData backData = (BackToWorldData)ob;
		RoomData.DestroyRoom();
		DanceGroupChallengeData.ClearChallengeScoreInfo();
		MainCoroutine.mainCoroutine.StartCoroutine(MainLogic.BackToWorld(UIFlag.UI_World, backData));
	}

	void OnRoomEnd(GameMsgBase msg)
	{
		// An audience member's match is still open when the room ends, so it is closed and its
		// music cleared here.
		if (!this.mIsDancer && this.mMatchOpen)
		{
			this.mMatchOpen = false;
			this.ClearMusic();
		}

		if (RoomData.HasQuit)
		{
			this.BackToLobby();
		}
		else if (!this.mMatchOpen)
		{
			for (int i = 0; i < 4; i++)
			{
				PlayerBase player = RoomData.GetRoomPlayerByPos(i);
				if (player != null)
				{
					bool isWin = false;
					RoomPlayer playerInfo = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, i);

					// In challenge rooms every non-boss dancer wins. Other rooms use first place
					// in single mode or the winning team otherwise. The lantern result then
					// overrides that: on success every non-boss wins, on failure every boss wins,
					// and all others keep the earlier result.
					if (RoomData.RoomType == CreateRoomType.Challenge)
					{
						if (playerInfo != null && !playerInfo.IsBoss)
						{
							isWin = true;
						}
					}
					else
					{
						var danceMode = RoomData.DanceMode;
						if (danceMode == RoomDanceMode.SINGLE)
						{
							if (playerInfo != null && playerInfo.MarkInfo.Place == 1)
							{
								isWin = true;
							}
						}
						else
						{
							if (playerInfo != null)
							{
								isWin = RoomData.IsWinnerTeam(playerInfo);
							}
						}

						if (playerInfo != null && LanternData.m_IsSuc == true && !playerInfo.IsBoss)
						{
							isWin = true;
						}

						if (playerInfo != null && LanternData.m_IsSuc == false && playerInfo.IsBoss)
						{
							isWin = true;
						}
					}
					
					this.ShowSettleDown(false);//隐藏主界面的Ui
					player.gameObject.SendMessage("OnEndAction", isWin);
					PetStageStyle petStageStyle = null;
					Pet pet = PetData.GetPlayerEquipedPet(player.RoleAttr.RoleID);
					if (pet != null && pet.CurrentStyle == PlayerStyleType.Stage)
					{
						petStageStyle = pet.GetComponent<PetStageStyle>();
						if (petStageStyle != null)
						{
							if (isWin)
							{
								petStageStyle.SetPetMood(PetDanceMood.Happy);
							}
							else
							{
								petStageStyle.SetPetMood(PetDanceMood.Upset);
							}
						}
					}
					if (CommonLogicData.IsMainPlayer(player.RoleAttr.RoleID))
					{
						// Only the local player receives a win or lose cheer clip.
						AudioClip cheerClip = isWin ? this.WinClip : this.LoseClip;
						player.gameObject.SendMessage("OnEndCheer", cheerClip, SendMessageOptions.DontRequireReceiver);
					}
				}
			}

			// Lantern and challenge rooms open their own score screens at once, while other rooms
			// go through ShowResult after the delay.
			if (RoomData.RoomType == CreateRoomType.Lantern)
			{
				UIMgr.ShowUISync(UIFlag.UI_LanternStageScore, null, UIFlag.UI_Rainbow);
			}
			else if(RoomData.RoomType == CreateRoomType.Challenge)
			{
				UIMgr.ShowUISync(UIFlag.UI_DanceGroupChallengeScore, null, UIFlag.UI_Rainbow);
			}
			else
			{
				MainCoroutine.mainCoroutine.StartCoroutine(this.ShowResult());
			}
		}
	}

	IEnumerator ShowResult()
	{
		// Collects, in position order, the dancers in positions 0 to 3 whose place is above 0. The
		// list is built before the wait, and the score screen receives it.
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
		yield return new WaitForSeconds(this.mShowResultDelayTime);
		UIMgr.ShowUISync(UIFlag.UI_Score, players, UIFlag.UI_Rainbow);
	}

	private void OnEffectState(GameMsgBase msg)
	{
		GameMsg_S2C_SyncEffectState effectMsg = (GameMsg_S2C_SyncEffectState)msg;
		// Handled like a round mark (mark, board, lead and bonus effect) but with no rank
		// animation and no pet emotion.
		RoomData.ChangeMark(RoleRoomType.Dancer, effectMsg.m_nDancerPos, effectMsg.m_nRound, effectMsg.m_nMark);
		this.m_MarkBoard.RefreshMark(effectMsg.m_nDancerPos);
		var isTopScore = this.m_MarkBoard.IsTopMark(effectMsg.m_nDancerPos);
		if (isTopScore)
		{
			this.mLeadDance.UpdateLead(effectMsg.m_nDancerPos);
		}
		PlayerBase player = RoomData.GetRoomPlayerByPos(effectMsg.m_nDancerPos);
		if (player != null)
		{
			var bonus = CalcComboBonus(effectMsg.m_nSpecial);

			player.gameObject.SendMessage("OnBonusEffect", bonus, SendMessageOptions.DontRequireReceiver);
		}
	}

	public override void OnUpdate()
	{
		// Animation and lead tracking advance only after the match starts, while the base update
		// runs every frame.
		if (this.IsStart)
		{
			this.m_Animation.OnUpdate();
			this.mLeadDance.OnUpdate(this.DeltaTime);
		}

		base.OnUpdate();
	}
	public override void SetShowResultDelayTime(float delayTime)
	{
		this.mShowResultDelayTime = delayTime;
	}

	private void SetMatchEvent()
	{
		// All times here are seconds on the match timeline. With roundTime 2 and offset 10, Ready
		// and an adjust point fall at 8 and Go at 9.7. Because 10 is at least four rounds (8),
		// prepare-dance lands at 2, whereas an offset of 6 would put it at 4.
		float roundTime = this.mStageInfo.RoundTime;
		float offset = this.mStageInfo.mOffset;
		this.AddCountDown(offset - roundTime, MatchCountDown.Ready);

		this.AddAdjustTime(offset - roundTime);

		this.AddCountDown(offset - 0.3f, MatchCountDown.Go);

		float delayTime = roundTime * 4f;
		if (offset >= delayTime)
		{
			this.AddPrepareDance(offset - delayTime);
		}
		else
		{
			this.AddPrepareDance(offset - roundTime);
		}

		this.AddStartDance(this.mStageInfo.mDanceTime);
		this.AddMatchEnd(this.mStageInfo.mMatchTime);//实际音乐结束的时间

		this.OnQueueState(this.mStageInfo.mDanceTime, RoomData.PlaySongBPM / PlayerStageStyle.DefaultBpm);

		if (this.mIsDancer)
		{

			// Balls travel from m_BeginPos to m_CheckPos in roundTime / mKSpeed seconds. For
			// example, a 10-unit distance with roundTime 2 and mKSpeed 1 gives a moveTime of 2 and
			// a BallSpeed of 5.
			float stageArea = Mathf.Abs(this.m_CheckPos.position.x - this.m_BeginPos.position.x);
			float moveTime = roundTime / this.mStageInfo.mKSpeed;
			float moveSpeed = stageArea / moveTime;
			this.m_Animation.BallSpeed = moveSpeed;

			// Each ball is scheduled moveTime early so that it reaches the check position on its
			// beat. Lead-in bars step back from one round before that point: with time 8 and
			// roundTime 2 the bars fall at 6 and 4, and they stop once rtime is no longer above
			// one round.
			float time = offset - moveTime;
			for (float rtime = time - roundTime; rtime > roundTime; rtime -= roundTime)
			{
				this.AddRoundBar(rtime);
			}

			float inHideUITime = 0.5f;
			float inShowUITime = 0.1f;
			int allEmptyRound = 0;//球大全空时
			foreach (var round in this.mStageInfo.RoundInfoList)//App 中添加一轮球的秒数
			{
				// An all-empty round adds no bar or ball, but it still advances time by one round
				// and counts toward a run of empty rounds.
				if (round.m_bAllEmpty)
				{
					time += roundTime;
					allEmptyRound++;
				}
				else
				{
					//处理本轮前全空时,隐藏玩家的Ui
					if (allEmptyRound >= SystemSetting.AdjustRound)//连续空轮
					{
						// After a run of empty rounds at least AdjustRound long, an adjust point
						// is placed 0.5 s before this round, and the UI is hidden only for the
						// rounds beyond AdjustRound. If AdjustRound were 2 and three rounds were
						// empty, useAdjustRound would be 1, so the UI would hide from one round
						// before time plus 0.1 until time minus 0.1.
						int useAdjustRound = allEmptyRound - SystemSetting.AdjustRound; 
						float hideUIBeginTime = time - useAdjustRound * roundTime;
						if (useAdjustRound > 0)
						{
							this.AddHideUIBegin(hideUIBeginTime + inShowUITime);
							this.AddHideUIEnd(time - inShowUITime);
						}
						this.AddAdjustTime(time - inHideUITime);
					}
					allEmptyRound = 0;
					this.AddRoundBar(time);//round

					if (round != null && round.BallList.Count > 0)
					{
						// Valid balls are counted first so that the last valid ball in the round
						// can be flagged as the key ball.
						int validBallNum = 0;
						foreach (var ball in round.BallList)
						{
							if (ball > RainbowBallType.Empty && ball < RainbowBallType.AllBallMax)
							{
								validBallNum++;
							}
						}
						int validBall = 0;
						// Every slot, empty or not, takes an equal share of the round. With
						// roundTime 2 and slots Red, Empty, Blue, Empty, Red falls at time and
						// Blue at time + 1 as the key ball, and time ends one round later.
						float interval = roundTime / round.BallList.Count;
						foreach (var ball in round.BallList)
						{
							if (ball > RainbowBallType.Empty && ball < RainbowBallType.AllBallMax)
							{
								validBall++;
								bool isKeyBall = (validBall == validBallNum) ? true : false;
								this.AddRoundBall(time, ball, isKeyBall);//轮球的开始时间 轮球的种类（颜色）
							}
							time += interval;

						}
					}
				}
			}

			// The cameras switch off half a second after the last scheduled ball has had its
			// moveTime to travel.
			float roundOverTime = time + moveTime + 0.5f;
			this.AddRoundOver(roundOverTime);
		}

		foreach (CRainbowShowTime info in this.mStageInfo.ShowTimeList)
		{
			// Show-time begin and end are counted in rounds from offset, starting at 1. BeginTime
			// 5 and EndTime 8 put stop-miss at offset + 3 rounds, the begin at offset + 4 and the
			// end at offset + 7, and a BeginTime of 1 clamps stop-miss to offset.
			int ntime = info.BeginTime-2;
			if(ntime < 0)
			{
				ntime = 0;
			}
			this.AddStopMissForShowTime(offset + roundTime * ntime);
			this.AddShowTimeBegin(offset + roundTime * (info.BeginTime - 1));
			this.AddShowTimeEnd(offset + roundTime * (info.EndTime - 1));
		}
	}

	/// <summary>
	/// Each Add helper queues one TimeLineElement at the given time, with m_functionName set to the
	/// handler for that event and any parameters pushed in order.
	/// </summary>
	private void AddStopMissForShowTime(float ftime)
	{
		TimeLineElement ele = new TimeLineElement();
		ele.m_functionName = "OnStopMissForShowTime";
		ele.m_Time = ftime;
		this.AddEvent(ele);
	}

	private void AddRoundBall(float ftime, RainbowBallType ballType, bool keyBall)
	{
		TimeLineElement ele = new TimeLineElement();
		ele.m_functionName = "OnRoundBall";
		ele.m_Time = ftime;
		ele.pushParam(ballType);
		ele.pushParam(keyBall);
		this.AddEvent(ele);
	}

	private void AddRoundBar(float ftime)
	{
		TimeLineElement ele = new TimeLineElement();
		ele.m_functionName = "OnRoundBar";
		ele.m_Time = ftime;
		this.AddEvent(ele);
	}

	private void AddHideUIBegin(float ftime)
	{
		TimeLineElement ele = new TimeLineElement();
		ele.m_functionName = "OnHideUIBegin";
		ele.m_Time = ftime;
		this.AddEvent(ele);
	}

	private void AddHideUIEnd(float ftime)
	{
		TimeLineElement ele = new TimeLineElement();
		ele.m_functionName = "OnHideUIEnd";
		ele.m_Time = ftime;
		this.AddEvent(ele);
	}

	private void OnMatchPrepare(bool isDancer)
	{
		// mIsDancer is set before SetMatchEvent, which schedules round bars and balls only for
		// dancers. Non-dancers get no operator or effect camera and see the quit button instead.
		this.mIsDancer = isDancer;

		this.m_MarkBoard.InitBoard();
		this.m_OperatorCam.gameObject.SetActive(isDancer);
		this.m_EffectCam.gameObject.SetActive(isDancer);
		this.m_btnQuitRoom.SetActive(!this.mIsDancer);

		this.SetMatchEvent();
	}

	private void OnMatchBegin()
	{
		this.mMatchOpen = true;
		this.mLeadDance.InitLead();
	}

	private void OnMatchEnd(TimeLineElement tle)
	{
		// The open flag limits this to one run per open match. A player who has quit returns to
		// the lobby; otherwise a dancer reports the room end and the settle-down view is shown.
		if (this.mMatchOpen)
		{
			this.mMatchOpen = false;
			this.ClearMusic();

			if (RoomData.HasQuit)
			{
				this.BackToLobby();
			}
			else
			{
				if (this.mIsDancer)
				{
					NetworkMgr.SendMsg(new GameMsg_C2S_EndRoom(){ m_nRoomType = (byte)RoomData.RoomType});
				}

				this.ShowSettleDown(true);
			}
		}
	}

	private void OnRoundOver()
	{
		this.m_OperatorCam.gameObject.SetActive(false);
		this.m_EffectCam.gameObject.SetActive(false);
	}

	private void OnStopMissForShowTime(TimeLineElement tle)
	{
		// This flag is set one round before show time so that rank animations stop early, and
		// OnShowTimeEnd clears it.
		m_bStopMissForShowTime = true;
	}

	private void OnShowTimeBegin(TimeLineElement tle)
	{
		this.m_bIsShowTime = true;

		for (int i = 0; i < 4; i++)
		{
			PlayerBase player = RoomData.GetRoomPlayerByPos(i);
			if (player != null)
			{
				// Each player is told whether it holds the top mark as show time begins.
				player.gameObject.SendMessage("OnShowTimeBegin", this.m_MarkBoard.IsTopMark(i), SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	private void OnShowTimeEnd(TimeLineElement tle)
	{
		for (int i = 0; i < 4; i++)
		{
			PlayerBase player = RoomData.GetRoomPlayerByPos(i);
			if (player != null)
			{
				player.gameObject.SendMessage("OnEndShowTime");
			}
		}

		// Clearing both flags lets OnSyncRoundMark and HandleRoundMark play rank animations again.
		this.m_bIsShowTime = false;
		m_bStopMissForShowTime = false;
	}

	//仅限玩家自己调用
	public void HandleBeatMark(int round, WrappedInt beatMark, WrappedInt comboCount)
	{
		// The beat mark is added to the given round and the board is refreshed, but lead and pet
		// mood are updated only per round, in HandleRoundMark.
		if (RoomData.Me != null)
		{
			RoomData.Me.MarkInfo.ObtainMark(round, (uint)beatMark.Value);
			m_MarkBoard.RefreshMark(RoomData.Me.RolePos);

			Pet pet = PetData.GetPlayerEquipedPet(RoomData.Me.RoleID);
			if (pet != null && pet.CurrentStyle == PlayerStyleType.Stage)
			{
				PetStageStyle noteStyle = pet.GetComponent<PetStageStyle>();
				if (noteStyle != null)
				{
					// Multiples of 50 are checked first, so a combo of 150 plays BeProud, a combo
					// of 90 plays PlayCute, and a combo of 0 plays nothing.
					if (comboCount.Value != 0 && comboCount.Value % 50 == 0)//连击50 播放高兴的表情
					{
						noteStyle.SetPetEmotion(PetDanceEmotion.BeProud, true);
					}
					else if (comboCount.Value != 0 && comboCount.Value % 30 == 0)//连击30播放调皮的表情
					{
						noteStyle.SetPetEmotion(PetDanceEmotion.PlayCute, true);
					}
				}
			}
		}

		var bonus = CalcComboBonus(comboCount.Value);

		

		// Only a change in bonus level triggers a report and the bonus effect, so a combo rising
		// from 31 to 49 stays at Lv3 and sends nothing.
		if (this.m_OldBeatBonus != bonus)
		{
			this.m_OldBeatBonus = bonus;

			if (m_nPlayernCount > 1 || m_nAudienceCount > 0)
			{
				NetworkMgr.SendMsg(new GameMsg_C2S_ReportEffectChange(RoomData.Me.MarkInfo.Mark, comboCount.Value, (byte)round, RoomData.CheckKey) {
					m_nRoomType = (byte)RoomData.RoomType
				});
			}

			PlayerBase player = CommonLogicData.MainPlayer;
			if (player != null)
			{
				player.gameObject.SendMessage("OnBonusEffect", bonus, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				Debug.LogError("RainbowMatch HandleBeatMark, PlayerBase can not be null.");
			}
		}
	}

	public void HandleRoundMark(int round, WrappedInt roundMark, WrappedInt keyRank, List<WrappedInt> roundRank)
	{
		if (RoomData.Me != null)
		{
			// At each round's end the local player's standing drives the lead and the pet emotions
			// by the same rules as OnSyncRoundMark, and then the round result is reported.
			var isTopScore = this.m_MarkBoard.IsTopMark(RoomData.Me.RolePos);
			var isLastScore = this.m_MarkBoard.IsLastMark(RoomData.Me.RolePos);
			if (isTopScore)
			{
				this.mLeadDance.UpdateLead(RoomData.Me.RolePos);
			}

			Pet pet = PetData.GetPlayerEquipedPet(RoomData.Me.RoleID);
			if (pet != null && pet.CurrentStyle == PlayerStyleType.Stage)
			{
				PetStageStyle noteStyle = pet.GetComponent<PetStageStyle>();
				if (noteStyle != null)
				{
					//每隔四个round会重新播放表情
					if (round % m_nIntervalRound == 0)
					{
						if (isTopScore)
						{
							noteStyle.SetPetMood(PetDanceMood.Happy);
							noteStyle.SetPetEmotion(PetDanceEmotion.Celebrate);
						}
						else if (isLastScore)
						{
							noteStyle.SetPetMood(PetDanceMood.Upset);
							noteStyle.SetPetEmotion(PetDanceEmotion.Cry);
						}
						else
						{
							noteStyle.SetPetEmotion(PetDanceEmotion.Upset);
						}
					}
					if (keyRank.Value == 1)//miss播放表情
					{
						noteStyle.SetPetEmotion(PetDanceEmotion.Upset, false, true);
					}
				}
			}
		}

		GameMsg_C2S_ReportRoundMark msg = new GameMsg_C2S_ReportRoundMark();
		// The round, the key rank and each round rank are sent as bytes, so any value above 255
		// keeps only its low 8 bits.
		msg.m_nRound = (byte)round;
		msg.m_nKeyRank = (byte)keyRank.Value;
		msg.m_nMark = (uint)roundMark.Value;
        msg.m_nRoomType = (byte)RoomData.RoomType;
		foreach (var rank in roundRank)
		{
			msg.m_lstRoundRank.Add((byte)rank.Value);
		}
		msg.m_strMD5Code = RoomData.CheckKey;
		NetworkMgr.SendMsg(msg);

		// The local player's rank animation uses the same show-time gate as other dancers in
		// OnSyncRoundMark.
		if (!m_bIsShowTime && !m_bStopMissForShowTime)
		{
			PlayerBase player = CommonLogicData.MainPlayer;
			if (player != null)
			{
				player.gameObject.SendMessage("OnRankAction", (BeatResultRank)keyRank.Value, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				Debug.LogError("RainbowMatch HandleRoundMark, PlayerBase can not be null.");
			}
		}
	}

	#region UI Event

	private void OnClick_QuitRoom()
	{
		this.OnQuitRoom();
	}
	
	#endregion

	/// <summary>
	/// Maps a combo count to a bonus level using thresholds of 5, 10, 30, 50 and 80. For example,
	/// 35 gives Lv3, 80 or more gives Lv5, and anything below 5, including negatives, gives None.
	/// </summary>
	public static ContinuousBeatBonus CalcComboBonus(int comboCount)
	{
		var bonus = ContinuousBeatBonus.None;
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
}
