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
	/// An audience member leaves the match for the lobby.
	/// </summary>
	protected void OnQuitRoom()
	{
		GameMsg_C2S_QuitRoom msg = new GameMsg_C2S_QuitRoom();
		msg.m_nQuitTo = (byte)RoomQuitTo.Lobby;
		NetworkMgr.SendMsg(msg);
	}
}
