/*
 * Plays countdown, show-time, beat and combo sounds through two AudioSources that Start adds to
 * this object. Countdown and show-time cues share the round source, while hit and combo sounds
 * share the beat source. The handlers use these sources, so they rely on Start having run first.
 */
using UnityEngine;
using LoveDance.Client.Common;

public class CTaiguSound : MonoBehaviour
{
	[SerializeField] AudioClip m_ReadyClip;
	[SerializeField] AudioClip m_GoClip;
	
	[SerializeField] AudioClip[] m_BeatClip;
	[SerializeField] AudioClip[] m_ComboClip;
	
	[SerializeField] AudioClip m_ShowTime;

	AudioSource mRoundAudio;
	AudioSource mBeatAudio;

	void Start()
	{
		mRoundAudio = gameObject.AddComponent<AudioSource>();
		mRoundAudio.hideFlags = HideFlags.HideAndDontSave;

		mBeatAudio = gameObject.AddComponent<AudioSource>();
		mBeatAudio.hideFlags = HideFlags.HideAndDontSave;
	}

	void OnStartCountDown(TimeLineElement tle)
	{
		// Countdown values other than Ready and Go play nothing.
		var cdType = (MatchCountDown)(int)tle.GetParamByIndex(0);
		if (cdType == MatchCountDown.Ready)
		{
			mRoundAudio.PlayOneShot(m_ReadyClip);
		}
		else if (cdType == MatchCountDown.Go)
		{
			mRoundAudio.PlayOneShot(m_GoClip);
		}
	}

	void OnBeatCombo(int comboCount)
	{
		ContinuousBeatBonus step = CTaiguMatch.CalcuTaiguComboStep(comboCount);
		if (step > 0)
		{
			// Combo steps start at 1, so step 2 plays clip index 1.
			int idx = (int)step - 1;
			if (m_ComboClip[idx] != null) mBeatAudio.PlayOneShot(m_ComboClip [idx]);
		}
	}

	void OnBeatResult(BeatResultRank rank)
	{
		if (rank == BeatResultRank.Miss) return;
		// Every rank except Miss plays the first beat clip.
		mBeatAudio.PlayOneShot(m_BeatClip[0]);
	}

	void OnShowTimeBegin(TimeLineElement tle)
	{
		if (m_ShowTime != null) mRoundAudio.PlayOneShot(m_ShowTime);
	}
}
