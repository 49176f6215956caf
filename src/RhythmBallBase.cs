/*
 * Base for rhythm ball visuals: subclasses override OnChangeBallWidth to stretch their own parts,
 * while every assigned highlight item is played or reset together.
 */
using UnityEngine;

public class RhythmBallBase : MonoBehaviour {

	[SerializeField]
	private RhythmHighLightItem[] m_BallAnis;

	public virtual void OnChangeBallWidth(float fBallWidth)
	{

	}

	public void OnPlayHighLightAni ()
	{
		for (int i = 0; i < m_BallAnis.Length; ++i)
		{
			if (m_BallAnis[i] != null)
			{
				m_BallAnis[i].OnPlayHighLight();
			}
		}
	}

	public void OnResetAnimation()
	{
		for (int i = 0; i < m_BallAnis.Length; ++i)
		{
			if (m_BallAnis[i] != null)
			{
				m_BallAnis[i].OnReset();
			}
		}
	}
}
