/*
 * Shows the two sides' heart-beat scores and lights a level bar and effect for each side as its
 * score passes configured thresholds. Start scales the particles and hides the object,
 * InitHeartBeatMark zeroes scores, levels and bars and shows it, and SetHeartBeatMark then
 * refreshes both sides from RoomData. Each side's mark and last applied level live in fields, so a
 * side's level only steps upward between resets.
 */
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Network.SystemSetting;
using LoveDance.Client.Network.Room;

public class HeartBeatMark : MonoBehaviour
{
    /// <summary>
    /// Index 0 shows the left side, read from mark 1, and index 1 the right side, read from mark 2,
    /// so SetHeartBeatMark needs both entries.
    /// </summary>
    [SerializeField]
    CSpriteNumber[] m_HeartBeatScore;

    [SerializeField]
    GameObject[] m_LeftBar;

    [SerializeField]
    GameObject[] m_RightBar;

    [SerializeField]
    ParticleSystem[] m_EffectParticle;

    [SerializeField] HeartBeatEffectControl m_EffectControl;

    int m_LeftMark;
    int m_RightMark;

    /// <summary>
    /// Highest bar level shown so far for each side. A new level is applied only when it exceeds
    /// this, so bars never step back until InitHeartBeatMark runs.
    /// </summary>
    byte m_LeftLev = 0;
    byte m_RightLev = 0;

    float m_NormalScale = 1;
    float m_LargeScale = 1.2f;

    void Start()
    {
        foreach (ParticleSystem particle in m_EffectParticle)
        {
            Vector3 scale = Vector3.one;
            scale = CommonFunc.GetRootScale(particle.gameObject);

            particle.transform.localScale = scale;
        }

        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns the m_EffectLev of the last table entry whose m_HBPoint is at or below hbpoint, or 0
    /// when none is reached. With entries 10→1 and 20→2, 15 points gives 1 and 25 gives 2.
    /// </summary>
    byte GetHeartBeatEffectLev(int hbpoint)
    {
        byte lev = 0;

        foreach (HeartBeatEffectInfo effect in SystemManager.SysMgr.m_HeartBeatEffectInfo)
        {
            if (hbpoint >= effect.m_HBPoint)
                lev = effect.m_EffectLev;
        }

        return lev;
    }

    public void InitHeartBeatMark()
    {
        foreach (CSpriteNumber number in m_HeartBeatScore)
        {
            number.SetScore(0);
            number.SetScale(m_NormalScale);
        }

        m_LeftMark = 0;
        m_RightMark = 0;

        m_LeftLev = 0;
        m_RightLev = 0;

        foreach (GameObject leftBar in m_LeftBar)
        {
            leftBar.SetActive(false);
        }

        foreach (GameObject rightBar in m_RightBar)
        {
            rightBar.SetActive(false);
        }

        this.gameObject.SetActive(true);
    }

    public void SetHeartBeatMark()
    {
        // A missing record keeps the previous mark rather than resetting it.
        HeartBeatMarkInfo teamData = RoomData.GetHeartBeatMark(1);
        if (teamData != null)
        {
            m_LeftMark = (int)teamData.m_HeartBeatMark;
        }

        HeartBeatMarkInfo partnerData = RoomData.GetHeartBeatMark(2);
        if (partnerData != null)
        {
            m_RightMark = (int)partnerData.m_HeartBeatMark;
        }

        // Only the strictly higher score is enlarged, and on a tie both stay at normal scale.
        float leftScale = m_LeftMark > m_RightMark ? m_LargeScale : m_NormalScale;
        float rightScale = m_RightMark > m_LeftMark ? m_LargeScale : m_NormalScale;

        m_HeartBeatScore[0].SetScore(m_LeftMark);
        m_HeartBeatScore[0].SetScale(leftScale);

        m_HeartBeatScore[1].SetScore(m_RightMark);
        m_HeartBeatScore[1].SetScale(rightScale);

        byte leftLev = GetHeartBeatEffectLev(m_LeftMark);
        // leftLev must exceed m_LeftLev, which is at least 0, so leftLev is at least 1, and the
        // length check keeps leftLev - 1 inside the array. The null check runs only after both, so
        // its index is valid. With three bars, level 4 is skipped and level 2 lights bar index 1.
        if (leftLev > m_LeftLev && leftLev < m_LeftBar.Length + 1 && m_LeftBar[leftLev -  1] != null)
        {
            foreach (GameObject leftBar in m_LeftBar)
            {
                leftBar.SetActive(false);
            }

            int index = leftLev - 1;
            m_LeftBar[index].SetActive(true);
            m_EffectControl.SetHeartEffectLev(1, leftLev);
            m_LeftLev = leftLev;
        }

        // Same rule as the left side, driving effect slot 2.
        byte rightLev = GetHeartBeatEffectLev(m_RightMark);
        if (rightLev > m_RightLev && rightLev < m_RightBar.Length + 1 && m_RightBar[rightLev - 1] != null)
        {
            foreach (GameObject rightBar in m_RightBar)
            {
                rightBar.SetActive(false);
            }

            int index = rightLev - 1;
            m_RightBar[index].SetActive(true);
            m_EffectControl.SetHeartEffectLev(2, rightLev);
            m_RightLev = rightLev;
        }
    }
}
