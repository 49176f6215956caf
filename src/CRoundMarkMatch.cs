using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Room;
using UnityEngine;

/// <summary>
/// Base of the matches whose dancers report their marks round by round and see the plain results
/// (taigu, traditional, heart beat, osu): the dancers' mark board, another dancer's rounds shown on
/// it, the song's end told to the server, and at the room's end the results over the mode's window.
/// An audience member has the quit button.
/// </summary>
public abstract class CRoundMarkMatch : CMatchBase
{
	[SerializeField]
	private CMatchMarkBoard m_MarkBoard;
	[SerializeField]
	private GameObject m_btnQuitRoom;

	private bool m_bDancer;
	private bool m_bMatchOpen;
	private float m_ShowResultDelayTime;

	protected CMatchMarkBoard MarkBoard
	{
		get { return m_MarkBoard; }
	}

	protected bool IsDancer
	{
		get { return m_bDancer; }
	}

	/// <summary>
	/// From the server's start to the song's end.
	/// </summary>
	protected bool IsMatchOpen
	{
		get { return m_bMatchOpen; }
	}

	/// <summary>
	/// The mode's window, hidden when the results show.
	/// </summary>
	protected abstract UIFlag MatchWnd { get; }

	public override void OnAwake()
	{
		base.OnAwake();
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncRoundMark, OnSyncRoundMark);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EndRoomSuc, OnRoomEnd);
	}

	public override void SetShowResultDelayTime(float delayTime)
	{
		m_ShowResultDelayTime = delayTime;
	}

	/// <summary>
	/// The song's events; the mode adds its beats.
	/// </summary>
	protected virtual void OnMatchPrepare(bool isDancer)
	{
		m_bDancer = isDancer;
		m_MarkBoard.InitBoard();
		m_btnQuitRoom.SetActive(!isDancer);
		AddSongEvents();
	}

	protected virtual void OnMatchBegin()
	{
		m_bMatchOpen = true;
	}

	/// <summary>
	/// The song is over here: the music stops and a dancer tells the server, which ends the room
	/// when every dancer has (the results wait behind the settle-down banner).
	/// </summary>
	protected virtual void OnMatchEnd(TimeLineElement tle)
	{
		if (!m_bMatchOpen)
		{
			return;
		}
		m_bMatchOpen = false;
		ClearMusic();
		if (RoomData.HasQuit)
		{
			BackToLobby();
			return;
		}
		if (m_bDancer)
		{
			NetworkMgr.SendMsg(new GameMsg_C2S_EndRoom() { m_nRoomType = (byte)RoomData.RoomType });
		}
		ShowSettleDown(true);
	}

	/// <summary>
	/// The events of the song that every mode has: ready a round before the first round, go just
	/// before it (where the clock is put back on the music), the dancers' preparing (four rounds
	/// ahead where the music's start allows, else one), their dance from the stage's dance time and
	/// the match's end at its match time.
	/// </summary>
	void AddSongEvents()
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
	/// Another dancer's round (SyncRoundMark): its mark on the board and the dancer's rank action.
	/// </summary>
	void OnSyncRoundMark(GameMsgBase msg)
	{
		GameMsg_S2C_SyncRoundMark roundMark = (GameMsg_S2C_SyncRoundMark)msg;
		RoomData.ChangeMark(RoleRoomType.Dancer, roundMark.m_nDancerPos, roundMark.m_nRound, roundMark.m_nMark);
		m_MarkBoard.RefreshMark(roundMark.m_nDancerPos);
		PlayerBase player = RoomData.GetRoomPlayerByPos(roundMark.m_nDancerPos);
		if (player != null)
		{
			player.gameObject.SendMessage("OnRankAction", (BeatResultRank)roundMark.m_nRank, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// The local dancer's mark of the round so far, kept and shown.
	/// </summary>
	protected void ShowOwnMark(int round, int mark)
	{
		if (RoomData.Me != null)
		{
			RoomData.Me.MarkInfo.ObtainMark(round, (uint)mark);
			m_MarkBoard.RefreshMark(RoomData.Me.RolePos);
		}
	}

	/// <summary>
	/// The local dancer's round: its mark kept and shown, the server told the mark and the ranks of
	/// its beats, and the dancer's rank action.
	/// </summary>
	protected void ReportRoundMark(int round, int mark, int keyRank, List<WrappedInt> ranks)
	{
		if (RoomData.Me == null)
		{
			return;
		}
		ShowOwnMark(round, mark);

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
	/// The room's end (EndRoomSuc): the dancers' end actions (the winner: first place, or of the
	/// winning team, or heart-beat team), the local player's cheer, and after the delay the results
	/// over the mode's window.
	/// </summary>
	void OnRoomEnd(GameMsgBase msg)
	{
		if (m_bMatchOpen)
		{
			m_bMatchOpen = false;
			ClearMusic();
		}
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
				player.gameObject.SendMessage("OnEndCheer", isWin ? WinClip : LoseClip, SendMessageOptions.DontRequireReceiver);
			}
			if (playerInfo.MarkInfo.Place > 0)
			{
				players.Add(playerInfo);
			}
		}
		MainCoroutine.mainCoroutine.StartCoroutine(ShowResult(players, MatchWnd, m_ShowResultDelayTime));
	}

	static IEnumerator ShowResult(List<RoomPlayer> players, UIFlag matchWnd, float delay)
	{
		yield return new WaitForSeconds(delay);
		UIMgr.ShowUISync(UIFlag.UI_Score, players, matchWnd);
	}

	void OnClick_QuitRoom()
	{
		OnQuitRoom();
	}
}
