/*
 * A line element driven by a PlayMaker FSM, with an end point that marks where a drag completes
 * it. Its FSM starts on Enable rather than on Begin, and Reset restarts it. Accomplish plays the
 * particles and sends OnAccomplish, and End reports success or failure by rank before the base
 * cleanup.
 */
using UnityEngine;


public class TranditionalLine : TranditionalElement
{
	[SerializeField]
	PlayMakerFSM m_FSM;

	[SerializeField]
	GameObject EndPoint;
	
	[SerializeField]
	ParticleSystem m_ps;
	
	
	public override ElemType Type
	{
		get {
			return ElemType.Line;
		}
	}
	
	
	public Transform EndPosition
	{
		get
		{
			// Operators use this position for end effects and as the guide pointer's target.
			return EndPoint.transform;
		}
	}
	
	
	public override void Enable()
	{
		m_FSM.Fsm.Start();
	}
	
	
	public override void End(BeatResultRank rank)
	{
		if (rank == BeatResultRank.Miss)
		{
			m_FSM.SendEvent("EndRoundFailed");
		}
		else
		{
			m_FSM.SendEvent("EndRoundSucceed");
		}
		
		m_FSM.Fsm.Stop();
		
		if (m_ps)
		{
			m_ps.Stop();
			m_ps.Clear();
		}
		
		
		base.End(rank);
	}
	
	
	public void Accomplish()
	{
		if (m_ps != null)
		{
			m_ps.Play();
		}
		
		m_FSM.SendEvent("OnAccomplish");
	}
	
	
	public override void Reset()
	{
		m_FSM.Fsm.Stop();
		m_FSM.Fsm.Start();
	}
}
