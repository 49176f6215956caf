/*
 * Plays the match's sound cues, with countdown and show-time clips on one AudioSource and beat and
 * combo clips on another, both added in Start. Combo levels come from RainbowMatch.CalcComboBonus,
 * so combo sounds change at the same thresholds as the visual bonus.
 */
using LoveDance.Client.Common;
using UnityEngine;

public class RainbowSound : MonoBehaviour
{
	private AudioSource mRoundAudio;
	private AudioSource mBeatAudio;

	[SerializeField] private AudioClip m_ReadyClip;
	[SerializeField] private AudioClip m_GoClip;
	[SerializeField] private AudioClip[] m_BeatClip;
	[SerializeField] private AudioClip[] m_ComboClip;
	[SerializeField] private AudioClip m_ShowTime;

	private ContinuousBeatBonus m_BeatBouns = ContinuousBeatBonus.None;

	private void Start()
	{
		this.mRoundAudio = this.gameObject.AddComponent<AudioSource>();
		// HideAndDontSave keeps the added sources out of the hierarchy and out of saved scene
		// data.
		this.mRoundAudio.hideFlags = HideFlags.HideAndDontSave;

		this.mBeatAudio = this.gameObject.AddComponent<AudioSource>();
		this.mBeatAudio.hideFlags = HideFlags.HideAndDontSave;
	}

	private void OnStartCountDown(TimeLineElement tle)
	{
		MatchCountDown timerType = (MatchCountDown)tle.GetParamByIndex(0);
		if (timerType == MatchCountDown.Ready)
		{
			this.mRoundAudio.PlayOneShot(this.m_ReadyClip);
		}
		else if (timerType == MatchCountDown.Go)
		{
			this.mRoundAudio.PlayOneShot(this.m_GoClip);
		}
	}

	void OnBeatCombo(int comboCount)
	{
		var bonus = RainbowMatch.CalcComboBonus(comboCount);
		// A combo clip plays only when the level changes to another level above None. Dropping to
		// None keeps the stored level, so regaining that same level stays silent. The clip index
		// is the bonus value minus one, and an index past the array or a null entry plays nothing.
		if (bonus > ContinuousBeatBonus.None && this.m_BeatBouns != bonus)
		{
			this.m_BeatBouns = bonus;
			var clipInx = (int)bonus - 1;
			if (clipInx < this.m_ComboClip.Length && this.m_ComboClip[clipInx] != null)
			{
				this.mBeatAudio.PlayOneShot(this.m_ComboClip[clipInx]);
			}
		}
	}

	public void OnBeatResult(BeatResultRank rank, RainbowBallType ballType)
	{
		// m_BeatClip needs at least four entries: index 3 for a miss, 0 for single colours, 1 for
		// the two-colour mixes and 2 for any other ball.
		if (rank == BeatResultRank.Miss)
		{
			this.mBeatAudio.PlayOneShot(this.m_BeatClip[3]);
		}
		else if (ballType == RainbowBallType.Red || ballType == RainbowBallType.Yellow || ballType == RainbowBallType.Blue)
		{
			this.mBeatAudio.PlayOneShot(this.m_BeatClip[0]);
		}
		else if (ballType == RainbowBallType.RB || ballType == RainbowBallType.RY || ballType == RainbowBallType.YB)
		{
			this.mBeatAudio.PlayOneShot(this.m_BeatClip[1]);
		}
		else
		{
			this.mBeatAudio.PlayOneShot(this.m_BeatClip[2]);
		}
	}

	private void OnShowTimeBegin(TimeLineElement tle)
	{
		if (this.m_ShowTime != null)
		{
			this.mRoundAudio.PlayOneShot(this.m_ShowTime);
		}
	}
}
