/*
 * Plays the finger sprite animation once at five frames per second. Then slides the hand from the
 * local origin toward (300, 0, 0).
 */
using UnityEngine;

/// <summary>
/// 新手引导手势动画
/// </summary>
public class GuideOsuUI_SlideHand : MonoBehaviour 
{
	private Vector3 m_Src = new Vector3(0, 0, 0);
	private Vector3 m_Des = new Vector3(300, 0, 0);

	[SerializeField]
	private UISpriteAnimation m_Hand;
	private bool m_IsRun = false;
	private bool m_IsMove = false;

	private float m_MoveTime = 0;

	void Start()
	{
		if(m_Hand != null)
		{
			m_Hand.enabled = true;
			m_Hand.framesPerSecond = 5;
			m_Hand.namePrefix = "shouzhi";
			m_Hand.loop = false;
			m_IsRun = true;
			m_Hand.Reset();
		}
	}

	void Update()
	{
		if(m_IsRun)
		{
			if (!m_Hand.isPlaying)
			{
				m_IsRun = false;
				m_IsMove = true;
			}
		}
		
		if(m_IsMove)
		{
			m_MoveTime += Time.deltaTime;
			// Lerp clamps alpha, so the hand holds at the origin until 0.2 s and reaches x = 300
			// at 0.4 s; at 0.3 s, alpha is 0.5 and x = 150.
			float alpha = (m_MoveTime - 0.2f) / 0.2f;
			TweenMoveto(alpha, m_Src, m_Des);
		}
	}

	private void TweenMoveto(float time, Vector3 src, Vector3 des)
	{
		transform.localPosition = Vector3.Lerp(src, des, time);
	}
}
