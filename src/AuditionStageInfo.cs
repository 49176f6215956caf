/*
 * Holds the stage data for an audition. AddRound turns each slot array into a numbered round of
 * balls and keeps only rounds with a non-Empty ball. AddShowTime records show-time round ranges.
 * ClearRounds resets both collections and the counter so numbering restarts at 1.
 */
using System.Collections.Generic;
using LoveDance.Client.Common;
using UnityEngine;

public class AuditionShowTime
{
    public int BeginTime;//抢镜开始时间
    public int EndTime;//抢镜结束时间
}

public class AuditionBallInfo
{
    public AuditionBallType m_BallType;//球的类型
    public bool m_bIsReverse;//球的反转
}

public class AuditionRoundInfo
{
    public int RoundNO;
    public List<AuditionBallInfo> BallList = new List<AuditionBallInfo>();

    /// <summary>
    /// Stays true unless AddRound finds a non-Empty ball, so a round with no slots also stays
    /// empty.
    /// </summary>
    public bool m_bAllEmpty = true;
}

/// <summary>
/// Audition rounds are kept by their number (1-based), only those with arrows; a negative slot
/// value is the arrow reversed.
/// </summary>
public class AuditionStageInfo : CMatchStageInfo
{
	private Dictionary<int, AuditionRoundInfo> m_RoundInfoMap = new Dictionary<int, AuditionRoundInfo>();
	private List<AuditionShowTime> m_ShowTimeList = new List<AuditionShowTime>();
	private int m_RoundCount;

	public Dictionary<int, AuditionRoundInfo> RoundInfoMap
	{
		get { return m_RoundInfoMap; }
	}

	public List<AuditionShowTime> ShowTimeList
	{
		get { return m_ShowTimeList; }
	}

	protected override void ClearRounds()
	{
		m_RoundInfoMap.Clear();
		m_ShowTimeList.Clear();
		m_RoundCount = 0;
	}

	protected override void AddShowTime(int beginRound, int endRound)
	{
		m_ShowTimeList.Add(new AuditionShowTime() { BeginTime = beginRound, EndTime = endRound });
	}

	protected override void AddRound(int[] slots)
	{
		// The counter advances for every round, stored or not: an all-empty second round leaves
		// keys 1 and 3, and SetMatchEvent schedules only stored keys.
		m_RoundCount++;
		AuditionRoundInfo round = new AuditionRoundInfo();
		round.RoundNO = m_RoundCount;
		foreach (int slot in slots)
		{
			AuditionBallInfo ball = new AuditionBallInfo();
			// A slot of -2 becomes type 2 reversed; 3 becomes type 3 not reversed.
			ball.m_BallType = (AuditionBallType)Mathf.Abs(slot);
			ball.m_bIsReverse = slot < 0;
			round.BallList.Add(ball);
			if (ball.m_BallType != AuditionBallType.Empty)
			{
				round.m_bAllEmpty = false;
			}
		}
		if (!round.m_bAllEmpty)
		{
			m_RoundInfoMap.Add(m_RoundCount, round);
		}
	}
}
