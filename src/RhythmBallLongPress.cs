/*
 * Stretches a long-press ball to a width: the width divided by CRhythmMode.BallShowScale becomes
 * the line's x scale and the right ball's local x position.
 */
using UnityEngine;

public class RhythmBallLongPress : RhythmBallBase {

	[SerializeField]
	private RhythmBall m_RhythmBall;
	
	[SerializeField]
	private GameObject m_Line;
	
	[SerializeField]
	private GameObject m_RightBall;

	public override void OnChangeBallWidth(float fBallWidth)
	{
		float fScale = fBallWidth / CRhythmMode.BallShowScale;
		
		Vector3 boardScale = m_Line.transform.localScale;
		boardScale.x = fScale;
		m_Line.transform.localScale = boardScale;
		
		Vector3 ballPos = m_RightBall.transform.localPosition;
		ballPos.x = fScale;
		m_RightBall.transform.localPosition = ballPos;
	}
}
