/*
 * Flies an effect to a target with a spring, then attaches it to the target, swaps the moving
 * particles for the arrival particles and destroys itself once those stop. StartSpringPos must be
 * called first, SpringPosition calls PlayTargetEffect by name when it finishes, and Update waits
 * on m_Finish.
 */
using UnityEngine;

public class HeartBeatSelectEffect : MonoBehaviour
{
	[SerializeField] ParticleSystem m_MoveEffect;
	[SerializeField] ParticleSystem m_TargetEffect;
	Transform m_Target;
	bool m_Finish = false;

	public void StartSpringPos( Transform target )
	{
		m_Target = target;
		SpringPosition sp = SpringPosition.Begin(gameObject, target.position, 3);
		sp.ignoreTimeScale = true;
		sp.eventReceiver = gameObject;
		sp.callWhenFinished = "PlayTargetEffect";
	}

	void PlayTargetEffect()
	{
		transform.parent = m_Target;
		transform.localPosition = Vector3.zero;

		m_MoveEffect.gameObject.SetActive(false);
		m_TargetEffect.gameObject.SetActive(true);

		m_Finish = true;
	}

	void FinishSpringPos()
	{
		GameObject.Destroy(gameObject);
	}

	void Update()
	{
		if (m_Finish && m_TargetEffect.isPlaying == false)
		{
			FinishSpringPos();
		}
	}
}
