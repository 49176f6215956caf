using System.Collections.Generic;

public class CTranditionalRoundInfo
{
	/// <summary>
	/// The round's slots: 1 a ball of the input sequence, 0 empty.
	/// </summary>
	public List<int> BallList = new List<int>();

	public int BallCount
	{
		get { return BallList.FindAll(delegate (int ball) { return ball != 0; }).Count; }
	}
}

/// <summary>
/// The stage of the traditional and heart-beat modes: each round its balls, to be tapped before
/// the drum is struck on the round's last slot.
/// </summary>
public class CTranditionalStageInfo : CMatchStageInfo
{
	private List<CTranditionalRoundInfo> m_RoundInfoList = new List<CTranditionalRoundInfo>();

	public List<CTranditionalRoundInfo> RoundInfoList
	{
		get { return m_RoundInfoList; }
	}

	protected override void ClearRounds()
	{
		m_RoundInfoList.Clear();
	}

	protected override void AddShowTime(int beginRound, int endRound)
	{
	}

	protected override void AddRound(int[] slots)
	{
		CTranditionalRoundInfo round = new CTranditionalRoundInfo();
		round.BallList.AddRange(slots);
		m_RoundInfoList.Add(round);
	}
}
