/*
 * Switches a UIPanel's clipping between soft clip and none, either directly or from ball input.
 */
using UnityEngine;

public class RhythmShowPanelCtrl : MonoBehaviour {

	[SerializeField]
	private UIPanel m_Panel;
	public void SetShow(bool bShow)
	{
		if (m_Panel != null)
		{
			m_Panel.clipping = bShow ? UIDrawCall.Clipping.SoftClip : UIDrawCall.Clipping.None;
		}
	}

	public void SetClipping(RhythmOperatorType opType, RhythmBall ballRhythm)
	{
		if (m_Panel != null)
		{
			// A press enables soft clipping only for ball types at or after Double in the enum; a
			// release disables it for every type except Batter.
			if (opType == RhythmOperatorType.Press
			    && m_Panel.clipping != UIDrawCall.Clipping.SoftClip)
			{
				if (ballRhythm.BallType >= RhythmBallType.Double)
				{
					m_Panel.clipping = UIDrawCall.Clipping.SoftClip;
				}
			}
			else if (opType == RhythmOperatorType.Release
			         && ballRhythm.BallType != RhythmBallType.Batter
			         && m_Panel.clipping != UIDrawCall.Clipping.None)
			{
				m_Panel.clipping = UIDrawCall.Clipping.None;
			}
		}
	}
}
