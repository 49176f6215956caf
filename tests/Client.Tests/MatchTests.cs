/*
 * Exercises the rhythm match parts one at a time: the click, long press and batter operators that
 * grade a touch by its offset, and the range and result classes that turn offsets into ranks and
 * marks. It also covers the stage file parsers, the music board, the dancer's reaction to match
 * messages, the match timeline and the mark board. Operators report through callBackOperatorOver,
 * so the helpers capture the last CRhythmOverInfo passed to it, and a null result means no report
 * was made. Cases that build GameObjects start with EngineHost.Reset, and those that use RoomData
 * clear it first.
 */
using System.Text;
using LoveDance.Client.Common;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Music;
using UnityEngine;
using Xunit;

public class MatchTests
{
	/// <summary>
	/// Makes a fresh ball and click operator and presses once at the given offset, so the click is
	/// graded on this single Down.
	/// </summary>
	static CRhythmOverInfo Click(float offset)
	{
		EngineHost.Reset();
		RhythmBall ball = new GameObject("Ball").AddComponent<RhythmBall>();
		CRhythmOperatorClick op = new CRhythmOperatorClick(ball);
		CRhythmOverInfo result = null;
		op.callBackOperatorOver = delegate (CRhythmOverInfo info) { result = info; };
		Touch touch = new Touch() { fingerId = 1, phase = TouchPhase.Began };
		op.DoOperator(RhythmOperatorType.Down, touch, 1f, offset, ball);
		return result;
	}

	[Fact]
	public void ClickIsJudgedAtItsDownByTheOffset()
	{
		// An offset of 10 grades Perfect for 500 and removes the ball, while -60 grades Bad and
		// still gives 250.
		CRhythmOverInfo perfect = Click(10f);
		Assert.Equal(BeatResultRank.Perfect, perfect.m_ResultRank);
		Assert.Equal(500, perfect.m_nScore);
		Assert.True(perfect.m_bKillBall);

		CRhythmOverInfo bad = Click(-60f);
		Assert.Equal(BeatResultRank.Bad, bad.m_ResultRank);
		Assert.Equal(250, bad.m_nScore);
	}

	[Fact]
	public void RhythmMissAreaIsInRangeButScoresMiss()
	{
		// At 90 the ball is inside the range yet grades Miss, so being in range doesn't mean a
		// hit. At 110 it falls off to the right, and at -70 to the left.
		Assert.Equal(RhythmBallRange.Range, CRhythmRange.Instance.CheckBallInRange(90f));
		Assert.Equal(BeatResultRank.Miss, CRhythmRange.Instance.CalcResultRank(90f));
		Assert.Equal(RhythmBallRange.Right, CRhythmRange.Instance.CheckBallInRange(110f));
		Assert.Equal(RhythmBallRange.Left, CRhythmRange.Instance.CheckBallInRange(-70f));
	}

	[Fact]
	public void TraditionalRoundMarkGrowsWithThePerfectStreak()
	{
		TranditionalResult result = new TranditionalResult();
		// After InitResult(130), a check at offset 10 with a second argument of 3 grades Perfect
		// for 1200. One at 100 grades Good for 400 and sets the Perfect streak back to 0.
		result.InitResult(130f);
		result.AddRoundCheck(10f, 3);
		Assert.Equal((int)BeatResultRank.Perfect, result.LatestRoundRank.Value);
		Assert.Equal(1200, result.LatestRoundMark.Value);
		result.AddRoundCheck(100f, 3);
		Assert.Equal((int)BeatResultRank.Good, result.LatestRoundRank.Value);
		Assert.Equal(400, result.LatestRoundMark.Value);
		Assert.Equal(0, result.ContinuousPCount.Value);
	}

	[Fact]
	public void RainbowComboRaisesTheBeatMarkAndAMissEndsIt()
	{
		CRainbowBeatResult result = new CRainbowBeatResult();
		// 14 lies outside the check range set up by InitResult(13).
		result.InitResult(13f);
		Assert.False(result.InCheckRange(14f));
		// Four checks at -1 bring the beat mark to 400. A fifth at 2 makes the combo 5 and lifts
		// the mark to 510, and a check at 10 then grades Good and brings the round mark to 565.
		for (int i = 0; i < 4; i++)
		{
			result.AddBeatCheck(-1f);
		}
		Assert.Equal(400, result.LatestBeatMark.Value);
		result.AddBeatCheck(2f);
		Assert.Equal(5, result.ComboCount.Value);
		Assert.Equal(510, result.LatestBeatMark.Value);
		result.AddBeatCheck(10f);
		Assert.Equal((int)BeatResultRank.Good, result.LatestBeatRank.Value);
		Assert.Equal(565, result.LatestRoundMark.Value);
		// A miss clears the combo but keeps the round mark. It is also recorded as a rank, which
		// gives seven entries for six checks and one miss, and StartNewRound empties both the mark
		// and the ranks.
		result.AddBeatMiss();
		Assert.Equal(0, result.ComboCount.Value);
		Assert.Equal(565, result.LatestRoundMark.Value);
		Assert.Equal(7, result.LatestRoundRank.Count);
		result.StartNewRound();
		Assert.Equal(0, result.LatestRoundMark.Value);
		Assert.Empty(result.LatestRoundRank);
	}

	[Fact]
	public void StageFileGivesTimesRoundsAndShowTime()
	{
		// Each key sits on its own line, showtime takes a start and an end time, and the trailing
		// # remark doesn't stop the round from loading.
		string text = "offset 10\nroundtime 2.5\ndancetime 8\nmatchtime 120\nkspeed 2\nshowtime 5 9\n"
			+ "round 0 0 0 0\nround 1 0 0 9 # a held click\n";
		CRhythmStageInfo stage = new CRhythmStageInfo();
		stage.LoadStage(Encoding.UTF8.GetBytes(text));
		Assert.Equal(10f, stage.mOffset);
		Assert.Equal(2.5f, stage.RoundTime);
		Assert.Equal(2f, stage.mKSpeed);
		Assert.Equal(2, stage.RoundInfoList.Count);
		// A round whose four values are all 0 is marked empty, and in the second round the 9 loads
		// as an End ball at index 3.
		Assert.True(stage.RoundInfoList[0].m_bAllEmpty);
		Assert.False(stage.RoundInfoList[1].m_bAllEmpty);
		Assert.Equal(RhythmBallType.End, stage.RoundInfoList[1].BallList[3]);
		Assert.Equal(9, stage.ShowTimeList[0].EndTime);

		AuditionStageInfo audition = new AuditionStageInfo();
		// The audition format is read differently: no entry is keyed 1, and the second line's -3
		// loads as a reversed Left ball at index 1 under key 2.
		audition.LoadStage(Encoding.UTF8.GetBytes("round 0 0\nround 1 -3\n"));
		Assert.False(audition.RoundInfoMap.ContainsKey(1));
		Assert.Equal(AuditionBallType.Left, audition.RoundInfoMap[2].BallList[1].m_BallType);
		Assert.True(audition.RoundInfoMap[2].BallList[1].m_bIsReverse);
	}

	[Fact]
	public void TaiguComboSoundsOnlyAtItsSteps()
	{
		// Combo steps fire only at exact counts, so 10 gives Lv1, 11 gives None and 200 gives Lv5.
		Assert.Equal(ContinuousBeatBonus.Lv1, CTaiguMatch.CalcuTaiguComboStep(10));
		Assert.Equal(ContinuousBeatBonus.None, CTaiguMatch.CalcuTaiguComboStep(11));
		Assert.Equal(ContinuousBeatBonus.Lv5, CTaiguMatch.CalcuTaiguComboStep(200));
	}

	[Fact]
	public void OsuSlideDirectionIsTheNearestOfEight()
	{
		// Seen from the origin, (1, 10) reads as UP and (-5, 5) as LEFTUP. With the last argument
		// true, (0, 5) reads as DOWN instead.
		Assert.Equal(OUS_DIRECTION.eOUS_DIRECTION_UP, COsuStageInfo.CalDirection(Vector2.zero, new Vector2(1f, 10f), false));
		Assert.Equal(OUS_DIRECTION.eOUS_DIRECTION_LEFTUP, COsuStageInfo.CalDirection(Vector2.zero, new Vector2(-5f, 5f), false));
		Assert.Equal(OUS_DIRECTION.eOUS_DIRECTION_DOWN, COsuStageInfo.CalDirection(Vector2.zero, new Vector2(0f, 5f), true));
	}

	[Fact]
	public void MusicBoardLoadsTheSongsByID()
	{
		// After a ushort count of 2, each song is a ushort id followed by four prefixed strings.
		// The second string lands in m_strFileName and the fourth in m_strIcon, which is the order
		// LoadBoard reads them in.
		NetWriteBuffer board = new NetWriteBuffer();
		board.PutUShort(2);
		foreach (ushort id in new ushort[] { 7, 12 })
		{
			board.PutUShort(id);
			board.PutPerfixString("Song" + id);
			board.PutPerfixString("music_" + id);
			board.PutPerfixString("MusicIcon");
			board.PutPerfixString("icon_" + id);
		}
		CMusicInfoManager.MusicDataMgr.LoadBoard(new NetReadBuffer(board.ToArray()));
		Assert.Equal("music_12", CMusicInfoManager.MusicDataMgr.GetMusicByID(12).m_strFileName);
		Assert.Equal("icon_7", CMusicInfoManager.MusicDataMgr.GetMusicByID(7).m_strIcon);
		// An id that isn't on the board gives null, and DestoryBoard empties the board so the
		// earlier ids give null too.
		Assert.Null(CMusicInfoManager.MusicDataMgr.GetMusicByID(8));
		CMusicInfoManager.MusicDataMgr.DestoryBoard();
		Assert.Null(CMusicInfoManager.MusicDataMgr.GetMusicByID(7));
	}

	[Fact]
	public void StageDancerFollowsTheMatchMessages()
	{
		EngineHost.Reset();
		PlayerBase player = new GameObject("Dancer").AddComponent<PlayerBase>();
		// Setting the style to Stage is expected to add PlayerStageStyle, which the messages below
		// reach through SendMessage.
		player.CurrentStyle = PlayerStyleType.Stage;
		PlayerStageStyle style = player.GetComponent<PlayerStageStyle>();
		TimeLineElement queue = new TimeLineElement();
		// The queue message carries one float parameter, 1.5, and is sent before the dance starts.
		queue.pushParam(1.5f);
		player.gameObject.SendMessage("OnQueueState", queue);
		player.gameObject.SendMessage("OnStartDance");
		Assert.True(style.IsDancing);
		player.gameObject.SendMessage("OnRankAction", BeatResultRank.Miss);
		player.gameObject.SendMessage("OnBonusEffect", ContinuousBeatBonus.Lv2);
		Assert.Equal(BeatResultRank.Miss, style.LastRank);
		// Ending the action stops the dance and clears the Lv2 bonus set above.
		player.gameObject.SendMessage("OnEndAction", true);
		Assert.False(style.IsDancing);
		Assert.Equal(ContinuousBeatBonus.None, style.Bonus);
	}

	/// <summary>
	/// Presses once at the given offset with time 0 and returns what the operator reported. Because
	/// it replaces callBackOperatorOver, callers must set their own callback again afterwards.
	/// </summary>
	static CRhythmOverInfo Down(CRhythmOperator op, RhythmBall ball, float offset)
	{
		CRhythmOverInfo result = null;
		op.callBackOperatorOver = delegate (CRhythmOverInfo info) { result = info; };
		op.DoOperator(RhythmOperatorType.Down, new Touch() { fingerId = 1, phase = TouchPhase.Began }, 0f, offset, ball);
		return result;
	}

	[Fact]
	public void LongPressIsGradedAtDownThenByTheLengthHeld()
	{
		EngineHost.Reset();
		GameObject track = new GameObject("Track");
		RhythmBall ball = new GameObject("Ball").AddComponent<RhythmBall>();
		ball.transform.parent = track.transform;
		CRhythmOperatorLongPress op = new CRhythmOperatorLongPress(ball);
		op.SetBallWidth(200f);
		// A long press graded at its Down keeps the ball alive for the hold.
		CRhythmOverInfo down = Down(op, ball, 5f);
		Assert.Equal(BeatResultRank.Perfect, down.m_ResultRank);
		Assert.False(down.m_bKillBall);

		CRhythmOverInfo held = null;
		op.callBackOperatorOver = delegate (CRhythmOverInfo info) { held = info; };
		// Moving the track moves the ball with it. At -150 nothing is reported yet, and at -200
		// the hold is graded Cool and the ball removed.
		track.transform.localPosition = new Vector3(-180f, 0f, 0f);
		op.CheckBallMiss(-150f);
		Assert.Null(held);
		op.CheckBallMiss(-200f);
		Assert.Equal(BeatResultRank.Cool, held.m_ResultRank);
		Assert.True(held.m_bKillBall);
	}

	[Fact]
	public void BatterIsGradedByTheTapsOverItsSlots()
	{
		EngineHost.Reset();
		RhythmBall ball = new GameObject("Ball").AddComponent<RhythmBall>();
		ball.BallCount = 10;
		CRhythmOperatorBatter op = new CRhythmOperatorBatter(ball);
		op.SetBallWidth(100f);
		// Taps on a batter ball report nothing until the ball is checked as passed, and seven taps
		// on a ten-count ball then grade Perfect for 800.
		for (int i = 0; i < 7; i++)
		{
			Assert.Null(Down(op, ball, 0f));
		}
		CRhythmOverInfo result = null;
		op.callBackOperatorOver = delegate (CRhythmOverInfo info) { result = info; };
		op.CheckBallMiss(-100f);
		Assert.Equal(BeatResultRank.Perfect, result.m_ResultRank);
		Assert.Equal(800, result.m_nScore);

		Down(op, ball, 0f);
		// Down replaced the callback, so it is set again here, and the next tap followed by a
		// check grades Miss.
		op.callBackOperatorOver = delegate (CRhythmOverInfo info) { result = info; };
		op.CheckBallMiss(-100f);
		Assert.Equal(BeatResultRank.Miss, result.m_ResultRank);
	}

	/// <summary>
	/// Records, by message name, what the match sends to this child object, since SendMessage finds
	/// these private methods by name.
	/// </summary>
	class MatchListener : MonoBehaviour
	{
		public string Heard = "";
		void OnMatchBegin() { Heard += "begin "; }
		void OnStartDance(TimeLineElement tle) { Heard += "dance "; }
		/// <summary>
		/// The countdown parameter is cast to MatchCountDown, so its name, such as Ready or Go, is
		/// what gets recorded.
		/// </summary>
		void OnStartCountDown(TimeLineElement tle) { Heard += (MatchCountDown)(int)tle.GetParamByIndex(0) + " "; }
		void OnMatchEnd(TimeLineElement tle) { Heard += "end"; }
	}

	/// <summary>
	/// The rhythm match as UIMgr.LoadMatch makes it, from its prefab.
	/// </summary>
	static CRhythmMatch LoadRhythmMatch()
	{
		GameObject go = (GameObject)Object.Instantiate(Resources.Load("Match/RhythmMatch", typeof(GameObject)));
		return go.GetComponent<CRhythmMatch>();
	}

	[Fact]
	public void MatchTimelineSendsItsEventsInTimeOrderFromTheStart()
	{
		EngineHost.Reset();
		RoomData.DestroyRoom();
		CRhythmMatch match = LoadRhythmMatch();
		MatchListener listener = new GameObject("Track").AddComponent<MatchListener>();
		listener.transform.parent = match.transform;

		// The stage text sets the song's BPM in RoomData. Nothing is sent during the following
		// second of engine time, because the match hasn't begun.
		match.PrepareMatch(Encoding.UTF8.GetBytes("offset 1.3\nroundtime 1\ndancetime 0.5\nmatchtime 2\nbpm 90\n"), null, false);
		Assert.Equal(90f, RoomData.PlaySongBPM);
		EngineHost.Run(1f);
		Assert.Equal("", listener.Heard);
		Assert.False(match.IsStart);

		match.BeginMatch();
		// 0.7 s after BeginMatch, the match has begun, counted Ready and started the dance
		// (dancetime 0.5). After 1.5 s more, it has counted Go and ended at matchtime 2.
		EngineHost.Run(0.7f);
		Assert.Equal("begin Ready dance ", listener.Heard);
		EngineHost.Run(1.5f);
		Assert.Equal("begin Ready dance Go end", listener.Heard);
		Assert.True(match.CurrentTime >= 2f);
	}

	[Fact]
	public void MarkBoardTellsTheTopAndTheLastDancer()
	{
		EngineHost.Reset();
		RoomData.DestroyRoom();
		for (int pos = 0; pos < 3; pos++)
		{
			// Three dancers at positions 0 to 2 start with equal marks, so position 0 is top and
			// not last, and position 3 holds no dancer.
			RoomData.AddPlayer(new RoomPlayer() { RoleID = (uint)(100 + pos), RoleType = RoleRoomType.Dancer, RolePos = pos, RoleName = "D" + pos }, null);
		}
		CMatchMarkBoard board = LoadRhythmMatch().GetComponentInChildren<CMatchMarkBoard>();
		board.InitBoard();
		Assert.True(board.IsTopMark(0));
		Assert.False(board.IsLastMark(0));
		Assert.False(board.IsTopMark(3));

		// Giving 500 to positions 1 and 2 makes both of them top and leaves 0 last. RefreshMark is
		// called for each position so the board picks up the new marks.
		RoomData.ChangeMark(RoleRoomType.Dancer, 1, 1, 500);
		RoomData.ChangeMark(RoleRoomType.Dancer, 2, 1, 500);
		board.RefreshMark(1);
		board.RefreshMark(2);
		Assert.True(board.IsTopMark(1));
		Assert.True(board.IsTopMark(2));
		Assert.True(board.IsLastMark(0));
		Assert.False(board.IsTopMark(0));
		// The room is destroyed again so other cases start with no players.
		RoomData.DestroyRoom();
	}
}
