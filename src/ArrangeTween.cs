/*
 * Starts or stops a fixed set of scale and alpha tweens as one group: Play restarts only the
 * tweens whose objects are active in the hierarchy, and Stop halts every tween and snaps it to its
 * end value.
 */
using UnityEngine;

public class ArrangeTween : MonoBehaviour 
{
	[SerializeField]
	private TweenScale[] m_ScaleTween;
	[SerializeField]
	private TweenAlpha[] m_AlphaTween;
	
	public void Play()
	{
		for (int i = 0; i < m_ScaleTween.Length; i++)
		{
			// Tweens on inactive objects are skipped, so they are not started while hidden.
			if (m_ScaleTween[i].gameObject.activeInHierarchy)
			{
				m_ScaleTween[i].Reset();
				m_ScaleTween[i].Play(true);
			}
		}

		for (int i = 0; i < m_AlphaTween.Length; i++)
		{
			if (m_AlphaTween[i].gameObject.activeInHierarchy)
			{
				m_AlphaTween[i].Reset();
				m_AlphaTween[i].Play(true);
			}
		}
	}
	
	public void Stop()
	{
		// Stop acts on every tween, active or not, and leaves each one at its 'to' value.
		for (int i = 0; i < m_ScaleTween.Length; i++)
		{
			m_ScaleTween[i].enabled = false;
			m_ScaleTween[i].scale = m_ScaleTween[i].to;
		}
		
		for (int i = 0; i < m_AlphaTween.Length; i++)
		{
			m_AlphaTween[i].enabled = false;
			m_AlphaTween[i].alpha = m_AlphaTween[i].to;
		}
	}
}
