/*
 * Judges a tapping ball by tap count, not timing. Finger tracking is switched off, so each Down
 * only raises m_BeatCount. When the ball's trailing edge passes, CheckBallMiss sends one result,
 * ranked by taps per ball.
 */
using UnityEngine;
using LoveDance.Client.Common;

/// <summary>
/// 打击游戏的操作过程{打地鼠}
/// </summary>
public class CRhythmOperatorBatter : CRhythmOperator
{

	public CRhythmOperatorBatter(RhythmBall ball)
		: base(ball)
	{
		
	}

	protected override void _InitScore()
    {
        // left to right {bad, good, cool, perfect}
        int[] arrScore = { 0, 300, 400, 600, 800 };
        _InitArrayListScore( arrScore );
    }

	//重载该函数已处理节奏点操作
	protected override void _InitCustom()
	{
		//不领取手指检查
		m_bIngoreFingerCheck = true;
	}

	//重载该函数已处理节奏点操作
	protected override bool _OnAfterBeatDown(CRhythmBeatInfo beatInfo)
	{
		return true;
	}
	//重载该函数已处理节奏点操作
	public override bool CheckBallMiss(float fOffset)
	{
		fOffset += m_fBallWidth;
		// Adding the width moves the test to the ball's trailing edge.
		if (fOffset <= 0.0f)
		{
			SendCallBack_OperatorOver(true, true);
		}

		return true;
	}

	//重载该函数已处理节奏点操作
	protected override CRhythmOverInfo CalcResultRank(bool bBeatValid, float fOffset)
	{
		CRhythmOverInfo overInfo = new CRhythmOverInfo();
		overInfo.m_ResultRank = CalcResultRankForBatter();

		return overInfo;
	}


	//打地鼠的时候不需要考虑offset的大小
	private BeatResultRank CalcResultRankForBatter()
	{
		BeatResultRank rank = BeatResultRank.Miss;

		if (m_BeatCount < 2)
			return rank;

		// For example, 6 taps over a BallCount of 10 gives 0.6, which is Cool. Fewer than 2 taps,
		// or a ratio under 0.2, stays Miss.
		float fSlapRatio = (float)m_BeatCount / (float)m_RhythmBall.BallCount;
		if (fSlapRatio >= 0.7f)
		{
			rank = BeatResultRank.Perfect;
		}
		else if (fSlapRatio >= 0.6f)
		{
			rank = BeatResultRank.Cool;
		}
		else if (fSlapRatio >= 0.4f)
		{
			rank = BeatResultRank.Good;
		}
		else if (fSlapRatio >= 0.2f)
		{
			rank = BeatResultRank.Bad;
		}

		return rank;
	}
}
