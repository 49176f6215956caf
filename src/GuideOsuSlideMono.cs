/*
 * Runs one slide bubble in the teaching match. InitSlideBubble resets the bubble and points its
 * arrow, and OnShowSlideHand arms the collider and tips. A drag from the press point in the
 * bubble's direction then plays the success effects, notifies the GuideOsuAnimation target, and
 * hides the bubble once its particles finish.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 新手引导滑动提示器
/// </summary>
public class GuideOsuSlideMono : MonoBehaviour
{
	//---序列化[UnityEngine.Inspector]---
	[SerializeField]
	private BoxCollider m_ClickCollider;
	[SerializeField]
	private TweenScale m_BubbleRing;
	[SerializeField]
	private GameObject m_ClickTips;
	//气泡ui
	[SerializeField]
	private GameObject m_BubbleArrow;
	[SerializeField]
	private OUS_DIRECTION m_Direction;
	[SerializeField]
	private ParticleSystem m_Particle;
	[SerializeField]
	private GameObject m_Perfect;

	private GuideOsuAnimation m_Target;

	private bool m_IsPress = false;
	private Vector2 m_PressPosition = Vector2.zero;


	public void InitSlideBubble(GuideOsuAnimation target)
	{
		m_Target = target;
		
		//BubbleRing
		m_BubbleRing.Reset();
		
		//触发区域
		m_ClickCollider.enabled = false;
		
		//Tips
		m_ClickTips.SetActive(false);
		
		//Particl
		m_Particle.Stop();

		m_Perfect.SetActive(false);

		Quaternion qua = m_BubbleArrow.transform.rotation;
		Vector3 vecRotation = Vector3.one;
		// Each direction value turns the arrow 45 degrees less from 90: a value of 2 gives z = 0,
		// and a value of 4 gives -90.
		vecRotation.z = 90 - (int)m_Direction * 45;
		qua.eulerAngles = vecRotation;
		m_BubbleArrow.transform.rotation = qua;
	}

	void OnShowSlideHand()
	{
		m_ClickCollider.enabled = true;
		m_ClickTips.SetActive(true);
	}

	void OnPress(bool pressed)
	{
		m_IsPress = pressed;
		if(pressed)
		{
			m_PressPosition = UICamera.currentTouch.pos;
		}
	}
	
	void OnDrag(Vector2 delta)
	{
		if(m_IsPress)
		{
			// Only a drag step longer than 20 units is judged. m_IsPress is cleared first, so each
			// press is judged once, whether it succeeds or not.
			if(delta.magnitude > 20)
			{
				m_IsPress = false;
				OUS_DIRECTION dragDir = COsuStageInfo.CalDirection(m_PressPosition, UICamera.currentTouch.pos, false);
				if(COsuStageInfo.IsSlideSuc(dragDir, m_Direction))
				{
					m_ClickCollider.enabled = false;
					
					// Hides every child except the particle object, so the burst stays visible
					// after the rest of the bubble is gone.
					foreach (Transform child in gameObject.transform)
					{
						if(m_Particle != null &&  child != m_Particle.transform)
						{
							child.gameObject.SetActive(false);
						}
					}
					m_Particle.Play();
					m_Perfect.SetActive(true);
					
					if(m_Target != null)
					{
						m_Target.OnSlideBubble();
					}
					
					StartCoroutine(FinshSlide());
				}
			}
		}
	}

	private IEnumerator FinshSlide()
	{
		yield return new WaitForSeconds(0.5f);
		m_Perfect.SetActive(false);
		// Waits for the particles to end before deactivating, because deactivating this object
		// would also stop its child particles.
		while(m_Particle.isPlaying)
		{
			yield return null;
		}
		
		gameObject.SetActive(false);
		yield break;
	}

}
