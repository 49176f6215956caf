/*
 * Plays a level-up effect each time the "LEVELUP_SHOW" message arrives, listening from Awake until
 * OnDestroy. Each message cancels a running effect and destroys its particle. With no particle
 * prefab, it opens the level-up reward window at once when LevelUpRewardData asks for it.
 * Otherwise it spawns the particle under the parent, shows the number object, and after
 * m_TimeScale seconds tears both down and opens that window.
 * LevelUpRewardData.m_IsLevUpEffectPlaying is true during the wait.
 */
using System.Collections;
using LoveDance.Client.Common;
using LoveDance.Client.Common.Messengers;
using LoveDance.Client.Logic.LevelUpReward;
using UnityEngine;

/// <summary>
/// 界面.
/// </summary>
public class RewardUI_UpLevelControl : MonoBehaviour
{
    [SerializeField]
    private GameObject m_HideObject;//升级时显示数字
    [SerializeField]
    private GameObject m_ParticlePrefb;//升级效果
    [SerializeField]
    private Transform m_ParticleParentTran;
    /// <summary>
    /// Number of seconds the effect stays up before the reward window opens.
    /// </summary>
    [SerializeField]
    private float m_TimeScale = 4.0f;

    private GameObject mCurParticleObject = null;

    private void Awake()
    {
        GlobalFunc.SetFont(this.gameObject);
        Messenger<object>.AddListener("LEVELUP_SHOW", OnRefreshLevel);
    }

    private void OnDestroy()
    {
        Messenger<object>.RemoveListener("LEVELUP_SHOW", OnRefreshLevel);
    }

    private void OnRefreshLevel(object obj)
    {
        // Stopping by name only affects coroutines started by name, which is why the effect is
        // started with the string form below.
        StopCoroutine("OnRefreshLevelEffect");
        if (mCurParticleObject != null)
        {
            Destroy(mCurParticleObject);
        }
        if (m_ParticlePrefb == null)
        {
            if (LevelUpRewardData.IsNeedShowRewardWnd)
            {
                UIMgr.ShowUISync(UIFlag.UI_RewardLevUp);
            }
            return;
        }
        m_HideObject.SetActive(true);
        // Spawned at the prefab's own pose, then reparented and reset to identity local position,
        // rotation and scale under the parent.
        mCurParticleObject = Instantiate(m_ParticlePrefb, m_ParticlePrefb.transform.position, m_ParticlePrefb.transform.rotation) as GameObject;
        if (mCurParticleObject != null)
        {
            Transform mTransform = mCurParticleObject.transform;
            mTransform.parent = m_ParticleParentTran;
            mTransform.localPosition = Vector3.zero;
            mTransform.localRotation = Quaternion.identity;
            mTransform.localScale = Vector3.one;
            StartCoroutine("OnRefreshLevelEffect");
        }
    }


    private IEnumerator OnRefreshLevelEffect()
    {
        // Set before the wait and cleared only after the reward window has been requested.
        LevelUpRewardData.m_IsLevUpEffectPlaying = true;
        yield return new WaitForSeconds(m_TimeScale);
        if (mCurParticleObject != null)
        {
            Destroy(mCurParticleObject);
            mCurParticleObject = null;
        }
        m_HideObject.SetActive(false);
        if (LevelUpRewardData.IsNeedShowRewardWnd)
        {
            UIMgr.ShowUISync(UIFlag.UI_RewardLevUp);
        }
        LevelUpRewardData.m_IsLevUpEffectPlaying = false;
    }
}
