using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Room;
using UnityEngine;

/// <summary>
/// Base of the match controllers (rhythm, rainbow, audition, taigu, traditional, osu, heart beat).
/// It keeps the match timeline: the events the mode adds while preparing, sorted by time, and from
/// the server's start each frame broadcasts the events that are due to the match object and its
/// children (the mode's animation and sound), by m_functionName with the element as parameter. The
/// clock is the match time in seconds from the start of the music, put back on the music's time at
/// each adjust point.
/// </summary>
public abstract partial class CMatchBase : NetMonoBehaviour
{
	[SerializeField]
	private AudioSource m_Music;
	[SerializeField]
	private AudioClip m_WinClip;
	[SerializeField]
	private AudioClip m_LoseClip;
	/// <summary>
	/// Shown from the local end of the match until the results arrive.
	/// </summary>
	[SerializeField]
	private GameObject m_SettleDown;

	private static CMatchBase s_Current;

	private List<TimeLineElement> m_TimeLine = new List<TimeLineElement>();
	private int m_NextEvent;
	private bool m_bStart;
	private float m_CurrentTime;

	/// <summary>
	/// The match of the stage loaded; null outside a match.
	/// </summary>
	public static CMatchBase Current
	{
		get { return s_Current; }
	}

	public abstract CMatchStageInfo StageInfo { get; }

	public bool IsStart
	{
		get { return m_bStart; }
	}

	/// <summary>
	/// Seconds of match time since the start.
	/// </summary>
	public float CurrentTime
	{
		get { return m_CurrentTime; }
	}

	public float DeltaTime
	{
		get { return Time.deltaTime; }
	}

	public AudioClip WinClip
	{
		get { return m_WinClip; }
	}

	public AudioClip LoseClip
	{
		get { return m_LoseClip; }
	}

	void Awake()
	{
		s_Current = this;
		OnAwake();
	}

	void Update()
	{
		OnUpdate();
	}

	public override void OnDestroyEx()
	{
		if (s_Current == this)
		{
			s_Current = null;
		}
	}

	public virtual void OnAwake()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StartRoomSuc, OnStartRoom);
	}

	/// <summary>
	/// Advances the clock and sends every event whose time has come, in time order.
	/// </summary>
	public virtual void OnUpdate()
	{
		if (!m_bStart)
		{
			return;
		}
		m_CurrentTime += Time.deltaTime;
		while (m_NextEvent < m_TimeLine.Count && m_TimeLine[m_NextEvent].m_Time <= m_CurrentTime)
		{
			TimeLineElement tle = m_TimeLine[m_NextEvent];
			m_NextEvent++;
			gameObject.BroadcastMessage(tle.m_functionName, tle, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Seconds between the room end and the score screen.
	/// </summary>
	public abstract void SetShowResultDelayTime(float delayTime);

	/// <summary>
	/// Reads the stage (the song plays at its BPM), takes the song and lets the match objects
	/// prepare (OnMatchPrepare with whether the local player dances), which is when the mode adds
	/// its events.
	/// </summary>
	public void PrepareMatch(byte[] stage, AudioClip music, bool isDancer)
	{
		StageInfo.LoadStage(stage);
		RoomData.PlaySongBPM = StageInfo.mBPM;
		m_TimeLine.Clear();
		m_NextEvent = 0;
		m_CurrentTime = 0f;
		m_bStart = false;
		m_Music.clip = music;
		m_SettleDown.SetActive(false);
		gameObject.BroadcastMessage("OnMatchPrepare", isDancer, SendMessageOptions.DontRequireReceiver);
	}

	void OnStartRoom(GameMsgBase msg)
	{
		BeginMatch();
	}

	/// <summary>
	/// Starts the music and the clock (OnMatchBegin to the match objects).
	/// </summary>
	public void BeginMatch()
	{
		m_bStart = true;
		m_CurrentTime = 0f;
		m_Music.Play();
		gameObject.BroadcastMessage("OnMatchBegin", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Puts the event in time order, after the events of the same time.
	/// </summary>
	protected void AddEvent(TimeLineElement tle)
	{
		int index = m_TimeLine.Count;
		while (index > m_NextEvent && m_TimeLine[index - 1].m_Time > tle.m_Time)
		{
			index--;
		}
		m_TimeLine.Insert(index, tle);
	}

	void AddTimeEvent(float time, string functionName)
	{
		TimeLineElement tle = new TimeLineElement();
		tle.m_functionName = functionName;
		tle.m_Time = time;
		AddEvent(tle);
	}

	protected void AddCountDown(float time, MatchCountDown countDown)
	{
		TimeLineElement tle = new TimeLineElement();
		tle.m_functionName = "OnStartCountDown";
		tle.m_Time = time;
		tle.pushParam((int)countDown);
		AddEvent(tle);
	}

	/// <summary>
	/// The events of the song that every mode has: ready a round before the first round, go just
	/// before it (where the clock is put back on the music), the dancers' preparing (four rounds
	/// ahead where the music's start allows, else one), their dance from the stage's dance time and
	/// the match's end at its match time.
	/// </summary>
	protected void AddSongEvents()
	{
		CMatchStageInfo stage = StageInfo;
		float roundTime = stage.RoundTime;
		AddCountDown(stage.mOffset - roundTime, MatchCountDown.Ready);
		AddAdjustTime(stage.mOffset - roundTime);
		AddCountDown(stage.mOffset - 0.3f, MatchCountDown.Go);
		AddPrepareDance(stage.mOffset >= roundTime * 4f ? stage.mOffset - roundTime * 4f : stage.mOffset - roundTime);
		AddStartDance(stage.mDanceTime);
		AddMatchEnd(stage.mMatchTime);
		OnQueueState(stage.mDanceTime, RoomData.PlaySongBPM / PlayerStageStyle.DefaultBpm);
	}

	/// <summary>
	/// At this time the clock is put back on the music's own time.
	/// </summary>
	protected void AddAdjustTime(float time)
	{
		AddTimeEvent(time, "OnAdjustTime");
	}

	protected void AddPrepareDance(float time)
	{
		AddTimeEvent(time, "OnPrepareDance");
	}

	protected void AddStartDance(float time)
	{
		AddTimeEvent(time, "OnStartDance");
	}

	protected void AddMatchEnd(float time)
	{
		AddTimeEvent(time, "OnMatchEnd");
	}

	/// <summary>
	/// The last ball of the local dancer is past.
	/// </summary>
	protected void AddRoundOver(float time)
	{
		AddTimeEvent(time, "OnRoundOver");
	}

	protected void AddShowTimeBegin(float time)
	{
		AddTimeEvent(time, "OnShowTimeBegin");
	}

	protected void AddShowTimeEnd(float time)
	{
		AddTimeEvent(time, "OnShowTimeEnd");
	}

	void OnAdjustTime(TimeLineElement tle)
	{
		if (m_Music.isPlaying)
		{
			m_CurrentTime = m_Music.time;
		}
	}

	/// <summary>
	/// The dancers queue until danceTime, stepping at speed (the song's BPM over the stage's).
	/// </summary>
	protected void OnQueueState(float danceTime, float speed)
	{
		TimeLineElement tle = new TimeLineElement();
		tle.m_functionName = "OnQueueState";
		tle.m_Time = danceTime;
		tle.pushParam(speed);
		for (int pos = 0; pos < 4; pos++)
		{
			PlayerBase player = RoomData.GetRoomPlayerByPos(pos);
			if (player != null)
			{
				player.gameObject.SendMessage("OnQueueState", tle, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	protected void ClearMusic()
	{
		m_Music.Stop();
		m_Music.clip = null;
	}

	/// <summary>
	/// Shows the settle-down banner at the local end; hidden when the results come.
	/// </summary>
	protected void ShowSettleDown(bool show)
	{
		m_SettleDown.SetActive(show);
	}

	/// <summary>
	/// Another dancer's round (SyncRoundMark): its mark on the board and the dancer's rank action.
	/// </summary>
	protected void SyncRoundMark(GameMsgBase msg, CMatchMarkBoard board)
	{
		GameMsg_S2C_SyncRoundMark roundMark = (GameMsg_S2C_SyncRoundMark)msg;
		RoomData.ChangeMark(RoleRoomType.Dancer, roundMark.m_nDancerPos, roundMark.m_nRound, roundMark.m_nMark);
		board.RefreshMark(roundMark.m_nDancerPos);
		PlayerBase player = RoomData.GetRoomPlayerByPos(roundMark.m_nDancerPos);
		if (player != null)
		{
			player.gameObject.SendMessage("OnRankAction", (BeatResultRank)roundMark.m_nRank, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// The local dancer's mark of the round so far, kept and shown.
	/// </summary>
	protected void ShowOwnMark(int round, int mark, CMatchMarkBoard board)
	{
		if (RoomData.Me != null)
		{
			RoomData.Me.MarkInfo.ObtainMark(round, (uint)mark);
			board.RefreshMark(RoomData.Me.RolePos);
		}
	}

	/// <summary>
	/// The local dancer's round: its mark kept and shown, the server told the mark and the ranks of
	/// its beats, and the dancer's rank action.
	/// </summary>
	protected void ReportRoundMark(int round, int mark, int keyRank, List<WrappedInt> ranks, CMatchMarkBoard board)
	{
		if (RoomData.Me == null)
		{
			return;
		}
		ShowOwnMark(round, mark, board);

		GameMsg_C2S_ReportRoundMark msg = new GameMsg_C2S_ReportRoundMark();
		msg.m_nRound = (byte)round;
		msg.m_nKeyRank = (byte)keyRank;
		msg.m_nMark = (uint)mark;
		msg.m_nRoomType = (byte)RoomData.RoomType;
		foreach (WrappedInt rank in ranks)
		{
			msg.m_lstRoundRank.Add((byte)rank.Value);
		}
		msg.m_strMD5Code = RoomData.CheckKey;
		NetworkMgr.SendMsg(msg);

		PlayerBase player = CommonLogicData.MainPlayer;
		if (player != null)
		{
			player.gameObject.SendMessage("OnRankAction", (BeatResultRank)keyRank, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// The song is over here: the music stops and a dancer tells the server, which ends the room
	/// when every dancer has (the results wait behind the settle-down banner).
	/// </summary>
	protected void EndSong(bool isDancer)
	{
		ClearMusic();
		if (RoomData.HasQuit)
		{
			BackToLobby();
			return;
		}
		if (isDancer)
		{
			NetworkMgr.SendMsg(new GameMsg_C2S_EndRoom() { m_nRoomType = (byte)RoomData.RoomType });
		}
		ShowSettleDown(true);
	}

	/// <summary>
	/// The room's end (EndRoomSuc): the dancers' end actions (the winner: first place, or of the
	/// winning team, or heart-beat team), the local player's cheer, and after the delay the results over the mode's
	/// window.
	/// </summary>
	protected void ShowRoomEnd(UIFlag matchWnd, float delay)
	{
		if (RoomData.HasQuit)
		{
			BackToLobby();
			return;
		}
		ShowSettleDown(false);
		List<RoomPlayer> players = new List<RoomPlayer>();
		for (int pos = 0; pos < 4; pos++)
		{
			RoomPlayer playerInfo = RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, pos);
			PlayerBase player = RoomData.GetRoomPlayerByPos(pos);
			if (playerInfo == null || player == null)
			{
				continue;
			}
			bool isWin = RoomData.DanceMode == RoomDanceMode.SINGLE ? playerInfo.MarkInfo.Place == 1 : RoomData.IsWinnerTeam(playerInfo);
			if (RoomData.PlaySongMode == SongMode.HeartBeat)
			{
				isWin = RoomData.IsHeartBeatWinner((byte)playerInfo.HBTeam);
			}
			player.gameObject.SendMessage("OnEndAction", isWin, SendMessageOptions.DontRequireReceiver);
			if (CommonLogicData.IsMainPlayer(playerInfo.RoleID))
			{
				player.gameObject.SendMessage("OnEndCheer", isWin ? m_WinClip : m_LoseClip, SendMessageOptions.DontRequireReceiver);
			}
			if (playerInfo.MarkInfo.Place > 0)
			{
				players.Add(playerInfo);
			}
		}
		MainCoroutine.mainCoroutine.StartCoroutine(ShowResult(players, matchWnd, delay));
	}

	static IEnumerator ShowResult(List<RoomPlayer> players, UIFlag matchWnd, float delay)
	{
		yield return new WaitForSeconds(delay);
		UIMgr.ShowUISync(UIFlag.UI_Score, players, matchWnd);
	}

	/// <summary>
	/// An audience member leaves the match for the lobby.
	/// </summary>
	protected void OnQuitRoom()
	{
		GameMsg_C2S_QuitRoom msg = new GameMsg_C2S_QuitRoom();
		msg.m_nQuitTo = (byte)RoomQuitTo.Lobby;
		NetworkMgr.SendMsg(msg);
	}
}
