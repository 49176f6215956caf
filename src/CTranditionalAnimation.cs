using UnityEngine;

/// <summary>
/// Effects of the traditional mode: a success or failure effect where a beat's element ended, and
/// the step of the beat's input sequence last completed.
/// </summary>
public class CTranditionalAnimation : MonoBehaviour
{
	[SerializeField]
	private GameObject m_SuccessEffect;
	[SerializeField]
	private GameObject m_FailureEffect;
	[SerializeField]
	private float m_EffectTime = 1f;

	private int m_StepOver = -1;

	/// <summary>
	/// The last step completed (-1 before any).
	/// </summary>
	public int StepOver
	{
		get { return m_StepOver; }
	}

	public void PlayEndSuccess(Vector3 pos)
	{
		PlayEffect(m_SuccessEffect, pos);
	}

	public void PlayEndFailure(Vector3 pos)
	{
		PlayEffect(m_FailureEffect, pos);
	}

	/// <summary>
	/// A step of the input sequence is done; the match objects hear OnOpStepOver(step).
	/// </summary>
	public void OpStepOver(int step)
	{
		m_StepOver = step;
		SendMessage("OnOpStepOver", step, SendMessageOptions.DontRequireReceiver);
	}

	void PlayEffect(GameObject prefab, Vector3 pos)
	{
		GameObject effect = (GameObject)Instantiate(prefab, pos, prefab.transform.rotation);
		effect.SetActive(true);
		Destroy(effect, m_EffectTime);
	}
}
