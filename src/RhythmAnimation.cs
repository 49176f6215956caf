using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rhythm-mode track of the local dancer. Balls ride the captain, which scrolls from the begin
/// point toward the check point (right to left, track-local units) at BallSpeed; a ball added at
/// its spawn time reaches the check point on its beat. Each ball has an operator that judges the
/// touches on it (the lead ball only); every result scores a beat (the operator's score plus its
/// bonus per combo level) and the key ball of a round closes the round.
/// </summary>
public class RhythmAnimation : MonoBehaviour
{
	[SerializeField]
	private CRhythmMatch m_Match;
	[SerializeField]
	private RhythmSound m_Sound;
	[SerializeField]
	private RhythmCombo m_Combo;
	[SerializeField]
	private RhythmShowPanelCtrl m_ShowPanel;
	/// <summary>
	/// Ball prefabs by RhythmBallType - 1 (Click to Batter).
	/// </summary>
	[SerializeField]
	private GameObject[] m_BallPrefab = new GameObject[0];
	[SerializeField]
	private Transform m_BallCaptain;
	[SerializeField]
	private Transform m_BeginPos;
	[SerializeField]
	private Transform m_CheckPos;
	[SerializeField]
	private RhythmRankFx[] m_RankFx = new RhythmRankFx[0];

	private class BallEntry
	{
		public RhythmBall Ball;
		public CRhythmOperator Operator;
	}

	private Queue<BallEntry> m_Balls = new Queue<BallEntry>();
	private float m_BallSpeed;
	private int m_RoundIndex = 1;
	private WrappedInt m_ComboCount = new WrappedInt();
	private WrappedInt m_RoundMark = new WrappedInt();
	private List<WrappedInt> m_RoundRank = new List<WrappedInt>();

	/// <summary>
	/// Track units from the begin point to the check point.
	/// </summary>
	public float TrackLength
	{
		get { return Mathf.Abs(m_BeginPos.localPosition.x - m_CheckPos.localPosition.x); }
	}

	/// <summary>
	/// Track units per second of match time.
	/// </summary>
	public float BallSpeed
	{
		set { m_BallSpeed = value; }
	}

	public void OnUpdate()
	{
		Vector3 pos = m_BallCaptain.localPosition;
		pos.x = m_BeginPos.localPosition.x - m_BallSpeed * m_Match.CurrentTime;
		m_BallCaptain.localPosition = pos;

		if (m_Balls.Count > 0)
		{
			BallEntry lead = m_Balls.Peek();
			lead.Operator.CheckBallMiss(CheckOffset(lead.Ball));
		}
	}

	/// <summary>
	/// Distance of the ball past the check point: positive still coming, negative gone by.
	/// </summary>
	float CheckOffset(RhythmBall ball)
	{
		return m_BallCaptain.localPosition.x + ball.transform.localPosition.x - m_CheckPos.localPosition.x;
	}

	void OnMatchPrepare(bool isDancer)
	{
		ClearBalls();
		m_RoundIndex = 1;
		m_ComboCount.Value = 0;
		m_RoundMark.Value = 0;
		m_RoundRank = new List<WrappedInt>();
	}

	public void OnMatchEnd()
	{
		ClearBalls();
	}

	void ClearBalls()
	{
		while (m_Balls.Count > 0)
		{
			Destroy(m_Balls.Dequeue().Ball.gameObject);
		}
	}

	/// <summary>
	/// Timeline event: type, width (track units held), key ball, slot count.
	/// </summary>
	void OnAddRoundBall(TimeLineElement tle)
	{
		RhythmBallType ballType = (RhythmBallType)tle.GetParamByIndex(0);
		GameObject prefab = m_BallPrefab[(int)ballType - 1];
		GameObject go = (GameObject)Instantiate(prefab);
		go.transform.parent = m_BallCaptain;
		go.transform.localScale = Vector3.one;
		// Where the ball is at tle.m_Time it is at the begin point, even when the event came late.
		go.transform.localPosition = new Vector3(m_BallSpeed * tle.m_Time, 0f, 0f);
		go.SetActive(true);

		BallEntry entry = new BallEntry();
		entry.Ball = go.GetComponent<RhythmBall>();
		entry.Ball.BallWidth = (float)tle.GetParamByIndex(1);
		entry.Ball.IsKeyBall = (bool)tle.GetParamByIndex(2);
		entry.Ball.BallCount = (int)tle.GetParamByIndex(3);
		entry.Operator = CreateOperator(entry.Ball);
		entry.Operator.SetBallWidth(entry.Ball.BallWidth);
		entry.Operator.callBackOperatorOver = OnOperatorOver;
		m_Balls.Enqueue(entry);
	}

	static CRhythmOperator CreateOperator(RhythmBall ball)
	{
		switch (ball.BallType)
		{
			case RhythmBallType.LongPress:
				return new CRhythmOperatorLongPress(ball);
			case RhythmBallType.Double:
				return new CRhythmOperatorDoubleClick(ball);
			case RhythmBallType.DoubleLongPress:
				return new CRhythmOperatorDoubleLongPress(ball);
			case RhythmBallType.BevelTR:
				return new CRhythmOperatorBevelTR(ball);
			case RhythmBallType.BevelBL:
				return new CRhythmOperatorBevelBL(ball);
			case RhythmBallType.SlideByArc:
				return new CRhythmOperatorSlideByArc(ball);
			case RhythmBallType.Batter:
				return new CRhythmOperatorBatter(ball);
		}
		return new CRhythmOperatorClick(ball);
	}

	public void OnPress_Blocking()
	{
		DoOperator(RhythmOperatorType.Down, TouchPhase.Began);
		if (m_Balls.Count > 0)
		{
			m_ShowPanel.SetClipping(RhythmOperatorType.Press, m_Balls.Peek().Ball);
		}
	}

	public void OnRelease_Blocking()
	{
		if (m_Balls.Count > 0)
		{
			m_ShowPanel.SetClipping(RhythmOperatorType.Release, m_Balls.Peek().Ball);
		}
		DoOperator(RhythmOperatorType.Release, TouchPhase.Ended);
	}

	public void OnDrag_Blocking(Vector2 delta)
	{
		DoOperator(RhythmOperatorType.Drag, TouchPhase.Moved);
	}

	/// <summary>
	/// The touches in the event's phase go to the lead ball's operator; without touches (a mouse or
	/// the host's press) the NGUI touch does, as finger 0.
	/// </summary>
	void DoOperator(RhythmOperatorType opType, TouchPhase phase)
	{
		if (Input.touchCount == 0)
		{
			Touch touch = new Touch();
			touch.fingerId = 0;
			touch.position = UICamera.currentTouch.pos;
			touch.phase = phase;
			DoOperator(opType, touch);
			return;
		}
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			if (touch.phase == phase)
			{
				DoOperator(opType, touch);
			}
		}
	}

	void DoOperator(RhythmOperatorType opType, Touch touch)
	{
		if (m_Balls.Count == 0)
		{
			return;
		}
		BallEntry lead = m_Balls.Peek();
		float offset = CheckOffset(lead.Ball);
		// A ball still short of the judge window takes no touch yet.
		if (opType == RhythmOperatorType.Down && CRhythmRange.Instance.CheckBallInRange(offset) == RhythmBallRange.Right)
		{
			return;
		}
		lead.Operator.DoOperator(opType, touch, m_Match.CurrentTime, offset, lead.Ball);
	}

	/// <summary>
	/// A result of the lead ball's operator.
	/// </summary>
	void OnOperatorOver(CRhythmOverInfo info)
	{
		BallEntry lead = m_Balls.Peek();
		if (info.m_ResultRank == BeatResultRank.Miss)
		{
			m_ComboCount.Value = 0;
		}
		else
		{
			m_ComboCount.Value++;
			m_Sound.OnBallHit(lead.Ball.BallType, false);
		}
		int level = (int)CRhythmMatch.CalcComboBonus_RhythmMode(m_ComboCount.Value);
		m_RoundMark.Value += info.m_nScore + info.m_nBonus * level;
		WrappedInt rank = new WrappedInt();
		rank.Value = (int)info.m_ResultRank;
		m_RoundRank.Add(rank);

		// The dancer's marks keep one mark a round, so the round's mark so far goes with each beat.
		m_Match.HandleBeatMark(m_RoundIndex, m_RoundMark, m_ComboCount);
		m_Sound.OnBeatResult(info.m_ResultRank, lead.Ball.BallType);
		m_Sound.OnBeatCombo(m_ComboCount.Value);
		m_Combo.ComboCount = m_ComboCount.Value;
		StartCoroutine(PlayRankFx(info.m_ResultRank, lead.Operator.GetShowEffectPos()));

		if (info.m_bKillBall)
		{
			m_Balls.Dequeue();
			Destroy(lead.Ball.gameObject);
			if (lead.Ball.IsKeyBall)
			{
				m_Match.HandleRoundMark(m_RoundIndex, m_RoundMark, rank, m_RoundRank);
				m_RoundIndex++;
				m_RoundMark = new WrappedInt();
				m_RoundRank = new List<WrappedInt>();
			}
		}
	}

	IEnumerator PlayRankFx(BeatResultRank rank, Vector3 pos)
	{
		foreach (RhythmRankFx fx in m_RankFx)
		{
			if (fx.ResultRank == rank)
			{
				fx.gameObject.SetActive(true);
				fx.PlayInPostion(pos);
				yield return new WaitForSeconds(fx.Duration);
				fx.Stop();
				fx.gameObject.SetActive(false);
				yield break;
			}
		}
	}
}
