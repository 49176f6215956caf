/*
 * Scores beat rounds. InitResult splits a timing window into perfect, cool, good and bad bands and
 * zeroes the counters. AddRoundCheck ranks an offset, updates the consecutive-perfect streak and
 * computes the round mark. AddRoundMiss records a zero-mark miss and ends the streak. Results are
 * kept in WrappedInt holders that the getters return by reference.
 */
using UnityEngine;



public class TranditionalResult
{
	const int mContinuousPBonus = 50;
	int[] mBasePercent = { 0, 30, 50, 70, 100 };
	WrappedInt mContinuousPCount = new WrappedInt();
	WrappedInt mLatestRoundMark = new WrappedInt();
	WrappedInt mLatestRoundRank = new WrappedInt();
	
	float mTotalRange;
	float mPerfectRange;
	float mCoolRange;
	float mGoodRange;
	
	
	public WrappedInt ContinuousPCount
	{
		get{ return mContinuousPCount; }
	}
	
	public WrappedInt LatestRoundMark
	{
		get{ return mLatestRoundMark; }
	}
	
	public WrappedInt LatestRoundRank
	{
		get{ return mLatestRoundRank; }
	}
	
	
	int _CalcuBaseMark(int ballCount)
	{
		int baseMark = 0;
		
		if (ballCount > 0)
		{
			// Grows with ball count: 1 ball gives 500, 3 balls give 50*3*2+500 = 800; zero or
			// fewer balls gives 0.
			baseMark = mContinuousPBonus * ballCount * (ballCount-1) + 500;
		}
		
		return baseMark;
	}
	
	
	public void InitResult(float range)
	{
		mTotalRange = range;
		// With a range of 13: perfect within ±3, cool ±7, good ±11, bad ±13, and anything beyond
		// is a miss.
		mPerfectRange = 3 * mTotalRange / 13;
		mCoolRange = 7 * mTotalRange / 13;
		mGoodRange = 11 * mTotalRange / 13;
		
		mContinuousPCount.Value = 0;
		mLatestRoundMark.Value = 0;
		mLatestRoundRank.Value = 0;
	}
	
	
	public void AddRoundCheck(float offset, int ballCount)
	{
		BeatResultRank rank = BeatResultRank.None;
		
		if (offset >= -mPerfectRange && offset <= mPerfectRange)
		{
			rank = BeatResultRank.Perfect;
			// The streak includes this round, so the very first perfect already earns a bonus.
			mContinuousPCount.Value ++;
		}
		else
		{
			if (offset >= -mCoolRange && offset <= mCoolRange)
			{
				rank = BeatResultRank.Cool;
			}
			else if (offset >= -mGoodRange && offset <= mGoodRange)
			{
				rank = BeatResultRank.Good;
			}
			else if (offset >= -mTotalRange && offset <= mTotalRange)
			{
				rank = BeatResultRank.Bad;
			}
			else
			{
				rank = BeatResultRank.Miss;
			}
			
			// Any non-perfect rank resets the streak, which makes the bonus term below zero.
			mContinuousPCount.Value = 0;
		}
		
		int baseMark = _CalcuBaseMark(ballCount);
		// The rank's numeric value minus one selects the percentage from mBasePercent.
		int baseIndex = (int)rank - 1;
		int roundBaseMark = (baseMark*mBasePercent[baseIndex])/100;
		
		// Example: a base mark of 800 with a streak of 2 gives 800 + 800*2*50/100 = 1600.
		mLatestRoundMark.Value = roundBaseMark + ((roundBaseMark*mContinuousPCount.Value*mContinuousPBonus)/100);
		mLatestRoundRank.Value = (int)rank;
	}
	
	
	public void AddRoundMiss(int ballCount)
	{
		mContinuousPCount.Value = 0;
		int baseMark = _CalcuBaseMark(ballCount);
		
		int baseIndex = 0;
		// mBasePercent[0] is 0, so a missed round always scores 0.
		int roundBaseMark = mBasePercent[baseIndex] * baseMark;
		
		mLatestRoundMark.Value = roundBaseMark;
		mLatestRoundRank.Value = (int)BeatResultRank.Miss;
	}
}
