/*
 * Stretches an arc-slide ball to a width by moving its right ball and scaling the line sprite,
 * picking the sprite by width: 150 or more uses one sprite, narrower widths the other.
 */
using UnityEngine;

public class RhythmBallSlideByArc : RhythmBallBase {
	[SerializeField]
	private RhythmBall m_RhythmBall;

	[SerializeField]
	private GameObject m_BallLeft;
	
	[SerializeField]
	private GameObject m_BallRight;

	[SerializeField]
	private UISprite m_BLine;

	public override void OnChangeBallWidth(float fBallWidth)
	{
		float fScale = fBallWidth / CRhythmMode.BallShowScale;

		Vector3 ballPos = m_BallRight.transform.localPosition;
		ballPos.x = fScale;
		m_BallRight.transform.localPosition = ballPos;
		if(fBallWidth >=150f)
		{
			m_BLine.spriteName = "greenline";
		}
		else
		{
			m_BLine.spriteName = "wanline-s";
		}
		// MakePixelPerfect runs before the x scale is written below, so that scale is not undone
		// by it.
		m_BLine.MakePixelPerfect();

		Vector3 ballScale = m_BLine.gameObject.transform.localScale;
		ballScale.x = fScale;
		m_BLine.gameObject.transform.localScale = ballScale;
	}
}
