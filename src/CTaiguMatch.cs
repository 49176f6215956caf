using System.Collections.Generic;
using LoveDance.Client.Common;
using UnityEngine;

/// <summary>
/// The taigu match. Its drum balls, red (the face) and blue (the rim), ride from the begin point to
/// the check point, reached on their beat; the pad of the ball's colour (TaiguDrumBeat, OnDrumDown)
/// struck while the ball is within the check edge scores by its distance from the check point, the
/// other pad is a miss, and a ball past the edge is missed. The beats are scored as the rainbow's
/// (CRainbowBeatResult: the combo raises them); the last ball of a round reports the round's mark.
/// </summary>
public class CTaiguMatch : CRoundMarkMatch
{
	[SerializeField]
	private CTaiguSound m_Sound;
	[SerializeField]
	private RhythmCombo m_Combo;
	[SerializeField]
	private Transform m_BeginPos;
	[SerializeField]
	private Transform m_CheckPos;
	[SerializeField]
	private Transform m_CheckEdgeRight;
	/// <summary>
	/// The ball prefabs, one of each TaiguBallType.
	/// </summary>
	[SerializeField]
	private TaiguDrumBall[] m_BallPreb = new TaiguDrumBall[0];
	[SerializeField]
	private Transform m_BallParent;
	[SerializeField]
	private GameObject m_Pads;

	private CTaiguStageInfo m_StageInfo = new CTaiguStageInfo();
	private CRainbowBeatResult m_Result = new CRainbowBeatResult();
	private List<TaiguDrumBall> m_Balls = new List<TaiguDrumBall>();
	private List<float> m_BeatTimes = new List<float>();
	private float m_BallSpeed;

	public override CMatchStageInfo StageInfo
	{
		get { return m_StageInfo; }
	}

	protected override UIFlag MatchWnd
	{
		get { return UIFlag.UI_TaiGu; }
	}

	public override void OnUpdate()
	{
		base.OnUpdate();
		if (!IsStart || !IsDancer)
		{
			return;
		}
		// The n-th beat time is the n-th ball's.
		for (int i = 0; i < m_Balls.Count; i++)
		{
			Vector3 pos = m_Balls[i].transform.position;
			pos.x = m_CheckPos.position.x + (CurrentTime - m_BeatTimes[i]) * m_BallSpeed;
			m_Balls[i].transform.position = pos;
		}
		if (m_Balls.Count > 0 && m_Balls[0].transform.position.x > m_CheckEdgeRight.position.x)
		{
			HandleBeat(false, 0f);
		}
	}

	protected override void OnMatchPrepare(bool isDancer)
	{
		base.OnMatchPrepare(isDancer);
		m_Result.InitResult(Mathf.Abs(m_CheckEdgeRight.position.x - m_CheckPos.position.x));
		m_Combo.ComboCount = 0;
		m_Pads.SetActive(isDancer);

		float roundTime = m_StageInfo.RoundTime;
		float moveTime = roundTime / m_StageInfo.mKSpeed;
		m_BallSpeed = Mathf.Abs(m_CheckPos.position.x - m_BeginPos.position.x) / moveTime;
		if (isDancer)
		{
			float roundBegin = m_StageInfo.mOffset;
			for (int round = 0; round < m_StageInfo.RoundInfoList.Count; round++)
			{
				List<TaiguBallType> balls = m_StageInfo.RoundInfoList[round].BallList;
				int lastBall = balls.FindLastIndex(delegate (TaiguBallType b) { return b != TaiguBallType.Empty; });
				for (int slot = 0; slot < balls.Count; slot++)
				{
					if (balls[slot] != TaiguBallType.Empty)
					{
						float beatTime = roundBegin + slot * roundTime / balls.Count;
						TimeLineElement tle = new TimeLineElement();
						tle.m_functionName = "OnTaiguBall";
						tle.m_Time = beatTime - moveTime;
						tle.pushParam(balls[slot]);
						tle.pushParam(slot == lastBall);
						tle.pushParam(round + 1);
						tle.pushParam(beatTime);
						AddEvent(tle);
					}
				}
				roundBegin += roundTime;
			}
		}
		foreach (CTaiguShowTime showTime in m_StageInfo.ShowTimeList)
		{
			AddShowTimeBegin(m_StageInfo.mOffset + roundTime * (showTime.BeginTime - 1));
			AddShowTimeEnd(m_StageInfo.mOffset + roundTime * (showTime.EndTime - 1));
		}
	}

	/// <summary>
	/// A ball sets out from the begin point.
	/// </summary>
	void OnTaiguBall(TimeLineElement tle)
	{
		TaiguBallType ballType = (TaiguBallType)tle.GetParamByIndex(0);
		foreach (TaiguDrumBall prefab in m_BallPreb)
		{
			if (prefab.BallType == ballType)
			{
				TaiguDrumBall ball = (TaiguDrumBall)Instantiate(prefab);
				ball.transform.parent = m_BallParent;
				ball.transform.position = m_BeginPos.position;
				ball.IsKeyBall = (bool)tle.GetParamByIndex(1);
				ball.RoundIndex = (int)tle.GetParamByIndex(2);
				ball.gameObject.SetActive(true);
				m_Balls.Add(ball);
				m_BeatTimes.Add((float)tle.GetParamByIndex(3));
				return;
			}
		}
		Debug.LogError("CTaiguMatch, no ball prefab of " + ballType);
	}

	/// <summary>
	/// A pad struck: the lead ball within the check edge is judged.
	/// </summary>
	void OnDrumDown(TaiguBeatType beatType)
	{
		if (!IsMatchOpen || m_Balls.Count == 0)
		{
			return;
		}
		float offset = m_Balls[0].transform.position.x - m_CheckPos.position.x;
		if (m_Result.InCheckRange(offset))
		{
			HandleBeat((int)m_Balls[0].BallType == (int)beatType, offset);
		}
	}

	void HandleBeat(bool isValid, float offset)
	{
		TaiguDrumBall ball = m_Balls[0];
		m_Balls.RemoveAt(0);
		m_BeatTimes.RemoveAt(0);
		if (isValid)
		{
			m_Result.AddBeatCheck(offset);
		}
		else
		{
			m_Result.AddBeatMiss();
		}
		ShowOwnMark(ball.RoundIndex, m_Result.LatestRoundMark.Value);
		if (ball.IsKeyBall)
		{
			ReportRoundMark(ball.RoundIndex, m_Result.LatestRoundMark.Value, m_Result.LatestBeatRank.Value, m_Result.LatestRoundRank);
			m_Result.StartNewRound();
		}
		Destroy(ball.gameObject);

		m_Combo.ComboCount = m_Result.ComboCount.Value;
		m_Sound.SendMessage("OnBeatResult", (BeatResultRank)m_Result.LatestBeatRank.Value, SendMessageOptions.DontRequireReceiver);
		m_Sound.SendMessage("OnBeatCombo", m_Result.ComboCount.Value, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// The combo step reached exactly at this combo count (a combo sound plays once a step): 10 is
	/// Lv1, 20 Lv2, 30 Lv3, 50 Lv4 and every hundred Lv5; any other count is None.
	/// </summary>
	public static ContinuousBeatBonus CalcuTaiguComboStep(int comboCount)
	{
		if (comboCount <= 0)
		{
			return ContinuousBeatBonus.None;
		}
		if (comboCount % 100 == 0)
		{
			return ContinuousBeatBonus.Lv5;
		}
		switch (comboCount)
		{
			case 10:
				return ContinuousBeatBonus.Lv1;
			case 20:
				return ContinuousBeatBonus.Lv2;
			case 30:
				return ContinuousBeatBonus.Lv3;
			case 50:
				return ContinuousBeatBonus.Lv4;
		}
		return ContinuousBeatBonus.None;
	}
}
