using UnityEngine;
using LoveDance.Client.Network.Amusement;

/// <summary>
/// The swing of the park (the scene's "PushSwing" object): it swings for the time the server gives;
/// clicking it meanwhile tells the scene it cannot be used (OnForbiddenPushSwing).
/// </summary>
public class SceneEvent_PushSwing : MonoBehaviour
{
	private const float MaxAngle = 30f;
	private const float Period = 2f;

	private Transform m_Swing = null;
	private float m_TimeLeft = 0f;

	public bool IsRunning
	{
		get { return m_TimeLeft > 0f; }
	}

	public void OnPushSwing(AmusementEventParam_PushSwing param)
	{
		if (m_Swing == null)
		{
			GameObject go = GameObject.Find("PushSwing");
			if (go != null)
			{
				m_Swing = go.transform;
			}
		}
		m_TimeLeft = param.m_Duration;
	}

	void Update()
	{
		if (m_TimeLeft > 0f)
		{
			m_TimeLeft = Mathf.Max(0f, m_TimeLeft - Time.deltaTime);
			if (m_Swing != null)
			{
				float angle = m_TimeLeft > 0f ? MaxAngle * Mathf.Sin(m_TimeLeft * 2f * Mathf.PI / Period) : 0f;
				m_Swing.localRotation = Quaternion.Euler(angle, 0f, 0f);
			}
		}
	}

	void OnClickPushSwing()
	{
		if (IsRunning)
		{
			SendMessage("OnForbiddenPushSwing", SendMessageOptions.DontRequireReceiver);
		}
	}
}
