/*
 * Plays rhythm-mode sounds on three AudioSources added in Start: one for round cues, one for beat
 * and hit results, and one for combo bonuses. Ball types and bonus levels pick clips at their
 * value minus one. A miss stops the combo source and clears the remembered bonus, so the next
 * bonus plays again. Start must run before any handler, because the sources are null until then.
 */
using UnityEngine;
using LoveDance.Client.Common;

public class RhythmSound : MonoBehaviour {

	[SerializeField]
	private AudioClip m_ReadyClip;

	[SerializeField]
	private AudioClip m_GoClip;

	[SerializeField]
	private AudioClip[] m_HitClip;

	[SerializeField]
	private AudioClip[] m_BeatClip;

	[SerializeField]
	private AudioClip[] m_ContinuousPClip;

	[SerializeField]
	private AudioClip m_ShowTime;

	[SerializeField] 
	private AudioClip m_MissClip;
	
	private AudioSource mRoundAudio = null;
	
	private AudioSource mBeatAudio = null;
	
	private AudioSource mComboAudio = null;

	private ContinuousBeatBonus m_BeatBouns = ContinuousBeatBonus.None;
	// Use this for initialization
	void Start () 
	{
		mRoundAudio = this.gameObject.AddComponent<AudioSource>();
		// HideAndDontSave keeps the added sources out of the hierarchy view and out of saved
		// scenes.
		mRoundAudio.hideFlags = HideFlags.HideAndDontSave;
		mBeatAudio = this.gameObject.AddComponent<AudioSource>();
		mBeatAudio.hideFlags = HideFlags.HideAndDontSave;
		mComboAudio = this.gameObject.AddComponent<AudioSource>();
		mComboAudio.hideFlags = HideFlags.HideAndDontSave;


	}

	private void OnShowTimeBegin(TimeLineElement tle)
	{
		if (m_ShowTime != null)
		{
			mRoundAudio.PlayOneShot(m_ShowTime);
		}
	}

	//开始倒计时音效
	private void OnStartCountDown(TimeLineElement tle)
	{
		// The first timeline parameter is cast to int and then to MatchCountDown; values other
		// than Ready and Go play nothing.
		MatchCountDown countDownNum = (MatchCountDown)(int)tle.GetParamByIndex(0);
		
		if (countDownNum == MatchCountDown.Ready)
		{
			mRoundAudio.PlayOneShot(m_ReadyClip);
		}
		else if (countDownNum == MatchCountDown.Go)
		{
			mRoundAudio.PlayOneShot(m_GoClip);
		}
	}

	/// <summary>
	/// 连击音效发生变化
	/// </summary>
	/// <param name="continuousPCount">Continuous P count.</param>
	public void OnBeatCombo(int continuousPCount)
	{
		ContinuousBeatBonus bonus = CRhythmMatch.CalcComboBonus_RhythmMode(continuousPCount);
		if ( bonus > ContinuousBeatBonus.None
		    && m_BeatBouns != bonus)
		{
			//切换的时候播放
			m_BeatBouns = bonus;
			// Bonus level 1 is stored at index 0, so level 2 plays m_ContinuousPClip[1]. An index
			// past the array plays nothing, but the level is still remembered.
			int arrayIndex = ((int)bonus) - 1;
			if (arrayIndex < m_ContinuousPClip.Length
			    && m_ContinuousPClip[arrayIndex] != null)
			{
				mComboAudio.PlayOneShot(m_ContinuousPClip[arrayIndex]);
			}						
		}
	}


	/// <summary>
	/// 节奏大师打拍结果
	/// </summary>
	/// <param name="rank">Rank.</param>
	public void OnBeatResult(BeatResultRank rank, RhythmBallType ballType)
	{
		if (rank == BeatResultRank.Miss)
		{
			//添加miss音效
			mComboAudio.Stop();
			m_BeatBouns = ContinuousBeatBonus.None;
			mBeatAudio.PlayOneShot(m_MissClip);
		}
		else
		{
			int arrayIndex = ((int)ballType) - 1;
			if ( arrayIndex < m_BeatClip.Length
			     && m_BeatClip[arrayIndex] != null)
			{
				// Setting the clip and calling Play restarts this single source, so a new beat or
				// hit cuts off the previous one, unlike the PlayOneShot cues.
				mBeatAudio.clip = m_BeatClip[arrayIndex];
				mBeatAudio.Play();
			}
		}
	}
	
	/// <summary>
	/// 击中音效
	/// </summary>
	public void OnBallHit(RhythmBallType ballType, bool isLoop)
	{
		int arrayIndex = ((int)ballType) - 1;
		if ( arrayIndex < m_HitClip.Length
		    && m_HitClip[arrayIndex] != null)
		{
			mBeatAudio.clip = m_HitClip[arrayIndex];
			mBeatAudio.Play();
		}
	}
}
