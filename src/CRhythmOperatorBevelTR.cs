/*
 * Judges a ball that needs a drag in one slanted direction. The Down stores a rank from its
 * offset, and any later result reuses it only if the angle from the Down point to the last drag
 * point lies in the CheckDirection_AtDrag window; otherwise the result is Miss. Drags are
 * required, so the base Release check fails until every recorded finger counts as dragged.
 */
using LoveDance.Client.Common;
using UnityEngine;

public class CRhythmOperatorBevelTR : CRhythmOperator
{
	/// <summary>
	/// 构造函数
	/// </summary>
	/// <param name="ball">需要参考的球节拍对象</param>
	public CRhythmOperatorBevelTR(RhythmBall ball)
		: base(ball)
	{
		
	}

	//重载该函数已处理节奏点操作
	protected override void _InitScore()
	{
		// left to right {bad, good, cool, perfect}
		int[] arrScore = { 0, 300, 400, 500, 600 };
		_InitArrayListScore( arrScore );
	}

	//检查斜线方向
	protected override bool CheckDirection_AtDrag(float fAngle)
	{
		return ((fAngle >= (35.0f - CRhythmMode.SlantDirection_OffsetRadian))
			 && (fAngle <= (55.0f + CRhythmMode.SlantDirection_OffsetRadian)));
	}

	//重载该函数已处理节奏点操作
	protected override void _InitCustom()
	{
		m_bMustDrag = true;
		m_nBonus = 15;
		m_nDeltaFuzzy = 10;

		m_bCalcResultAtBeatDown = true;
	}

	protected override bool _OnAfterBeatDown(CRhythmBeatInfo beatInfo)
	{
		// Ranked without the 10-unit fuzz used for the range tests.
		m_BeatResultRank = CRhythmRange.Instance.CalcResultRank(beatInfo.m_fBeatOffset);
		if (m_RhythmBall != null)
		{
			m_RhythmBall.SaveBeatDownPos();
		}

		return true;
	}

	//重载该函数已处理节奏点操作
	public override bool CheckBallMiss(float fOffset)
	{
		// Unlike the base, a ball passing the left edge sends a valid result. CalcResultRank still
		// makes it Miss unless a correct drag was recorded.
		RhythmBallRange range = CRhythmRange.Instance.CheckBallInRange(fOffset + m_nDeltaFuzzy);
		if (range == RhythmBallRange.Left)
		{
			SendCallBack_OperatorOver(true, true);
		}

		return true;
	}
	
	//重载该函数已处理节奏点操作
	protected override CRhythmOverInfo CalcResultRank(bool bBeatValid, float fOffset)
	{
		CRhythmOverInfo overInfo = new CRhythmOverInfo();
		overInfo.m_bBeatValid = bBeatValid;

		if (CheckValidDrag() == true)
		{
			overInfo.m_ResultRank = m_BeatResultRank;
		}
		else
		{
			overInfo.m_ResultRank = BeatResultRank.Miss;
			overInfo.m_bBeatValid = false;
		}

		return overInfo;
	}

	private bool CheckValidDrag()
	{
		if (m_DrawListPos.Count <= 0)
			return false;

		bool bResult = false;
		// Only the last drag point counts; the path in between is not checked.
		float fAngle = CommonFunc.CalcAngle(m_FingerBeginPos, m_DrawListPos[m_DrawListPos.Count - 1], false);
		if (CheckDirection_AtDrag(fAngle) == true)
		{
			bResult = true;
		}

		return bResult;
	}
}
