/*
 * Scores one audition round from its timing offset. InitResult sets the judgement windows and
 * clears state; AddRoundCheck or AddRoundMiss then writes the latest mark and rank and updates the
 * consecutive-perfect count, all exposed through WrappedInt properties.
 */
using LoveDance.Client.Common;
using UnityEngine;

public class AuditionResult
{
    private const int mContinuousPBonus = 50;

    private float mTotalRange;
    private float mPerfectRange;
    private float mCoolRange;
    private float mGoodRange;

    private int[] mBasePercent = new int[] { 0, 30, 50, 70, 100 };

    private WrappedInt mContinuousPCount = new WrappedInt();

    private WrappedInt mLatestRoundMark = new WrappedInt();

    private WrappedInt mLatestRoundRank = new WrappedInt();

    public WrappedInt ContinuousPCount
    {
        get { return mContinuousPCount; }
    }

    public WrappedInt LatestRoundMark
    {
        get
        {
            return mLatestRoundMark;
        }
    }

    public WrappedInt LatestRoundRank
    {
        get
        {
            return mLatestRoundRank;
        }
    }

    /// <summary>
    /// 计算一轮总分
    /// </summary>
    private int _CalcuBaseMark(int ballCount)
    {
        int baseMark = 0;
        if (ballCount > 0)
        {
            //一个球的分数 500          n是一轮的球总数
            //第二个球多加的分数 100 
            //第三个球多加的分数 200 
            //第四个球多加的分数 300     baseMark = 50n(n-1) + 500
            //第五个球多加的分数 400 
            baseMark = mContinuousPBonus * ballCount * (ballCount - 1) + 500;
        }
        return baseMark;
    }

    public void InitResult( float range)
    {
        mTotalRange = range;
        // The windows are 3, 7 and 11 thirteenths of the range. A range of 13 gives ±3 perfect, ±7
        // cool, ±11 good and ±13 bad, with inclusive edges; anything beyond is a miss.
        mPerfectRange = mTotalRange * 3f / 13f;
        mCoolRange = mTotalRange * 7f / 13f;
        mGoodRange = mTotalRange * 11f / 13f;

        mContinuousPCount.Value = 0;
        mLatestRoundMark.Value = 0;
        mLatestRoundRank.Value = 0;
    }

    public void AddRoundCheck(float offset, int ballCount)
    {
        BeatResultRank rank = BeatResultRank.None;
        if (offset >= -1 * mPerfectRange && offset <= mPerfectRange)
        {
            rank = BeatResultRank.Perfect;
            mContinuousPCount.Value++;
        }
        else
        {
            if (offset >= -1 * mCoolRange && offset <= mCoolRange)
            {
                rank = BeatResultRank.Cool;
            }
            else if (offset >= -1 * mGoodRange && offset <= mGoodRange)
            {
                rank = BeatResultRank.Good;
            }
            else if (offset >= -1 * mTotalRange && offset <= mTotalRange)
            {
                rank = BeatResultRank.Bad;
            }
            else
            {
                rank = BeatResultRank.Miss;
            }
            mContinuousPCount.Value = 0;
        }

        //calculate the mark
        int cbaseMark = _CalcuBaseMark(ballCount);
        // baseIdx indexes mBasePercent. Three balls give a base of 50*3*2+500 = 800, and index 4
        // keeps all of it.
        int baseIdx = (int)rank - 1;//rank: 1-4
        int baseMark = cbaseMark * mBasePercent[baseIdx] / 100;

        // The count includes this round, so each consecutive perfect adds 50%: 800 with a count of
        // 2 becomes 800 + 800*2*50/100 = 1600. A non-perfect resets the count to 0 and gets no
        // bonus.
        mLatestRoundMark.Value = baseMark + baseMark * mContinuousPCount.Value * mContinuousPBonus / 100;
        mLatestRoundRank.Value = (int)rank;
    }

    public void AddRoundMiss(int ballCount) {
        mContinuousPCount.Value = 0;

        int cbaseMark = _CalcuBaseMark(ballCount);
        int baseIdx = 0;
        // mBasePercent[0] is 0, so the recorded mark is 0 for any ball count; the rank is stored
        // as 1.
        int baseMark = mBasePercent[baseIdx] * cbaseMark;

        mLatestRoundMark.Value = baseMark;
        mLatestRoundRank.Value = 1;
    }
}
