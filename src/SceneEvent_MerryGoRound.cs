using UnityEngine;
using LoveDance.Client.Network.Amusement;

/// <summary>
/// The merry-go-round of the park (the scene's "MerryGoRound" object): it turns for the time the
/// server gives; clicking it meanwhile tells the scene it cannot be ridden (OnForbiddenCarrousel).
/// </summary>
public class SceneEvent_MerryGoRound : MonoBehaviour
{
	private const float DegreesPerSecond = 30f;

	private Transform m_Carrousel = null;
	private float m_TimeLeft = 0f;
	private float m_Angle = 0f;

	public bool IsRunning
	{
		get { return m_TimeLeft > 0f; }
	}

	public void OnMerryGoRound(AmusementEventParam_MerryGoRound param)
	{
		if (m_Carrousel == null)
		{
			GameObject go = GameObject.Find("MerryGoRound");
			if (go != null)
			{
				m_Carrousel = go.transform;
			}
		}
		m_TimeLeft = param.m_Duration;
	}

	void Update()
	{
		if (m_TimeLeft > 0f)
		{
			m_TimeLeft -= Time.deltaTime;
			if (m_Carrousel != null)
			{
				m_Angle = (m_Angle + DegreesPerSecond * Time.deltaTime) % 360f;
				m_Carrousel.localRotation = Quaternion.Euler(0f, m_Angle, 0f);
			}
		}
	}

	void OnClickCarrousel()
	{
		if (IsRunning)
		{
			SendMessage("OnForbiddenCarrousel", SendMessageOptions.DontRequireReceiver);
		}
	}
}
