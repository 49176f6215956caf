/*
 * Drives a pet's animations while it is in a room. Once the body exists, OnBodyCreated starts a
 * coroutine that loads four standby clips into OwnerAni. After they load, Update fires a random
 * standby clip every 10 seconds over a looping Stand clip, which AddWalkAnimation loads.
 * PrepareCoupleAnimation swaps in a couple stand clip plus indexed interaction clips for
 * PlayCoupleAnimation and pauses the random timer; ReleaseCoupleAnimation undoes that and resumes
 * it. Asset names are recorded in lists as they load, so BeRemoved and ReleaseCoupleAnimation can
 * release them through AnimationLoader.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using LoveDance.Client.Common;
using LoveDance.Client.Loader;

/// <summary>
/// 兽兽房间状态
/// </summary>
public class PetRoomStyle : PetStyle
{
    /// <summary>
    /// Loader asset names for the stand and standby clips. Each name is added before its load
    /// starts, so a failed or interrupted load is still released in BeRemoved. A name appears once
    /// per load call, so repeated AddWalkAnimation calls leave repeated entries.
    /// </summary>
    private List<string> m_ListLoadedAniName = new List<string>();
    /// <summary>
    /// Every couple asset name loaded, including the couple stand. ReleaseCoupleAnimation destroys
    /// and releases each one and then empties the list.
    /// </summary>
    private List<string> m_ListLoadedCoupleAniName = new List<string>();
    /// <summary>
    /// Only the couple interaction names, kept in the comma order of the source string so
    /// PlayCoupleAnimation can pick one by index. It is cleared together with the list above.
    /// </summary>
    private List<string> m_listEachOtherCoupleAniName = new List<string>();

    #region 动作
    /// <summary>
    /// Clip keys inside OwnerAni, not loader asset names. PrepareStandbyAnimation registers clips
    /// under these keys, and RandomActionAni and BeRemoved look them up.
    /// </summary>
    private string Standby_01
    {
        get { return "Standby_01"; }
    }
    private string Standby_02
    {
        get { return "Standby_02"; }
    }
    private string Standby_03
    {
        get { return "Standby_03"; }
    }
    private string Standby_04
    {
        get { return "Standby_04"; }
    }

    /// <summary>
    /// Key for the couple standing loop, kept apart from the interaction clips, which use their own
    /// asset names as keys.
    /// </summary>
    private string Couple_Stand
    {
        get { return "Couple_Stand"; }
    }
    #endregion

    public override PlayerStyleType StyleType
    {
        get { return PlayerStyleType.Room; }
    }

    public override bool NeedChatBubble
    {
        get { return true; }
    }

    /// <summary>
    /// Gate for the random standby timer in Update. It is set only through PlayRandomAnimation,
    /// which also zeroes m_nInterval, so switching it on or off restarts the 10-second wait.
    /// </summary>
    private bool m_bPlayAnimation = false;
    /// <summary>
    /// Seconds accumulated toward the next random standby clip.
    /// </summary>
    private float m_nInterval = 0;

    #region 状态生命周期接口
    /// <summary>
    /// Without a body nothing is prepared here, and clip loading is left to OnBodyCreated.
    /// </summary>
    public override void OnAwake()
    {
        if (OwnerPet != null && OwnerPet.BodyCreated)
        {
            OnBodyCreated();
        }
    }
    public override void ReAwake()
    {
        if (OwnerPet != null && OwnerPet.BodyCreated)
        {
            if (OwnerAni != null)
            {
                // Fades back to Stand only if the AddWalkAnimation coroutine has already added
                // that clip.
                if (OwnerAni.GetClip(AniMoveState.Stand.ToString()) != null)
                {
                    OwnerAni.CrossFade(AniMoveState.Stand.ToString());
                }
            }
        }
    }

    #endregion

    #region 动作
    public override void AddWalkAnimation()
    {
        base.AddWalkAnimation();

        if (OwnerAni != null && OwnerPetAniInfo != null)
        {
            // The loader's stand asset becomes the clip keyed Stand on layer 1, below the standby
            // and couple layers.
            StartCoroutine("PrepareStandAnimation", OwnerPetAniInfo.m_strStandAni);
        }
    }
    public override void RemoveWalkAnimation()
    {
        base.RemoveWalkAnimation();

        if (OwnerAni != null)
        {
            OwnerAni.Stop();
            // Only the clip is removed here. Its asset name stays in m_ListLoadedAniName and is
            // released in BeRemoved.
            DestroyClip(OwnerAni, AniMoveState.Stand.ToString());
        }
    }
    public override void OnBodyCreated()
    {
        base.OnBodyCreated();

        if (OwnerAni != null && OwnerPetAniInfo != null)
        {
            // The order fixes the clip keys: index 0, the special animation, becomes Standby_01,
            // and the three standby names become Standby_02 to Standby_04.
            List<string> listTemp = new List<string>();
            listTemp.Add(OwnerPetAniInfo.m_strSpecialAni);
            listTemp.Add(OwnerPetAniInfo.m_strStandbyAni_01);
            listTemp.Add(OwnerPetAniInfo.m_strStandbyAni_02);
            listTemp.Add(OwnerPetAniInfo.m_strStandbyAni_03);

            StartCoroutine("PrepareStandbyAnimation", listTemp);
        }
    }
    public override void BeRemoved()
    {
        base.BeRemoved();

        // Stopping the loaders first keeps a pending coroutine from adding clips or list entries
        // after the lists are released below.
        StopAllCoroutines();
        // Releases any couple clips. As a side effect it also crossfades to Stand and re-enables
        // the random timer.
        ReleaseCoupleAnimation();

        if (OwnerAni != null)
        {
            OwnerAni.Stop();

            DestroyClip(OwnerAni, Standby_01);
            DestroyClip(OwnerAni, Standby_02);
            DestroyClip(OwnerAni, Standby_03);
            DestroyClip(OwnerAni, Standby_04);

            // Releases every recorded stand and standby asset, including names whose load failed.
            // The list is then cleared so a later removal does not release them twice.
            foreach (string strAniName in m_ListLoadedAniName)
            {
                AnimationLoader.ReleaseSignleAnimation(strAniName);
            }
            m_ListLoadedAniName.Clear();
        }
    }
    /// <summary>
    /// Coroutine for a couple session: it picks the boy or girl stand plus the comma-separated
    /// interaction names, loads them in order, then halts the random standby timer. For example, a
    /// boy list of "a,b" yields keys a and b at indices 0 and 1 for PlayCoupleAnimation.
    /// </summary>
    public IEnumerator PrepareCoupleAnimation(bool isBoy)
    {
        if (OwnerPetAniInfo != null)
        {
            string strTempAniName = string.Empty;
            string[] sTempArray = null;

            if (isBoy)
            {
                strTempAniName = OwnerPetAniInfo.m_strCoupleBoyStandbyAni;
                sTempArray = OwnerPetAniInfo.m_strCoupleBoyAni.Split(',');
            }
            else
            {
                strTempAniName = OwnerPetAniInfo.m_strCoupleGirlStandbyAni;
                sTempArray = OwnerPetAniInfo.m_strCoupleGirlAni.Split(',');
            }

            // Each inner coroutine is stepped by hand, one step per frame, and whatever it yields
            // is replaced by a one-frame wait. This way the stand clip is fully added before the
            // interaction clips start loading.
            IEnumerator itor = PrepareCoupleStandAnimation(strTempAniName);
            while (itor.MoveNext()) yield return null;
            itor = PrepareCoupleRandomAnimation(sTempArray);
            while (itor.MoveNext()) yield return null;

            // Stops random standby clips from starting on top of the couple clips;
            // ReleaseCoupleAnimation turns them back on.
            PlayRandomAnimation(false);
        }
    }
    /// <summary>
    /// Undoes PrepareCoupleAnimation: destroys the couple clips, releases their assets, empties
    /// both couple lists, returns to Stand and restarts the random timer. If OwnerAni is null
    /// nothing happens, and the lists keep their names.
    /// </summary>
    public void ReleaseCoupleAnimation()
    {
        if (OwnerAni != null)
        {
            OwnerAni.Stop();

            DestroyClip(OwnerAni, Couple_Stand);

            foreach (string strAniName in m_ListLoadedCoupleAniName)
            {
                DestroyClip(OwnerAni, strAniName);
                AnimationLoader.ReleaseSignleAnimation(strAniName);
            }
            
            m_ListLoadedCoupleAniName.Clear();
            m_listEachOtherCoupleAniName.Clear();

            if (OwnerPet != null && OwnerPet.BodyCreated)
            {
                if (OwnerAni.GetClip(AniMoveState.Stand.ToString()) != null)
                {
                    OwnerAni.CrossFade(AniMoveState.Stand.ToString());
                }
            }
            PlayRandomAnimation(true);
        }
    }
    public void PlayCoupleAnimation(int aniIndex)
    {
        // Indices at or past the count of interaction names are ignored. A name is kept even when
        // its clip failed to load; in that case the lookup below finds nothing to play.
        if (aniIndex < m_listEachOtherCoupleAniName.Count)
        {
            string strCoupleEachOtherAniName = m_listEachOtherCoupleAniName[aniIndex];

            if (OwnerAni != null)
            {
                if (OwnerAni[strCoupleEachOtherAniName] != null)
                {
                    OwnerAni.CrossFade(strCoupleEachOtherAniName);
                }
                if (OwnerAni[Couple_Stand] != null)
                {
                    // Keeps the couple stand loop at full weight under the one-shot interaction on
                    // layer 3, so the pet returns to it when the interaction ends.
                    OwnerAni.Blend(Couple_Stand, 1);
                }
            }
        }
    }
    #endregion

    private void Update()
    {
        if (OwnerPet != null && OwnerPet.BodyCreated)
        {
            if (m_bPlayAnimation)
            {
                // Time accumulates only while the body exists and the timer is on.
                m_nInterval += Time.deltaTime;
                if (m_nInterval >= 10)
                {
                    // Subtracting instead of zeroing keeps the overshoot: 10.03 seconds leaves
                    // 0.03 toward the next clip.
                    m_nInterval -= 10;

                    RandomActionAni();
                }
            }
        }
    }

    #region 功能方法
    private void PlayRandomAnimation(bool isPlay)
    {
        m_bPlayAnimation = isPlay;
        m_nInterval = 0;
    }

    /// <summary>
    /// 播放随机Standby动作
    /// </summary>
    private void RandomActionAni()
    {
        // Integer Random.Range excludes the upper bound, so nRan is 0 to 3, one value per standby
        // key.
        int nRan = Random.Range(0, 4);
        if (OwnerAni != null)
        {
            if (nRan == 0)
            {
                if (OwnerAni[Standby_01] != null)
                {
                    OwnerAni.CrossFade(Standby_01);
                }
                if (OwnerAni[AniMoveState.Stand.ToString()] != null)
                {
                    // Stand stays at full weight on layer 1 beneath the one-shot standby on layer
                    // 2, so the pet falls back to standing when the clip ends.
                    OwnerAni.Blend(AniMoveState.Stand.ToString(), 1);
                }
            }
            else if (nRan == 1)
            {
                if (OwnerAni[Standby_02] != null)
                {
                    OwnerAni.CrossFade(Standby_02);
                }
                if (OwnerAni[AniMoveState.Stand.ToString()] != null)
                {
                    OwnerAni.Blend(AniMoveState.Stand.ToString(), 1);
                }
            }
            else if (nRan == 2)
            {
                if (OwnerAni[Standby_03] != null)
                {
                    OwnerAni.CrossFade(Standby_03);
                }
                if (OwnerAni[AniMoveState.Stand.ToString()] != null)
                {
                    OwnerAni.Blend(AniMoveState.Stand.ToString(), 1);
                }
            }
            else if (nRan == 3)
            {
                if (OwnerAni[Standby_04] != null)
                {
                    OwnerAni.CrossFade(Standby_04);
                }
                if (OwnerAni[AniMoveState.Stand.ToString()] != null)
                {
                    OwnerAni.Blend(AniMoveState.Stand.ToString(), 1);
                }
            }
        }
    }

    /// <summary>
    /// 准备休闲动作
    /// </summary>
    private IEnumerator PrepareStandAnimation(string aniName)
    {
        // Recorded before loading, so BeRemoved releases the asset even if the load fails or the
        // coroutine is stopped.
        m_ListLoadedAniName.Add(aniName);

        IEnumerator itor = AnimationLoader.LoadSingleAnimation(aniName);
        while (itor.MoveNext()) yield return null;

        AnimationClip aniClip = AnimationLoader.GetAnimationClip(aniName);
        if (aniClip != null)
        {
            OwnerAni.AddClip(aniClip, AniMoveState.Stand.ToString());
            // Looping on layer 1 at full weight makes Stand the base pose that the standby and
            // interaction clips on higher layers play over.
            OwnerAni[AniMoveState.Stand.ToString()].wrapMode = WrapMode.Loop;
            OwnerAni[AniMoveState.Stand.ToString()].layer = 1;
            OwnerAni[AniMoveState.Stand.ToString()].weight = 1;

            OwnerAni.CrossFade(AniMoveState.Stand.ToString());
        }
        else
        {
            Debug.LogError("Can not Get Pet Stand Animation. Animation Name : " + aniName);
        }
    }
    /// <summary>
    /// 准备Standby动作
    /// </summary>
    private IEnumerator PrepareStandbyAnimation(List<string> aniNameList)
    {
        IEnumerator itor = null;

        string strTempAniName = string.Empty;

        for (int i = 0; i < aniNameList.Count; i++)
        {
            strTempAniName = aniNameList[i];
            m_ListLoadedAniName.Add(strTempAniName);

            itor = AnimationLoader.LoadSingleAnimation(strTempAniName);
            while (itor.MoveNext()) yield return null;

            AnimationClip aniClip = AnimationLoader.GetAnimationClip(strTempAniName);
            if (aniClip != null)
            {
                string strClipName = string.Empty;

                // Maps list position to clip key. The list built in OnBodyCreated has four
                // entries, so each index gets a key.
                if (i == 0)
                {
                    strClipName = Standby_01;
                }
                else if (i == 1)
                {
                    strClipName = Standby_02;
                }
                else if (i == 2)
                {
                    strClipName = Standby_03;
                }
                else if (i == 3)
                {
                    strClipName = Standby_04;
                }

                OwnerAni.AddClip(aniClip, strClipName);
                // Once, layer 2, weight 0: the clip stays silent until RandomActionAni crossfades
                // it in. It then plays a single time, and Stand on layer 1 shows again.
                OwnerAni[strClipName].wrapMode = WrapMode.Once;
                OwnerAni[strClipName].layer = 2;
                OwnerAni[strClipName].weight = 0;
            }
            else
            {
                Debug.LogError("Can not Get Pet Animation. Animation Name : " + strTempAniName);
            }
        }

        // Random standby starts only after all four loads finish, whether or not each one
        // succeeded.
        PlayRandomAnimation(true);
    }

    /// <summary>
    /// 准备情侣站立动作
    /// </summary>
    private IEnumerator PrepareCoupleStandAnimation(string aniName)
    {
        // Recorded before loading, so ReleaseCoupleAnimation releases it even when the load fails.
        m_ListLoadedCoupleAniName.Add(aniName);

        IEnumerator itor = AnimationLoader.LoadSingleAnimation(aniName);
        while (itor.MoveNext()) yield return null;

        AnimationClip aniClip = AnimationLoader.GetAnimationClip(aniName);
        if (OwnerAni != null && aniClip != null)
        {
            OwnerAni.AddClip(aniClip, Couple_Stand);
            OwnerAni[Couple_Stand].wrapMode = WrapMode.Loop;
            OwnerAni[Couple_Stand].layer = 2;
            OwnerAni[Couple_Stand].weight = 1;

            // Stand is stopped explicitly because it sits on layer 1, and a crossfade on layer 2
            // would not fade it out.
            OwnerAni.Stop(AniMoveState.Stand.ToString());
            OwnerAni.CrossFade(Couple_Stand);
        }
        else
        {
            Debug.LogError("Can not Get Pet Couple Animation. Animation Name : " + aniName);
        }
    }
    /// <summary>
    /// 准备情侣交互动作
    /// </summary>
    private IEnumerator PrepareCoupleRandomAnimation(string[] aniArray)
    {
        for (int i = 0; i < aniArray.Length; i++)
        {
            string strTempAniName = aniArray[i];

            m_ListLoadedCoupleAniName.Add(strTempAniName);
            // Added to both lists before loading, so PlayCoupleAnimation indices follow the split
            // order even when a load fails.
            m_listEachOtherCoupleAniName.Add(strTempAniName);

            IEnumerator itor = AnimationLoader.LoadSingleAnimation(strTempAniName);
            while (itor.MoveNext()) yield return null;

            AnimationClip aniClip = AnimationLoader.GetAnimationClip(strTempAniName);
            if (OwnerAni != null && aniClip != null)
            {
                OwnerAni.AddClip(aniClip, strTempAniName);
                // Layer 3 places interactions above both the couple stand and the standby clips.
                // Weight 0 keeps them silent until PlayCoupleAnimation crossfades one in.
                OwnerAni[strTempAniName].wrapMode = WrapMode.Once;
                OwnerAni[strTempAniName].layer = 3;
                OwnerAni[strTempAniName].weight = 0;
            }
            else
            {
                Debug.LogError("Can not Get Pet Couple Animation. Animation Name : " + strTempAniName);
            }
        }
    }
    #endregion
}
