/*
 * Judges a ball that needs a drag in one slanted direction. The Down stores a rank from its
 * offset. Any later result reuses that rank if the line from the Down point to the last drag point
 * has an angle inside the CheckDirection_AtDrag window, and is Miss otherwise. Drags are required,
 * so a Release fails in the base class until every recorded finger counts as dragged.
 */
using LoveDance.Client.Common;
using UnityEngine;

public class CRhythmOperatorBevelBL : CRhythmOperator
{
	/// <summary>
	/// 构造函数
	/// </summary>
	/// <param name="ball">需要参考的球节拍对象</param>
	public CRhythmOperatorBevelBL(RhythmBall ball)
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
		return ((fAngle >= (215.0f - CRhythmMode.SlantDirection_OffsetRadian))
			 && (fAngle <= (235.0f + CRhythmMode.SlantDirection_OffsetRadian)));
	}

	//重载该函数已处理节奏点操作
	protected override void _InitCustom()
	{
		m_bMustDrag = true;
		m_nBonus = 15;
		m_bCalcResultAtBeatDown = true;
		m_nDeltaFuzzy = 10;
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
		// With no drag recorded there is no direction to test, so the result is Miss.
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
