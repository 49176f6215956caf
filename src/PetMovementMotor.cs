/*
 * Moves a pet each frame toward either a followed transform or a fixed point, measuring only on
 * the horizontal plane. Following has a gap between starting and stopping: walking begins only
 * once the distance exceeds the move distance and ends at the stop distance, so a pet inside that
 * band stays put. AutoMove takes priority over following until the pet arrives or StopAutoMove is
 * called. Arrival clears movementDirection and calls onFinished.
 */
using UnityEngine;

/// <summary>
/// Moves a pet after its follow target: once farther than the move distance it walks toward the
/// target until within the stop distance, then calls onFinished. AutoMove walks to a point.
/// </summary>
public class PetMovementMotor : MovementMotor
{
	public float m_WalkingSpeed = 1.5f;

	private Transform m_Target = null;
	private float m_fMoveDis = 0;
	private float m_fStopDis = 0;
	private bool m_bMoving = false;
	private bool m_bAutoMove = false;
	private Vector3 m_TargetPos = Vector3.zero;

	public override bool IsMoving
	{
		get { return m_bMoving; }
	}

	public override void SetFollowTarget(Transform target, float moveDis, float stopDis, OnFinished finish)
	{
		base.SetFollowTarget(target, moveDis, stopDis, finish);
		m_Target = target;
		m_fMoveDis = moveDis;
		m_fStopDis = stopDis;
		// Leaves auto move but keeps m_bMoving, so a walk in progress carries on toward the new
		// target.
		m_bAutoMove = false;
	}

	public override void AutoMove(Vector3 target, float dis, OnFinished finish)
	{
		base.AutoMove(target, dis, finish);
		m_TargetPos = target;
		m_fStopDis = dis;
		m_bAutoMove = true;
		// Starts moving at once, without waiting for the move distance to be exceeded.
		m_bMoving = true;
	}

	public override void StopAutoMove()
	{
		base.StopAutoMove();
		m_bAutoMove = false;
		m_bMoving = false;
	}

	public override void ChangeMoveSpeed(float speed)
	{
		m_WalkingSpeed = speed;
	}

	void Update()
	{
		Vector3 goal;
		if (m_bAutoMove)
		{
			goal = m_TargetPos;
		}
		else if (m_Target != null)
		{
			goal = m_Target.position;
		}
		else
		{
			m_bMoving = false;
			return;
		}

		Vector3 dir = goal - transform.position;
		// The height difference is dropped, so a target above or below adds nothing to the
		// distance.
		dir.y = 0;
		float dist = dir.magnitude;
		// For example, with a move distance of 3 and a stop distance of 1, a resting pet at 2.5
		// stays put, while at 3.5 it starts and walks until within 1.
		if (!m_bMoving && dist > m_fMoveDis)
		{
			m_bMoving = true;
		}
		if (!m_bMoving)
		{
			return;
		}
		if (dist <= m_fStopDis)
		{
			// Arrival also ends auto move, so from the next frame the pet follows m_Target again
			// if one is set.
			m_bMoving = false;
			m_bAutoMove = false;
			movementDirection = Vector3.zero;
			if (onFinished != null)
			{
				onFinished();
			}
			return;
		}
		// dist exceeds the stop distance at this point, so with a non-negative stop distance the
		// division is by a positive number.
		movementDirection = dir / dist;
		// The step never crosses into the stop radius. At speed 1.5 and a 0.1 s frame the step is
		// 0.15, but with only 0.05 left it is 0.05.
		float step = System.Math.Min(m_WalkingSpeed * Time.deltaTime, dist - m_fStopDis);
		transform.position += movementDirection * step;
		transform.rotation = Quaternion.LookRotation(movementDirection);
	}
}
