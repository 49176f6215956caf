/*
 * Judges a ball that the finger must drag along an arc. The first result, sent when the Down binds
 * the finger, is ranked by offset and leaves the ball alive. The next result, from a Release or
 * from the ball passing, is ranked by the parent's x distance from BeatParentLocalPos as a share
 * of the ball width, but only if the recorded drag path passes CheckVaildOperator. Drags are
 * required, and each one is appended to m_DrawListPos for that test.
 */
using LoveDance.Client.Common;
using UnityEngine;


public class CRhythmOperatorSlideByArc : CRhythmOperator
{
	//长按的球是否已经按下过
	private bool m_bHasBeatDown = false;
	//完成长按的手指是否已经按下过
	private bool m_bHasRelease = false;

	/// <summary>
	/// 构造函数
	/// </summary>
	/// <param name="ball">需要参考的球节拍对象</param>
	public CRhythmOperatorSlideByArc(RhythmBall ball)
		: base(ball)
	{

	}

	//重载该函数已处理节奏点操作
	protected override void _InitCustom()
	{
		m_bMustDrag = true;
		m_bSendResultAtBeatDown = true;
		m_bKillWhenBeatDown = false;
		m_bHasBeatDown = false;
		m_bHasRelease = false;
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
	protected override bool _OnAfterBeatDown(CRhythmBeatInfo beatInfo)
	{
		if (m_RhythmBall != null)
		{
			m_RhythmBall.SaveBeatDownPos();
		}

		return base._OnAfterBeatDown(beatInfo);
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
			if (CheckVaildOperator())
			{
				// For example, a distance of 95 on a width of 100 gives 0.95, which is Perfect.
				float fDragLength = Mathf.Abs(m_RhythmBall.BeatParentLocalPos.x -
					m_RhythmBall.transform.parent.localPosition.x);
				overInfo.m_ResultRank = CRhythmRange.Instance.CalcResultRankByPercent(fDragLength, m_fBallWidth);
				overInfo.m_bBeatValid = true;
			}
			else
			{
				overInfo.m_ResultRank = BeatResultRank.Miss;
				overInfo.m_bBeatValid = false;
			}

			return overInfo;
		}
	}

	private bool CheckVaildOperator()
	{
		bool bResult = false;
		if (m_DrawListPos.Count > 0)
		{
			// Starting from the Down point, keeps the latest point with both larger x and smaller
			// y than the best point so far. The path passes if such a point was found and the last
			// point has both larger x and larger y than it. The list is then cleared, so a later
			// call sees only drags added after this one.
			Vector2 vecMaxPos = m_FingerBeginPos;
			for (int i = 0; i < m_DrawListPos.Count; ++i)
			{
				Vector2 pos = m_DrawListPos[i];
				if ( (pos.x > vecMaxPos.x)
					&&(pos.y < vecMaxPos.y))
				{
					vecMaxPos = pos;
				}
			}

			Vector2 vecLatestPos = m_DrawListPos[m_DrawListPos.Count - 1];
			if ( !vecMaxPos.Equals( m_FingerBeginPos )
				&&(vecLatestPos.x > vecMaxPos.x)
				&&(vecLatestPos.y > vecMaxPos.y) )
			{
				bResult = true;
			}

			m_DrawListPos.Clear();
		}

		return bResult;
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
