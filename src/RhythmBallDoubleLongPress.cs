/*
 * Stretches a double long-press ball to a width, giving two parallel lines and two right balls the
 * same treatment a single long-press ball gives one line and one ball.
 */
using UnityEngine;

public class RhythmBallDoubleLongPress : RhythmBallBase {
	[SerializeField]
	private RhythmBall m_RhythmBall;

	[SerializeField]
	private GameObject m_Line1;
	
	[SerializeField]
	private GameObject m_Line2;

	[SerializeField]
	private GameObject m_RightBall1;
	
	[SerializeField]
	private GameObject m_RightBall2;

	public override void OnChangeBallWidth(float fBallWidth)
	{
		// One ratio is used for both lines' x scale and both right balls' local x, so a width
		// change moves every part together and the two tracks stay matched.
		float fScale = fBallWidth / CRhythmMode.BallShowScale;
		
		Vector3 boardScale = m_Line1.transform.localScale;
		boardScale.x = fScale;
		m_Line1.transform.localScale = boardScale;

		boardScale = m_Line2.transform.localScale;
		boardScale.x = fScale;
		m_Line2.transform.localScale = boardScale;

		Vector3 ballPos = m_RightBall1.transform.localPosition;
		ballPos.x = fScale;
		m_RightBall1.transform.localPosition = ballPos;

		ballPos = m_RightBall2.transform.localPosition;
		ballPos.x = fScale;
		m_RightBall2.transform.localPosition = ballPos;
	}
}
