using UnityEngine;

/// <summary>
/// One note on the rhythm track. Its parent is the track that scrolls, so the distance the parent
/// moved since the beat down is how far a held note was followed.
/// </summary>
public class RhythmBall : MonoBehaviour
{
	[SerializeField]
	private RhythmBallType m_BallType;
	[SerializeField]
	private RhythmBallBase m_BallShow;

	private int m_BallCount;
	private float m_BallWidth;
	private bool m_bKeyBall;
	private Vector3 m_BeatParentLocalPos = Vector3.zero;

	public RhythmBallType BallType
	{
		get { return m_BallType; }
	}

	/// <summary>
	/// Slots the note covers (the taps a batter note asks for).
	/// </summary>
	public int BallCount
	{
		get { return m_BallCount; }
		set { m_BallCount = value; }
	}

	/// <summary>
	/// Track length of a held note; setting it stretches the note's parts.
	/// </summary>
	public float BallWidth
	{
		get { return m_BallWidth; }
		set
		{
			m_BallWidth = value;
			if (m_BallShow != null)
			{
				m_BallShow.OnChangeBallWidth(value);
			}
		}
	}

	public bool IsKeyBall
	{
		get { return m_bKeyBall; }
		set { m_bKeyBall = value; }
	}

	public Vector3 BeatPos
	{
		get { return transform.position; }
	}

	public Vector3 BeatParentLocalPos
	{
		get { return m_BeatParentLocalPos; }
	}

	public void SaveBeatDownPos()
	{
		m_BeatParentLocalPos = transform.parent.localPosition;
	}
}
