using UnityEngine;

/// <summary>
/// Judges the traditional mode's drum: a beat's input sequence (its operator) is shown until the
/// beat's time, the drum hit is judged by its offset from that time (TranditionalResult), and no
/// hit within the range ends the beat as a miss.
/// </summary>
public class CTranditionalMatch : MonoBehaviour
{
	[SerializeField]
	private TranditionalDrumBeat m_DrumBeat;
	/// <summary>
	/// Seconds from the beat time a hit still counts (the bad window).
	/// </summary>
	[SerializeField]
	private float m_CheckRange = 0.26f;

	private TranditionalResult m_Result = new TranditionalResult();
	private TranditionalOperator m_CurOp;
	private float m_BeatTime;
	private int m_BallCount;
	private float m_Time;

	public TranditionalResult Result
	{
		get { return m_Result; }
	}

	void Awake()
	{
		m_Result.InitResult(m_CheckRange);
	}

	void Update()
	{
		m_Time += Time.deltaTime;
		if (m_CurOp != null)
		{
			m_CurOp.OnUpdate();
			if (m_Time > m_BeatTime + m_CheckRange)
			{
				m_Result.AddRoundMiss(m_BallCount);
				FinishBeat();
			}
		}
	}

	/// <summary>
	/// Shows the beat's input sequence of ballCount balls, to be closed by a drum hit at beatTime
	/// (seconds from now).
	/// </summary>
	public void SetBeat(TranditionalOperator op, float beatTime, int ballCount)
	{
		m_CurOp = op;
		m_Time = 0f;
		m_BeatTime = beatTime;
		m_BallCount = ballCount;
		op.Prepare();
		op.Enable();
	}

	void OnDrumBeat()
	{
		m_DrumBeat.PlayDrumBeating();
		if (m_CurOp != null)
		{
			m_Result.AddRoundCheck(m_Time - m_BeatTime, m_BallCount);
			FinishBeat();
		}
	}

	void FinishBeat()
	{
		TranditionalOperator op = m_CurOp;
		m_CurOp = null;
		op.Finish((BeatResultRank)m_Result.LatestRoundRank.Value);
	}
}
