/*
 * Stretches a batter ball to a width: the width divided by CRhythmMode.BallShowScale becomes the
 * back piece's x scale and the right ball's local x position.
 */
using UnityEngine;

public class RhythmBallBatter : RhythmBallBase {

	[SerializeField]
	private RhythmBall m_RhythmBall;

	[SerializeField]
	private GameObject m_Back;

	[SerializeField]
	private GameObject m_RightBall;

	public override void OnChangeBallWidth(float fBallWidth)
	{
		float fScale = fBallWidth / CRhythmMode.BallShowScale;
		
		Vector3 ballScale = m_Back.transform.localScale;
		ballScale.x = fScale;
		m_Back.transform.localScale = ballScale;
		
		Vector3 ballPos = m_RightBall.transform.localPosition;
		ballPos.x = fScale;
		m_RightBall.transform.localPosition = ballPos;
	}
}
