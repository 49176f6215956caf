/*
 * Drives a pet's idle and couple animations in the world scene. AddWalkAnimation loads a looping
 * stand clip, and OnBodyCreated loads four one-shot standby clips on a higher layer. Update then
 * plays one of these at random every 10 seconds while the random timer is on, blending Stand back
 * underneath. PrepareCoupleAnimation, a public coroutine the caller must run, swaps Stand for a
 * couple stand loop, loads a list of couple clips that PlayCoupleAnimation plays by index, and
 * pauses the random timer. ReleaseCoupleAnimation reverses that, and BeRemoved also frees the
 * standby and stand loads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Loader;
using UnityEngine;

/// <summary>
/// 	星际样式
/// </summary>
public class PetWorldStyle : PetStyle
{
    /// <summary>
    /// Stand and standby source names requested from AnimationLoader; BeRemoved releases them.
    /// </summary>
    private readonly List<string> m_ListLoadedAniName = new List<string>();

    /// <summary>
    /// Every couple source name loaded, the couple stand included; ReleaseCoupleAnimation destroys
    /// and releases them.
    /// </summary>
    private readonly List<string> m_ListLoadedCoupleAniName = new List<string>();
    /// <summary>
    /// Only the couple action names, in load order, so PlayCoupleAnimation can pick one by index.
    /// </summary>
    private readonly List<string> m_listEachOtherCoupleAniName = new List<string>();
    
    /// <summary>
    /// When true, Update counts time toward the next random standby clip.
    /// </summary>
    private bool m_bPlayAnimation;
    /// <summary>
    /// Seconds gathered since the last random clip, checked against 10.
    /// </summary>
    private float m_nInterval;

    /// <summary>
    /// Clip names under which the four standby sources are registered on the Animation.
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

    private string Couple_Stand
    {
        get { return "Couple_Stand"; }
    }

    public override PlayerStyleType StyleType
    {
        get { return PlayerStyleType.World; }
    }

    public override bool NeedChatBubble
    {
        get { return false; }
    }

    /// <summary>
    /// 	创建Pet对象后次主角外观管理执行的逻辑.
    /// </summary>
    public override void OnAwake()
    {
        if (OwnerPet != null && OwnerPet.BodyCreated)
        {
            OnBodyCreated();
        }
    }

    /// <summary>
    /// 	当本样式时已经创建OnAwake()，但是再次进入需要立即ReAwake重新启动
    /// </summary>
    public override void ReAwake()
    {
        // Nothing is reloaded on re-entry; the stand loop restarts only if its clip is still
        // registered.
        if (OwnerPet != null && OwnerPet.BodyCreated)
        {
            if (null != OwnerAni && OwnerAni.GetClip(AniMoveState.Stand.ToString()) != null)
            {
                OwnerAni.CrossFade(AniMoveState.Stand.ToString());
            }
        }
    }

    /// <summary>
    /// 	添加行走动画
    /// </summary>
    public override void AddWalkAnimation()
    {
        base.AddWalkAnimation();

        if (null != OwnerAni && OwnerPetAniInfo != null)
        {
            // Only the stand clip is loaded; this style registers no walk clip.
            StartCoroutine("PrepareStandAnimation", OwnerPetAniInfo.m_strStandAni);
        }
    }

    /// <summary>
    /// 	移除行走动画
    /// </summary>
    public override void RemoveWalkAnimation()
    {
        base.RemoveWalkAnimation();

        if (null != OwnerAni)
        {
            OwnerAni.Stop();
            // Only the stand clip is destroyed here; the standby clips are destroyed in BeRemoved.
            DestroyClip(OwnerAni, AniMoveState.Stand.ToString());
        }
    }

    /// <summary>
    /// 	当身体模型加载完毕后执行
    /// </summary>
    public override void OnBodyCreated()
    {
        base.OnBodyCreated();

        if (null != OwnerAni && OwnerPetAniInfo != null)
        {
            // Four sources mapped in order to Standby_01 through Standby_04, so Standby_01 holds
            // the special animation and Standby_04 holds standby 03.
            List<string> tempAniNameList = new List<string>();

            tempAniNameList.Add(OwnerPetAniInfo.m_strSpecialAni);
            tempAniNameList.Add(OwnerPetAniInfo.m_strStandbyAni_01);
            tempAniNameList.Add(OwnerPetAniInfo.m_strStandbyAni_02);
            tempAniNameList.Add(OwnerPetAniInfo.m_strStandbyAni_03);

            StartCoroutine("PrepareStandbyAnimation", tempAniNameList);

        }
    }

    /// <summary>
    /// 	当前样式被替换的时候执行
    /// </summary>
    public override void BeRemoved()
    {
        base.BeRemoved();

        // Stops the stand, standby and couple loaders before their clips are destroyed and
        // released.
        StopAllCoroutines();

        // Runs before the standby cleanup, and also restarts the random timer as it finishes.
        ReleaseCoupleAnimation();

        if (null != OwnerAni)
        {
            OwnerAni.Stop();

            DestroyClip(OwnerAni, Standby_01);
            DestroyClip(OwnerAni, Standby_02);
            DestroyClip(OwnerAni, Standby_03);
            DestroyClip(OwnerAni, Standby_04);

            // Releases the stand and standby sources; the stand clip itself is removed by
            // RemoveWalkAnimation.
            for (int i = 0, count = m_ListLoadedAniName.Count; i < count; i++)
            {
                AnimationLoader.ReleaseSignleAnimation(m_ListLoadedAniName[i]);
            }
            m_ListLoadedAniName.Clear();
        }
    }

    /// <summary>
    /// Loads the boy or girl couple stand and then the comma-separated couple clips. For example,
    /// "a,b,c" gives three clips, reachable as indexes 0 to 2. Random standby playback stops once
    /// both are ready.
    /// </summary>
    public IEnumerator PrepareCoupleAnimation(bool isBoy)
    {
        if (OwnerPetAniInfo != null)
        {
            string tempAniName = string.Empty;
            string[] tempStrArray = null;
            if (isBoy)
            {
                tempAniName = OwnerPetAniInfo.m_strCoupleBoyStandbyAni;
                tempStrArray = OwnerPetAniInfo.m_strCoupleBoyAni.Split(new char[] { ',' });
            }
            else
            {
                tempAniName = OwnerPetAniInfo.m_strCoupleGirlStandbyAni;
                tempStrArray = OwnerPetAniInfo.m_strCoupleGirlAni.Split(new char[] { ',' });
            }

            // The nested loaders are pumped one step per frame, so the stand loads fully before
            // the couple list.
            IEnumerator itor = PrepareCoupleStandAnimation(tempAniName);
            while (itor.MoveNext())
            {
                yield return null;
            }

            itor = PrepareCoupleRandomAnimation(tempStrArray);
            while (itor.MoveNext())
            {
                yield return null;
            }

            PlayRandomAnimation(false);
        }
    }

    /// <summary>
    /// Removes the couple clips and releases their sources, then clears both couple lists so stale
    /// indexes can't reach PlayCoupleAnimation.
    /// </summary>
    public void ReleaseCoupleAnimation()
    {
        if (null != OwnerAni)
        {
            OwnerAni.Stop();

            // The couple stand is stored under Couple_Stand, not its source name, so it is
            // destroyed by that name here. The loop below releases its source.
            DestroyClip(OwnerAni, Couple_Stand);

            for (int i = 0, count = m_ListLoadedCoupleAniName.Count; i < count; i++)
            {
                string tempAniName = m_ListLoadedCoupleAniName[i];
                DestroyClip(OwnerAni, tempAniName);

                //释放动画
                AnimationLoader.ReleaseSignleAnimation(tempAniName);
            }
            m_ListLoadedCoupleAniName.Clear();
            m_listEachOtherCoupleAniName.Clear();

            if (OwnerPet != null && OwnerPet.BodyCreated)
            {
                // Returns to the stand loop that PrepareCoupleStandAnimation stopped.
                if (null != OwnerAni && OwnerAni.GetClip(AniMoveState.Stand.ToString()) != null)
                {
                    OwnerAni.CrossFade(AniMoveState.Stand.ToString());
                }
            }

            PlayRandomAnimation(true);
        }

    }

    public void PlayCoupleAnimation(int aniIndex)
    {
        // Indexes at or above the count are ignored, including any call before the couple clips
        // finish loading.
        if (aniIndex < m_listEachOtherCoupleAniName.Count)
        {
            string tempAniName = m_listEachOtherCoupleAniName[aniIndex];

            if (OwnerAni != null)
            {
                if (OwnerAni[tempAniName] != null)
                {
                    // The action is on layer 3, and Blend keeps Couple_Stand at full weight
                    // beneath it, so the pet returns to the couple stand when the one-shot ends.
                    OwnerAni.CrossFade(tempAniName);
                }
                if (OwnerAni[Couple_Stand] != null)
                {
                    OwnerAni.Blend(Couple_Stand, 1.0f);
                }
            }
        }
    }

    private void Update()
    {
        // Unity calls this every frame. Time counts only while the body exists and the timer is
        // on.
        if (OwnerPet != null && OwnerPet.BodyCreated)
        {
            if (m_bPlayAnimation)
            {
                m_nInterval += Time.deltaTime;
                if (m_nInterval >= 10f)
                {
                    // Subtracting rather than zeroing keeps the overshoot; at 10.02 seconds the
                    // count restarts at 0.02.
                    m_nInterval -= 10f;
                    RandomActionAni();
                }
            }
        }
    }

    private void PlayRandomAnimation(bool isPlay)
    {
        // Resetting the count means a random clip waits a full 10 seconds after each switch.
        m_bPlayAnimation = isPlay;
        m_nInterval = 0f;
    }

    private void RandomActionAni()
    {
        // The integer Range excludes its upper bound, so index is 0 to 3, one per standby clip.
        int index = UnityEngine.Random.Range(0, 4);

        if (OwnerAni != null)
        {
            if (index == 0)
            {
                // Each standby clip on layer 2 is faded in over Stand, and Blend holds Stand at
                // weight 1 on layer 1 so it shows again when the one-shot ends.
                if (OwnerAni[Standby_01] != null)
                {
                    OwnerAni.CrossFade(Standby_01);
                }
                if (OwnerAni[AniMoveState.Stand.ToString()] != null)
                {
                    OwnerAni.Blend(AniMoveState.Stand.ToString(), 1.0f);
                }
            }
            else if (index == 1)
            {
                if (OwnerAni[Standby_02] != null)
                {
                    OwnerAni.CrossFade(Standby_02);
                }
                if (OwnerAni[AniMoveState.Stand.ToString()] != null)
                {
                    OwnerAni.Blend(AniMoveState.Stand.ToString(), 1.0f);
                }
            }
            else if (index == 2)
            {
                if (OwnerAni[Standby_03] != null)
                {
                    OwnerAni.CrossFade(Standby_03);
                }
                if (OwnerAni[AniMoveState.Stand.ToString()] != null)
                {
                    OwnerAni.Blend(AniMoveState.Stand.ToString(), 1.0f);
                }
            }
            else if (index == 3)
            {
                if (OwnerAni[Standby_04] != null)
                {
                    OwnerAni.CrossFade(Standby_04);
                }
                if (OwnerAni[AniMoveState.Stand.ToString()] != null)
                {
                    OwnerAni.Blend(AniMoveState.Stand.ToString(), 1.0f);
                }
            }
        }
    }

    private IEnumerator PrepareStandAnimation(string aniName)
    {
        // Recorded before loading so BeRemoved releases it even if the load is cut off.
        m_ListLoadedAniName.Add(aniName);
        IEnumerator itor = AnimationLoader.LoadSingleAnimation(aniName);
        while (itor.MoveNext())
        {
            yield return null;
        }

        AnimationClip tempAniClip = AnimationLoader.GetAnimationClip(aniName);
        if (null != tempAniClip)
        {
            OwnerAni.AddClip(tempAniClip, AniMoveState.Stand.ToString());
            // Looping on layer 1 at full weight makes Stand the base every higher-layer clip plays
            // over.
            OwnerAni[AniMoveState.Stand.ToString()].wrapMode = WrapMode.Loop;
            OwnerAni[AniMoveState.Stand.ToString()].layer = 1;
            OwnerAni[AniMoveState.Stand.ToString()].weight = 1f;
            OwnerAni.CrossFade(AniMoveState.Stand.ToString());
        }
        else
        {
            Debug.LogError("Can not Get Pet Stand Animation. Animation Name : " + aniName);
        }
    }

    private IEnumerator PrepareStandbyAnimation(List<string> aniNameList)
    {
        IEnumerator itor = null;
        string tempAniName = string.Empty;

        for (int i = 0; i < aniNameList.Count; i++)
        {
            tempAniName = aniNameList[i];
            // Every name is recorded up front, including ones whose clip later fails to load.
            m_ListLoadedAniName.Add(tempAniName);
            itor = AnimationLoader.LoadSingleAnimation(tempAniName);
            while (itor.MoveNext())
            {
                yield return null;
            }

            AnimationClip tempAniClip = AnimationLoader.GetAnimationClip(tempAniName);
            if (null != tempAniClip)
            {
                string tempClipName = string.Empty;
                // The position in the list, not the source name, chooses the clip name: i = 2
                // registers as Standby_03.
                if (i == 0)
                {
                    tempClipName = Standby_01;
                }
                else if (i == 1)
                {
                    tempClipName = Standby_02;
                }
                else if (i == 2)
                {
                    tempClipName = Standby_03;
                }
                else if (i == 3)
                {
                    tempClipName = Standby_04;
                }

                OwnerAni.AddClip(tempAniClip, tempClipName);
                // One-shot, on layer 2 and silent at weight 0 until RandomActionAni crossfades it
                // in.
                OwnerAni[tempClipName].wrapMode = WrapMode.Once;
                OwnerAni[tempClipName].layer = 2;
                OwnerAni[tempClipName].weight = 0f;
            }
            else
            {
                Debug.LogError("Can not Get Pet Animation. Animation Name : " + tempAniName);
            }
        }

        // The random timer starts after all four loads, even if some failed and were only logged.
        PlayRandomAnimation(true);
    }

    private IEnumerator PrepareCoupleStandAnimation(string aniName)
    {
        // Added to the couple list, so ReleaseCoupleAnimation releases it separately from the
        // stand loads.
        m_ListLoadedCoupleAniName.Add(aniName);
        IEnumerator itor = AnimationLoader.LoadSingleAnimation(aniName);
        while (itor.MoveNext())
        {
            yield return null;
        }

        AnimationClip tempAniClip = AnimationLoader.GetAnimationClip(aniName);
        if (null != OwnerAni && null != tempAniClip)
        {
            OwnerAni.AddClip(tempAniClip, Couple_Stand);
            OwnerAni[Couple_Stand].wrapMode = WrapMode.Loop;
            OwnerAni[Couple_Stand].layer = 2;
            OwnerAni[Couple_Stand].weight = 1f;
            // Stand is stopped so only the couple stand loops underneath the couple actions.
            OwnerAni.Stop(AniMoveState.Stand.ToString());
            OwnerAni.CrossFade(Couple_Stand);
        }
        else
        {
            Debug.LogError("Can not Get Pet Couple Animation. Animation Name : " + aniName);
        }
    }

    private IEnumerator PrepareCoupleRandomAnimation(string[] aniArray)
    {
        for (int i = 0; i < aniArray.Length; i++)
        {
            string tempAniName = aniArray[i];
            // Added to both lists: one for release and one for index lookup, which still counts
            // names whose clip failed to load.
            m_ListLoadedCoupleAniName.Add(tempAniName);
            m_listEachOtherCoupleAniName.Add(tempAniName);
            IEnumerator itor = AnimationLoader.LoadSingleAnimation(tempAniName);
            while (itor.MoveNext())
            {
                yield return null;
            }

            AnimationClip tempAniClip = AnimationLoader.GetAnimationClip(tempAniName);
            if (null != OwnerAni && null != tempAniClip)
            {
                OwnerAni.AddClip(tempAniClip, tempAniName);
                OwnerAni[tempAniName].wrapMode = WrapMode.Once;
                // Layer 3 puts the couple actions above the couple stand on layer 2; weight 0
                // keeps them silent until PlayCoupleAnimation.
                OwnerAni[tempAniName].layer = 3;
                OwnerAni[tempAniName].weight = 0f;
            }
            else
            {
                Debug.LogError("Can not Get Pet Couple Animation. Animation Name : " + tempAniName);
            }
        }
    }
}
