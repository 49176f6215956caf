/*
 * Judges a one-finger hold through two calls of CalcResultRank, switched by m_bHasBeatDown. The
 * first comes when the Down binds the finger; it is ranked by offset and does not remove the ball.
 * Any later one, from a Release or from the ball passing, is ranked by the x distance between
 * BeatParentLocalPos and the parent's current local position, as a share of the ball width. After
 * that, m_bHasRelease enables the end effect.
 */
using UnityEngine;

/// <summary>
/// Fever长按的操作定义
/// </summary>
public class CRhythmOperatorLongPress : CRhythmOperator
{
	//长按的球是否已经按下过
	private bool m_bHasBeatDown = false;
	//完成长按的手指是否已经按下过
	private bool m_bHasRelease = false;

	/// <summary>
	/// 构造函数
	/// </summary>
	/// <param name="ball">需要参考的球节拍对象</param>
	public CRhythmOperatorLongPress(RhythmBall ball)
		: base(ball)
	{

	}

	//重载该函数已处理节奏点操作
	protected override void _InitCustom()
	{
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
		// Until the finger is recorded, passing the left edge is a Miss. After that, a valid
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
			// For example, a distance of 85 on a width of 100 gives 0.85, which is Good.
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
