using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The audition timeline of the local dancer. A cursor runs from the timeline begin to its end once
/// a round (TimeLineSpeed, timeline units per second). When a round begins its arrows show; the
/// dancer enters them on the pads in order (a reversed arrow takes the opposite pad) and a wrong
/// pad starts the sequence again. The round is judged when its last arrow is entered, by the
/// cursor's distance from the check line (AuditionResult, the range being the check line to the
/// right check edge); a round not completed by its end is missed.
/// </summary>
public class AuditionAnimation : MonoBehaviour
{
	[SerializeField]
	private AuditionMatch m_Match;
	[SerializeField]
	private AuditionSound m_Sound;
	[SerializeField]
	private Transform m_Cursor;
	[SerializeField]
	private Transform m_TimeLineBegin;
	[SerializeField]
	private Transform m_TimeLineEnd;
	[SerializeField]
	private Transform m_CheckLine;
	[SerializeField]
	private Transform m_CheckEdgeRight;
	/// <summary>
	/// One sprite a slot of the round, showing "arrow_" + the arrow (e.g. arrow_Up).
	/// </summary>
	[SerializeField]
	private UISprite[] m_Arrows = new UISprite[0];

	private AuditionResult m_Result = new AuditionResult();
	private float m_TimeLineSpeed;
	private int m_RoundIndex;
	private List<AuditionBallInfo> m_RoundBalls = new List<AuditionBallInfo>();
	private int m_Entered;
	private bool m_RoundOpen;

	public float TimeLineSpeed
	{
		set { m_TimeLineSpeed = value; }
	}

	public AuditionResult Result
	{
		get { return m_Result; }
	}

	public void OnUpdate()
	{
		Vector3 pos = m_Cursor.position;
		pos.x += m_TimeLineSpeed * Time.deltaTime;
		if (pos.x > m_TimeLineEnd.position.x)
		{
			pos.x -= m_TimeLineEnd.position.x - m_TimeLineBegin.position.x;
		}
		m_Cursor.position = pos;
	}

	void OnMatchPrepare(bool isDancer)
	{
		m_Result.InitResult(Mathf.Abs(m_CheckEdgeRight.position.x - m_CheckLine.position.x));
		m_RoundOpen = false;
		ShowArrows(false);
		Vector3 pos = m_Cursor.position;
		pos.x = m_TimeLineBegin.position.x;
		m_Cursor.position = pos;
	}

	/// <summary>
	/// From the lead-in speed to the speed of a round a timeline.
	/// </summary>
	void OnAdjustSpeed(TimeLineElement tle)
	{
		m_TimeLineSpeed = (float)tle.GetParamByIndex(0);
	}

	void OnRoundBegin(TimeLineElement tle)
	{
		m_RoundIndex = (int)tle.GetParamByIndex(0);
		m_RoundBalls.Clear();
		foreach (AuditionBallInfo ball in m_Match.StageDatail.RoundInfoMap[m_RoundIndex].BallList)
		{
			if (ball.m_BallType != AuditionBallType.Empty)
			{
				m_RoundBalls.Add(ball);
			}
		}
		m_Entered = 0;
		m_RoundOpen = true;
		ShowArrows(true);
	}

	void OnRoundEnd(TimeLineElement tle)
	{
		if (m_RoundOpen)
		{
			m_RoundOpen = false;
			m_Result.AddRoundMiss(m_RoundBalls.Count);
			ReportRound();
		}
		ShowArrows(false);
	}

	void OnShowTimeBegin(TimeLineElement tle)
	{
		ShowArrows(false);
	}

	void ShowArrows(bool show)
	{
		for (int i = 0; i < m_Arrows.Length; i++)
		{
			bool used = show && i < m_RoundBalls.Count;
			m_Arrows[i].gameObject.SetActive(used);
			if (used)
			{
				m_Arrows[i].spriteName = "arrow_" + m_RoundBalls[i].m_BallType + (m_RoundBalls[i].m_bIsReverse ? "_r" : "");
				m_Arrows[i].color = Color.white;
			}
		}
	}

	/// <summary>
	/// The pad that a reversed arrow asks for is the opposite one.
	/// </summary>
	static AuditionBeatType PadOf(AuditionBallInfo ball)
	{
		AuditionBeatType pad = (AuditionBeatType)(int)ball.m_BallType;
		if (ball.m_bIsReverse)
		{
			switch (pad)
			{
				case AuditionBeatType.Up:
					return AuditionBeatType.Down;
				case AuditionBeatType.Down:
					return AuditionBeatType.Up;
				case AuditionBeatType.Left:
					return AuditionBeatType.Right;
				case AuditionBeatType.Right:
					return AuditionBeatType.Left;
			}
		}
		return pad;
	}

	public void OnDrumDown(AuditionBeatType beatType)
	{
		if (!m_RoundOpen)
		{
			return;
		}
		bool valid = PadOf(m_RoundBalls[m_Entered]) == beatType;
		m_Sound.OnBeatDown(valid);
		if (!valid)
		{
			m_Entered = 0;
			ShowArrows(true);
			return;
		}
		m_Arrows[m_Entered].color = Color.yellow;
		m_Entered++;
		if (m_Entered == m_RoundBalls.Count)
		{
			m_RoundOpen = false;
			m_Result.AddRoundCheck(m_Cursor.position.x - m_CheckLine.position.x, m_RoundBalls.Count);
			ReportRound();
		}
	}

	void ReportRound()
	{
		BeatResultRank rank = (BeatResultRank)m_Result.LatestRoundRank.Value;
		m_Match.HandleRoundMark(m_RoundIndex, m_Result.LatestRoundMark, m_Result.LatestRoundRank, m_Result.ContinuousPCount.Value);
		m_Sound.SendMessage("OnBeatResult", rank, SendMessageOptions.DontRequireReceiver);
		m_Sound.SendMessage("OnBeatContinuousP", m_Result.ContinuousPCount.Value, SendMessageOptions.DontRequireReceiver);
	}
}
