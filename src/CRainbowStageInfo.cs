/*
 * Stores the rainbow stage's rounds and show-time spans. The base class drives ClearRounds,
 * AddShowTime and AddRound. Here each slot number becomes a RainbowBallType, and each round
 * records whether it holds any ball.
 */
using System.Collections.Generic;

public class CRainbowRoundInfo
{
	public List<RainbowBallType> BallList = new List<RainbowBallType>();
	/// <summary>
	/// True when every slot is Empty.
	/// </summary>
	public bool m_bAllEmpty = true;
}

public class CRainbowShowTime
{
	/// <summary>
	/// Rounds, 1-based.
	/// </summary>
	public int BeginTime;
	/// <summary>
	/// Stored as AddShowTime receives it, the end round of the span.
	/// </summary>
	public int EndTime;
}

public class CRainbowStageInfo : CMatchStageInfo
{
	private List<CRainbowRoundInfo> m_RoundInfoList = new List<CRainbowRoundInfo>();
	private List<CRainbowShowTime> m_ShowTimeList = new List<CRainbowShowTime>();

	public List<CRainbowRoundInfo> RoundInfoList
	{
		get { return m_RoundInfoList; }
	}

	public List<CRainbowShowTime> ShowTimeList
	{
		get { return m_ShowTimeList; }
	}

	protected override void ClearRounds()
	{
		// Both lists are cleared together so rounds and show times restart from nothing.
		m_RoundInfoList.Clear();
		m_ShowTimeList.Clear();
	}

	protected override void AddShowTime(int beginRound, int endRound)
	{
		m_ShowTimeList.Add(new CRainbowShowTime() { BeginTime = beginRound, EndTime = endRound });
	}

	protected override void AddRound(int[] slots)
	{
		CRainbowRoundInfo round = new CRainbowRoundInfo();
		foreach (int slot in slots)
		{
			round.BallList.Add((RainbowBallType)slot);
			// Any non-Empty slot clears the flag; a round with no slots stays all-empty.
			if ((RainbowBallType)slot != RainbowBallType.Empty)
			{
				round.m_bAllEmpty = false;
			}
		}
		m_RoundInfoList.Add(round);
	}
}
