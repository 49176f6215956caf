/*
 * Plays audition audio in response to messages. Countdown and show-time cues go to one
 * AudioSource; beat judgements, streak bonuses and hit or miss drum sounds go to another. Both
 * sources are added in Start and flagged so they are hidden and not saved.
 */
using UnityEngine;
using LoveDance.Client.Common;

public class AuditionSound : MonoBehaviour {
    [SerializeField]
    private AudioClip m_BeatMissClip;
    [SerializeField]
    private AudioClip m_BeatSucClip;
    [SerializeField]
    private AudioClip[] m_JudgeClip;
    [SerializeField]
    private AudioClip[] m_ContinuousPClip;
    [SerializeField]
    private AudioClip m_ReadyClip;
    [SerializeField]
    private AudioClip m_GoClip;
    [SerializeField]
    private AudioClip m_ShowTime;

    AudioSource mRoundAudio;//节目轮音效
    AudioSource mBeatAudio;//球评价、听鼓音效

    // Use this for initialization
    void Start() {
        mRoundAudio = gameObject.AddComponent<AudioSource>();
        mRoundAudio.hideFlags = HideFlags.HideAndDontSave;

        mBeatAudio = gameObject.AddComponent<AudioSource>();
        mBeatAudio.hideFlags = HideFlags.HideAndDontSave;
    }

    void OnShowTimeBegin(TimeLineElement tle)
    {
        if(m_ShowTime != null)
        {
            mRoundAudio.PlayOneShot(m_ShowTime);
        }
    }

    void OnStartCountDown(TimeLineElement tle)
    {
        // The first timeline param selects Ready or Go; any other value plays nothing.
        MatchCountDown cuntType = (MatchCountDown)tle.GetParamByIndex(0);
        if (cuntType == MatchCountDown.Ready)
        {
            mRoundAudio.PlayOneShot(m_ReadyClip);
        }
        else if (cuntType == MatchCountDown.Go)
        {
            mRoundAudio.PlayOneShot(m_GoClip);
        }
    }

    void OnBeatResult(BeatResultRank rank)
    {
        // The clip index is the rank value minus one. Indices at or past the array length, and
        // null clips, play nothing.
        int rankIdx = (int)rank - 1;
        if (rankIdx < m_JudgeClip.Length)
        {
            AudioClip clip = m_JudgeClip[rankIdx];
            if (clip != null)
            {
                mBeatAudio.PlayOneShot(clip);
            }
        }
    }

    void OnBeatContinuousP(int continuousPCount)
    {
        ContinuousBeatBonus bonus = CommonFunc.CalcuPerfectBonus(continuousPCount);
        // A bonus value of 0 gives index -1 and no sound; higher bonuses map to m_ContinuousPClip
        // in order.
        int bonusIdx = (int)bonus - 1;
        if (bonusIdx >= 0)
        {
            mBeatAudio.PlayOneShot(m_ContinuousPClip[bonusIdx]);
        }
    }

    public void OnBeatDown(bool isValid)
    {
        if (isValid)
        {
            mBeatAudio.PlayOneShot(m_BeatSucClip);
        }
        else
        {
            mBeatAudio.PlayOneShot(m_BeatMissClip);
        }
    }
}
