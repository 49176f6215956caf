/*
 * Has the same shape as the rainbow stage. The base class's hooks fill a list of rounds, with each
 * slot cast to TaiguBallType, and a list of show-time spans.
 */
using System.Collections.Generic;

/// <summary>
/// The taigu stage: each round's slots a TaiguBallType (1 red, the drum's face; 2 blue, its rim;
/// 0 empty).
/// </summary>
public class CTaiguStageInfo : CMatchStageInfo
{
	private List<TaiguRoundInfo> m_RoundInfoList = new List<TaiguRoundInfo>();
	private List<CTaiguShowTime> m_ShowTimeList = new List<CTaiguShowTime>();

	public List<TaiguRoundInfo> RoundInfoList
	{
		get { return m_RoundInfoList; }
	}

	public List<CTaiguShowTime> ShowTimeList
	{
		get { return m_ShowTimeList; }
	}

	protected override void ClearRounds()
	{
		m_RoundInfoList.Clear();
		m_ShowTimeList.Clear();
	}

	protected override void AddShowTime(int beginRound, int endRound)
	{
		// Spans are kept as given, in call order.
		m_ShowTimeList.Add(new CTaiguShowTime() { BeginTime = beginRound, EndTime = endRound });
	}

	protected override void AddRound(int[] slots)
	{
		// A round counts as all-empty until a non-Empty slot is seen; an empty slot array keeps it
		// all-empty.
		TaiguRoundInfo round = new TaiguRoundInfo();
		foreach (int slot in slots)
		{
			round.BallList.Add((TaiguBallType)slot);
			if ((TaiguBallType)slot != TaiguBallType.Empty)
			{
				round.m_bAllEmpty = false;
			}
		}
		m_RoundInfoList.Add(round);
	}
}
