using System.Collections;
using UnityEngine;

/// <summary>
/// The show-time banner: shown for m_Duration seconds each time it plays.
/// </summary>
public class CShowTimeFx : MonoBehaviour
{
	[SerializeField]
	private GameObject m_Fx;
	[SerializeField]
	private float m_Duration = 2f;

	public void Play()
	{
		StopAllCoroutines();
		StartCoroutine(PlayFx());
	}

	IEnumerator PlayFx()
	{
		m_Fx.SetActive(true);
		yield return new WaitForSeconds(m_Duration);
		m_Fx.SetActive(false);
	}
}
