using System.Collections.Generic;
using LoveDance.Client.Common;

/// <summary>
/// Judges and scores the rainbow balls. A hit is graded by its distance from the check line:
/// within 3/13 of the range Perfect, 7/13 Cool, 11/13 Good, the range Bad. A beat's mark is the
/// rank's share of BeatBaseMark (Miss 0, Bad 30 %, Good 50 %, Cool 70 %, Perfect 100 %) raised by
/// the combo bonus (CalcuPerfectBonus level: 10, 25, 50, 75, 100 %). Every hit but a miss adds to
/// the combo; a miss ends it. A round's mark is the sum of its beats; the beat mark reported is the
/// round's mark as of the beat, as the dancer's marks keep one mark a round.
/// </summary>
public class CRainbowBeatResult
{
	public const int BeatBaseMark = 100;

	private static readonly int[] s_BasePercent = { 0, 30, 50, 70, 100 };
	private static readonly int[] s_BonusPercent = { 0, 10, 25, 50, 75, 100 };

	private float mTotalRange;
	private float mPerfectRange;
	private float mCoolRange;
	private float mGoodRange;

	private WrappedInt mComboCount = new WrappedInt();
	private WrappedInt mLatestBeatMark = new WrappedInt();
	private WrappedInt mLatestBeatRank = new WrappedInt();
	private WrappedInt mLatestRoundMark = new WrappedInt();
	private List<WrappedInt> mLatestRoundRank = new List<WrappedInt>();

	public WrappedInt ComboCount
	{
		get { return mComboCount; }
	}

	public WrappedInt LatestBeatMark
	{
		get { return mLatestBeatMark; }
	}

	public WrappedInt LatestBeatRank
	{
		get { return mLatestBeatRank; }
	}

	public WrappedInt LatestRoundMark
	{
		get { return mLatestRoundMark; }
	}

	/// <summary>
	/// The ranks of the round's beats, in order.
	/// </summary>
	public List<WrappedInt> LatestRoundRank
	{
		get { return mLatestRoundRank; }
	}

	public void InitResult(float range)
	{
		mTotalRange = range;
		mPerfectRange = mTotalRange * 3f / 13f;
		mCoolRange = mTotalRange * 7f / 13f;
		mGoodRange = mTotalRange * 11f / 13f;

		mComboCount.Value = 0;
		mLatestBeatMark.Value = 0;
		mLatestBeatRank.Value = 0;
		StartNewRound();
	}

	public bool InCheckRange(float offset)
	{
		return offset >= -mTotalRange && offset <= mTotalRange;
	}

	public void AddBeatCheck(float offset)
	{
		float distance = offset < 0 ? -offset : offset;
		BeatResultRank rank = BeatResultRank.Miss;
		if (distance <= mPerfectRange)
		{
			rank = BeatResultRank.Perfect;
		}
		else if (distance <= mCoolRange)
		{
			rank = BeatResultRank.Cool;
		}
		else if (distance <= mGoodRange)
		{
			rank = BeatResultRank.Good;
		}
		else if (distance <= mTotalRange)
		{
			rank = BeatResultRank.Bad;
		}
		AddBeat(rank);
	}

	public void AddBeatMiss()
	{
		AddBeat(BeatResultRank.Miss);
	}

	void AddBeat(BeatResultRank rank)
	{
		if (rank == BeatResultRank.Miss)
		{
			mComboCount.Value = 0;
		}
		else
		{
			mComboCount.Value++;
		}
		int mark = BeatBaseMark * s_BasePercent[(int)rank - 1] / 100;
		int bonus = s_BonusPercent[(int)CommonFunc.CalcuPerfectBonus(mComboCount.Value)];
		mLatestRoundMark.Value += mark + mark * bonus / 100;
		mLatestBeatMark.Value = mLatestRoundMark.Value;
		mLatestBeatRank.Value = (int)rank;
		WrappedInt beatRank = new WrappedInt();
		beatRank.Value = (int)rank;
		mLatestRoundRank.Add(beatRank);
	}

	public void StartNewRound()
	{
		mLatestRoundMark.Value = 0;
		mLatestBeatMark.Value = 0;
		mLatestRoundRank = new List<WrappedInt>();
	}
}
