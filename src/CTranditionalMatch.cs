using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Setting;
using UnityEngine;

/// <summary>
/// The traditional match. At each round's start its input sequence shows: a ball a step (one
/// TranditionalSingleOp each, the guide's hand on it while the guide setting is on), tapped to
/// complete it (the animation tells OnOpStepOver). The drum struck on the round's last slot closes
/// the round: with every step done it is judged by its offset from that time (TranditionalResult),
/// else it is a miss; no strike within the range ends the round as a miss. The heart-beat match
/// (CHeartBeatMatch) is danced so too.
/// </summary>
public class CTranditionalMatch : CRoundMarkMatch
{
	[SerializeField]
	private TranditionalDrumBeat m_DrumBeat;
	/// <summary>
	/// Seconds from the beat time a strike still counts (the bad window).
	/// </summary>
	[SerializeField]
	private float m_CheckRange = 0.26f;
	[SerializeField]
	private CTranditionalAnimation m_Animation;
	[SerializeField]
	private CTranditionalSound m_Sound;
	[SerializeField]
	private TranditionalBall m_BallPreb;
	[SerializeField]
	private Transform m_BallParent;
	[SerializeField]
	private float m_BallSpace = 100f;

	private CTranditionalStageInfo m_StageInfo = new CTranditionalStageInfo();
	private TranditionalResult m_Result = new TranditionalResult();
	private List<TranditionalSingleOp> m_RoundOps = new List<TranditionalSingleOp>();
	private List<int> m_StepsOver = new List<int>();
	private int m_Round;
	private float m_BeatTime;
	private bool m_bRoundOpen;

	public override CMatchStageInfo StageInfo
	{
		get { return m_StageInfo; }
	}

	protected override UIFlag MatchWnd
	{
		get { return UIFlag.UI_Tranditional; }
	}

	public override void OnUpdate()
	{
		base.OnUpdate();
		if (m_bRoundOpen && CurrentTime > m_BeatTime + m_CheckRange)
		{
			m_Result.AddRoundMiss(m_RoundOps.Count);
			FinishRound();
		}
	}

	protected override void OnMatchPrepare(bool isDancer)
	{
		base.OnMatchPrepare(isDancer);
		m_Result.InitResult(m_CheckRange);
		m_DrumBeat.gameObject.SetActive(isDancer);
		if (isDancer)
		{
			float roundTime = m_StageInfo.RoundTime;
			for (int round = 0; round < m_StageInfo.RoundInfoList.Count; round++)
			{
				CTranditionalRoundInfo info = m_StageInfo.RoundInfoList[round];
				if (info.BallCount > 0)
				{
					float roundBegin = m_StageInfo.mOffset + round * roundTime;
					TimeLineElement tle = new TimeLineElement();
					tle.m_functionName = "OnTranditionalRound";
					tle.m_Time = roundBegin;
					tle.pushParam(round + 1);
					tle.pushParam(roundBegin + roundTime * (info.BallList.Count - 1) / info.BallList.Count);
					AddEvent(tle);
				}
			}
		}
	}

	/// <summary>
	/// The round's input sequence shows, its balls a step each.
	/// </summary>
	void OnTranditionalRound(TimeLineElement tle)
	{
		m_Round = (int)tle.GetParamByIndex(0);
		m_BeatTime = (float)tle.GetParamByIndex(1);
		m_RoundOps.Clear();
		m_StepsOver.Clear();
		int balls = m_StageInfo.RoundInfoList[m_Round - 1].BallCount;
		for (int step = 0; step < balls; step++)
		{
			TranditionalBall ball = (TranditionalBall)Instantiate(m_BallPreb);
			ball.transform.parent = m_BallParent;
			ball.transform.localPosition = new Vector3(step * m_BallSpace, 0f, 0f);
			ball.ClickCount = 1;
			TranditionalSingleOp op = new TranditionalSingleOp();
			op.OpElement = ball;
			op.OpStep = step;
			op.Ani = m_Animation;
			op.Sound = m_Sound;
			op.HasGuide = PlayerSetting.GuideRadio;
			op.Prepare();
			op.Enable();
			m_RoundOps.Add(op);
		}
		m_bRoundOpen = true;
	}

	/// <summary>
	/// A step of the round's sequence is done (sent by the animation).
	/// </summary>
	void OnOpStepOver(int step)
	{
		if (m_bRoundOpen && !m_StepsOver.Contains(step))
		{
			m_StepsOver.Add(step);
		}
	}

	void OnDrumBeat()
	{
		m_DrumBeat.PlayDrumBeating();
		if (!m_bRoundOpen)
		{
			return;
		}
		if (m_StepsOver.Count == m_RoundOps.Count)
		{
			m_Result.AddRoundCheck(CurrentTime - m_BeatTime, m_RoundOps.Count);
		}
		else
		{
			m_Result.AddRoundMiss(m_RoundOps.Count);
		}
		FinishRound();
	}

	void FinishRound()
	{
		m_bRoundOpen = false;
		BeatResultRank rank = (BeatResultRank)m_Result.LatestRoundRank.Value;
		foreach (TranditionalSingleOp op in m_RoundOps)
		{
			GameObject ball = op.OpElement.gameObject;
			op.Finish(rank);
			Destroy(ball);
		}
		List<WrappedInt> ranks = new List<WrappedInt>();
		ranks.Add(m_Result.LatestRoundRank);
		ReportRoundMark(m_Round, m_Result.LatestRoundMark.Value, m_Result.LatestRoundRank.Value, ranks);
	}
}
