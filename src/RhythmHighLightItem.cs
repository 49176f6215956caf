using UnityEngine;

/// <summary>
/// Plays an object's animation as a highlight; on reset, stops it and restores the rotation and
/// _TintColor captured in Awake.
/// </summary>
public class RhythmHighLightItem : MonoBehaviour {
	
	private Material m_Mat;
	
	private Animation m_Ani;
	
	private Quaternion m_Quat = Quaternion.identity;

	private Color m_MatColor = Color.white;
	
	void Awake()
	{
		// Reading renderer.material gives this object its own material instance, so tint changes
		// stay local.
		m_Mat = renderer.material;
		m_Ani = animation;
		
		if (m_Mat != null)
		{
			m_MatColor = m_Mat.GetColor("_TintColor");
		}

		m_Quat = transform.localRotation;
	}

	public void OnPlayHighLight()
	{
		if (m_Ani != null)
		{
			m_Ani.Play();
		}
	}

	public void OnReset()
	{
		if (m_Ani != null)
		{
			m_Ani.Stop();
		}
		
		transform.localRotation = m_Quat;
		
		if (m_Mat != null)
		{
			m_Mat.SetColor("_TintColor",m_MatColor);
		}
	}
}
