/*
 * Data types for the rhythm mode: touch and judgement records, plus the stage's rounds and
 * show-time spans. CRhythmStageInfo fills these through its ClearRounds, AddShowTime and AddRound
 * overrides, and CRhythmMatch reads them to schedule balls and show time.
 */
using System.Collections.Generic;
using UnityEngine;
using LoveDance.Client.Network;
using LoveDance.Client.Common;
public class CRhythmBallInfo
{
    //是否是拖动
    public bool m_bValidUp = false;
    //是否可以拖动计数
    public bool m_bValidDrag = false;
    //检测点偏移
    public float m_fCheckOffset = 0.0f;
    //touch id
    public int m_nFingerID = -1;
}

public class CRhythmBeatInfo
{
    //touch id
    public int m_nFingerID = -1;
    //触摸位置
    public Vector2 m_posBeat = new Vector2();
    //当前状态
    public TouchPhase m_Phase;
    //触摸时间
    public float m_fTime = 0.0f;
    //与节奏的偏移
    public float m_fBeatOffset;
    /// <summary>
    /// Copies the touch's finger, position and phase at the moment of input, along with the given
    /// time and beat offset.
    /// </summary>
    public CRhythmBeatInfo(Touch toughInput, float fTime, float fOffset)
    {
        m_nFingerID = toughInput.fingerId;
        m_posBeat = toughInput.position;
        m_Phase = toughInput.phase;
        m_fTime = fTime;
        m_fBeatOffset = fOffset;
    }
    public bool IsRealesed()
    {
        return (TouchPhase.Ended == m_Phase);
    }
    public bool IsDragged()
    {
        return (TouchPhase.Moved == m_Phase);
    }
}
public class CRhythmOverInfo
{
    public bool m_bKillBall = false;
    public bool m_bBeatValid = false;
    public bool m_bKeyOperator = false;
    public int m_nScore = 0;
    public int m_nBonus = 0;
    public BeatResultRank m_ResultRank = BeatResultRank.Miss;
}

public class CRhythmRoundInfo
{
	/// <summary>
	/// One entry per slot. CRhythmMatch gives every slot an equal share of the round time.
	/// </summary>
	public List<RhythmBallType> BallList = new List<RhythmBallType>();
	/// <summary>
	/// True when every slot is Empty (an End still closes a held ball, so its round counts).
	/// </summary>
	public bool m_bAllEmpty = true;
}

public class CRhythmShowTime
{
	/// <summary>
	/// Rounds, 1-based.
	/// </summary>
	public int BeginTime;
	/// <summary>
	/// Same 1-based rounds as BeginTime.
	/// </summary>
	public int EndTime;
}

public class CRhythmStageInfo : CMatchStageInfo
{
	private List<CRhythmRoundInfo> m_RoundInfoList = new List<CRhythmRoundInfo>();
	private List<CRhythmShowTime> m_ShowTimeList = new List<CRhythmShowTime>();

	public List<CRhythmRoundInfo> RoundInfoList
	{
		get { return m_RoundInfoList; }
	}

	public List<CRhythmShowTime> ShowTimeList
	{
		get { return m_ShowTimeList; }
	}

	protected override void ClearRounds()
	{
		// Both lists are cleared together, so reloading a stage does not append to the old rounds.
		m_RoundInfoList.Clear();
		m_ShowTimeList.Clear();
	}

	protected override void AddShowTime(int beginRound, int endRound)
	{
		m_ShowTimeList.Add(new CRhythmShowTime() { BeginTime = beginRound, EndTime = endRound });
	}

	/// <summary>
	/// Each int is cast straight to a ball type. Any non-Empty slot, End included, clears
	/// m_bAllEmpty, so a round of only Empty slots is skipped by the match as a rest.
	/// </summary>
	protected override void AddRound(int[] slots)
	{
		CRhythmRoundInfo round = new CRhythmRoundInfo();
		foreach (int slot in slots)
		{
			round.BallList.Add((RhythmBallType)slot);
			if ((RhythmBallType)slot != RhythmBallType.Empty)
			{
				round.m_bAllEmpty = false;
			}
		}
		m_RoundInfoList.Add(round);
	}
}
