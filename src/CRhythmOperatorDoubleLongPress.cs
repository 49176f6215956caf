/*
 * Judges a two-finger hold through two calls of CalcResultRank, switched by m_bHasBeatDown. The
 * first comes at the Down that binds the second finger; it is ranked by offset and leaves the ball
 * alive. Any later result, from a Release or from the ball passing, is ranked by the x distance
 * between BeatParentLocalPos and the parent's current local position, as a share of the ball
 * width. m_bHasRelease then turns on the end effect.
 */
using UnityEngine;

/// <summary>
/// Fever双长按的操作定义
/// </summary>
public class CRhythmOperatorDoubleLongPress : CRhythmOperator
{
	//长按的球是否已经按下过
	private bool m_bHasBeatDown = false;
	//完成长按的手指是否已经按下过
	private bool m_bHasRelease = false;

	/// <summary>
	/// 构造函数
	/// </summary>
	/// <param name="ball">需要参考的球节拍对象</param>
	public CRhythmOperatorDoubleLongPress(RhythmBall ball)
		: base(ball)
	{
		
	}

	protected override void _InitBallInfo()
	{
		_CreateBallInfoByCount(2);
	}

	//重载该函数已处理节奏点操作
	
	protected override void _InitScore()
	{
		// left to right {bad, good, cool, perfect}
		int[] arrScore = { 0, 300, 400, 600, 800 };
		_InitArrayListScore( arrScore );
	}


	//重载该函数已处理节奏点操作
	protected override void _InitCustom()
	{
		m_nBonus = 15;
		m_bSendResultAtBeatDown = true;
		m_bKillWhenBeatDown = false;
		m_bHasBeatDown = false;
		m_bHasRelease = false;
	}

	//重载该函数已处理节奏点操作
	protected override bool _OnAfterBeatDown(CRhythmBeatInfo beatInfo)
	{
		if (m_RhythmBall != null)
		{
			m_RhythmBall.SaveBeatDownPos();
		}

		return base._OnAfterBeatDown(beatInfo);
	}

	//重载该函数已处理节奏点操作
	public override bool CheckBallMiss(float fOffset)
	{
		// Until both fingers are recorded, passing the left edge is a Miss. After that, a valid
		// result is sent once the offset plus the width reaches zero.
		if (m_dicBeatInfo.Count < m_arrBallInfo.Count)
		{
			RhythmBallRange range = CRhythmRange.Instance.CheckBallInRange(fOffset + m_nDeltaFuzzy);
			if (range == RhythmBallRange.Left)
			{
				SendCallBack_OperatorOver(true, false, 0.0f);
			}
		}
		else
		{
			fOffset += m_fBallWidth;
			if (fOffset <= 0.0f)
			{
				SendCallBack_OperatorOver(true, true);
			}
		}

		return true;
	}

	//重载该函数已处理节奏点操作
	protected override CRhythmOverInfo CalcResultRank(bool bBeatValid, float fOffset)
	{
		if (!m_bHasBeatDown)
		{
			m_bHasBeatDown = true;
			return base.CalcResultRank(bBeatValid, fOffset);
		}
		else
		{
			m_bHasRelease = true;

			CRhythmOverInfo overInfo = new CRhythmOverInfo();
			// For example, a distance of 90 on a width of 100 gives 0.9, which is Cool.
			float fDragLength = Mathf.Abs(m_RhythmBall.BeatParentLocalPos.x - m_RhythmBall.transform.parent.transform.localPosition.x);
			overInfo.m_ResultRank = CRhythmRange.Instance.CalcResultRankByPercent(fDragLength, m_fBallWidth);
			return overInfo;
		}
	}

	public override Vector3 GetShowEffectPos()
	{
		Vector3 endpos = m_RhythmBall.transform.position;
		endpos.x += m_fBallWidth;

		return endpos;
	}

	public override bool NeedShowEffect()
	{
		if (m_bHasRelease)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
}
