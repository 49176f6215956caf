using UnityEngine;

/// <summary>
/// A widget of the audition pads with its place on a 4:3 (tablet) screen.
/// </summary>
public class AuditionAdjustItem : MonoBehaviour
{
	[SerializeField]
	private Vector3 m_PadLocalPos;
	[SerializeField]
	private Vector3 m_PadLocalScale = Vector3.one;

	public void Adjust()
	{
		transform.localPosition = m_PadLocalPos;
		transform.localScale = m_PadLocalScale;
	}
}
