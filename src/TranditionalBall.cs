/*
 * A tappable ball element whose game state lives in a PlayMaker FSM. ClickCount and BInGroup write
 * the FSM bools IsOneClick and InGroup, and IsComplete reads the FSM bool IsComplete, falling back
 * to false when the FSM or the variable is absent. Press and drag input is forwarded to the
 * operator stored in ElementOp, and Update calls that operator's OnUpdate every frame. End sends a
 * success or failure event by rank, stops the FSM and particles, then lets the base class clear
 * the operator link and deactivate the object.
 */
using UnityEngine;

using System;
using HutongGames.PlayMaker;
using LoveDance.Client.Common;

public class TranditionalBall : TranditionalElement
{
	[SerializeField]
	ParticleSystem m_ps;

	[SerializeField]
	UISprite m_Handle;
	
	[SerializeField]
	PlayMakerFSM m_FSM;
	
	
	public UISprite Handle
	{
		get
		{
			return m_Handle;
		}
	}
	
	
	public override ElemType Type
	{
		get {
			return ElemType.Ball;
		}
	}
	
	
	/// <summary>
	/// Write-only. Only a value of exactly 1 sets IsOneClick true; 0, 2 or any other value sets it
	/// false.
	/// </summary>
	public int ClickCount
	{
		set
		{
			if (m_FSM != null)
			{
				FsmBool is_one_click = m_FSM.Fsm.GetFsmBool("IsOneClick");
				if (is_one_click != null)
				{
					if (value == 1)
					{
						is_one_click.Value = true;
					}
					else
					{
						is_one_click.Value = false;
					}
				}
			}
		}
	}
	
	
	public override bool IsComplete
	{
		get
		{
			if (m_FSM != null)
			{
				FsmBool complete = m_FSM.Fsm.GetFsmBool("IsComplete");
				if (complete != null)
				{
					return complete.Value;
				}
			}
			return false;
		}
	}
	
	
	public bool BInGroup
	{
		set
		{
			if (m_FSM != null)
			{
				FsmBool in_group = m_FSM.Fsm.GetFsmBool("InGroup");
				if (in_group != null)
				{
					in_group.Value = value;
				}
			}
		}
	}
	
	
	void OnPress(bool bPress)
	{
		// The FSM hears the press before the operator is told, so an operator that reads
		// IsComplete on press sees the FSM's reaction.
		if (m_FSM && bPress)
		{
			m_FSM.SendEvent("OnPress");
		}
		
		if (m_ps && bPress)
		{
			m_ps.Play();
		}
			
		// Called on both press and release, so the operator can treat an early release as a
		// failure.
		ElementOp.OnElementPress(this, bPress);
	}
	
	
	void OnDrag()
	{
		ElementOp.OnElementDrag();
	}
	
	
	public override void Enable()
	{
		m_FSM.SendEvent("OnEnable");
	}
	
	
	public override void Reset()
	{
		m_FSM.SendEvent("OnReset");
	}
	
	
    public override void Begin()
    {
        base.Begin();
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
		
		// Runs last because the base End nulls ElementOp and deactivates the object.
		base.End(rank);
		
	}


    void Update()
    {
		ElementOp.OnUpdate();
    }
}
