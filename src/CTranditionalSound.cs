using UnityEngine;

public class CTranditionalSound : MonoBehaviour
{
	[SerializeField]
	private AudioClip m_HitClip;

	private AudioSource mBeatAudio;

	void Awake()
	{
		mBeatAudio = gameObject.AddComponent<AudioSource>();
	}

	/// <summary>
	/// A ball of the input sequence was pressed.
	/// </summary>
	public void OnBallHit()
	{
		mBeatAudio.PlayOneShot(m_HitClip);
	}
}
