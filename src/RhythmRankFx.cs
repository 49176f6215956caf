/*
 * Places a rank effect just above a world position and starts or stops it through PlayMakerFSM
 * events.
 */
using UnityEngine;

public class RhythmRankFx : MonoBehaviour {

	[SerializeField]
	private BeatResultRank m_ResultRank;

	[SerializeField]
	private PlayMakerFSM m_FSM;

	[SerializeField]
	private float m_Duration = 0.5f;

	public BeatResultRank ResultRank 
	{
		get 
		{
			return m_ResultRank;
		}
	}

	public float Duration {
		get {
			return m_Duration;
		}
		set {
			m_Duration = value;
		}
	}

	public void PlayInPostion(Vector3 pos)
	{
		// The 0.2 lift is applied to the passed copy, so the caller's vector is unchanged.
		pos.y += 0.2f;  //临时算法，高度偏移
		this.gameObject.transform.position = pos;
		if (m_FSM != null)
		{
			m_FSM.SendEvent("effectin");
		}
	}

	public void Stop()
	{
		if (m_FSM != null)
		{
			m_FSM.SendEvent("effectout");
		}
	}
}
