/*
 * Drives a pet's animations in the studio style: a looping stand clip sits underneath, four
 * one-shot standby clips sit above it, and one random standby plays every ten seconds. The base
 * OnBodyCreated resolves the Animation component and runs the walk setup, and that setup loads the
 * stand clip through AddWalkAnimation. This class then loads the standby clips and, once they are
 * done, arms the timer that Update checks. PrepareCoupleAnimation switches to a couple mode: it
 * loads a looping couple stand plus a comma-separated list of one-shot couple clips and pauses the
 * random standby. PlayCoupleAnimation plays those clips by index, and ReleaseCoupleAnimation
 * unloads them and restarts the standby timer.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Pet;
using LoveDance.Client.Loader;
using LoveDance.Client.Data.StaticData;

/// <summary>
/// Pet Studio Style, [同屋][合影].
/// </summary>
public class PetStudioStyle : PetStyle
{
    #region Private.
    /// <summary>
    /// Gates the standby timer in Update; it is only changed through PlayRandomAnimation.
    /// </summary>
    private bool    m_bPlayAnimation    = false;
    /// <summary>
    /// Seconds counted since the last random standby; it is reset to zero whenever the timer is
    /// switched on or off.
    /// </summary>
    private float   m_nInterval         = 0f;
    /// <summary>
    /// Asset names loaded for the stand and standby clips; BeRemoved releases each one through
    /// AnimationLoader and then clears the list.
    /// </summary>
    private List<string> m_ListLoadedAniName         = new List<string>();
    /// <summary>
    /// Asset names loaded for couple mode, the couple stand included; ReleaseCoupleAnimation
    /// removes each clip from the Animation and releases its asset.
    /// </summary>
    private List<string> m_ListLoadedCoupleAniName   = new List<string>();                                              
    /// <summary>
    /// Only the one-shot couple clips, in the order of the comma list, so index 0 in
    /// PlayCoupleAnimation is the first name in that list; the couple stand is not stored here.
    /// </summary>
    private List<string> m_listEachOtherCoupleAniName = new List<string>();
    /// <summary>
    /// Clip names under which the four standby assets are registered on the Animation, whatever the
    /// asset names are.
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
    /// Clip name for the looping couple stand.
    /// </summary>
    private string Couple_Stand
    {
        get { return "Couple_Stand"; }
    }
    #endregion

    #region Public.
    public override PlayerStyleType StyleType
    {
        get { return PlayerStyleType.Studio; }
    }
    public override bool NeedChatBubble
    {
        get { return false; }
    }
    #region MonoBehaviour.methods.
    /// <summary>
    /// Called from the base Awake once OwnerPet is known; if the body already exists, setup runs
    /// now instead of waiting for a later OnBodyCreated call.
    /// </summary>
    public override void OnAwake()
    {
        if (null != OwnerPet && OwnerPet.BodyCreated)
        {
            OnBodyCreated();
        }
    }
    /// <summary>
    /// Goes back to the stand loop only if the stand clip has already been added to the Animation.
    /// </summary>
    public override void ReAwake()
    {
        if (null != OwnerPet && OwnerPet.BodyCreated && null != OwnerAni && null != OwnerAni.GetClip(AniMoveState.Stand.ToString()))
        {
            OwnerAni.CrossFade(AniMoveState.Stand.ToString());
        }
    }
    #endregion

    /// <summary>
    /// Reached from the base ChangeMoveAnimation during OnBodyCreated; the stand asset named in the
    /// pet's animation info is loaded asynchronously and added under the Stand clip name.
    /// </summary>
    public override void AddWalkAnimation()
    {
        base.AddWalkAnimation();
        if (null != OwnerAni && null != OwnerPetAniInfo)
        {
            StartCoroutine("PrepareStandAnimation", OwnerPetAniInfo.m_strStandAni);
        }
    }

    /// <summary>
    /// Stops every playing clip before removing the Stand clip; the stand asset stays in
    /// m_ListLoadedAniName until BeRemoved releases it.
    /// </summary>
    public override void RemoveWalkAnimation()
    {
        base.RemoveWalkAnimation();
        if (null != OwnerAni)
        {
            OwnerAni.Stop();
            DestroyClip(OwnerAni, AniMoveState.Stand.ToString());
        }
    }

    public override void OnBodyCreated()
    {
        base.OnBodyCreated();
        // Title visibility follows the studio data flag; this line expects PetTitle to be set on
        // the pet.
        OwnerPet.PetTitle.gameObject.SetActive(StudioData.m_ShowPetTitle);
        if (null != OwnerAni && null != OwnerPetAniInfo)
        {
            // Order matters: position i becomes Standby_0(i+1), so the special animation plays as
            // Standby_01 and standby clips 01 to 03 play as Standby_02 to Standby_04.
            List<string> tempStrArray = new List<string>();
            tempStrArray.Add(OwnerPetAniInfo.m_strSpecialAni);
            tempStrArray.Add(OwnerPetAniInfo.m_strStandbyAni_01);
            tempStrArray.Add(OwnerPetAniInfo.m_strStandbyAni_02);
            tempStrArray.Add(OwnerPetAniInfo.m_strStandbyAni_03);
            StartCoroutine("PrepareStandbyAnimation", tempStrArray);
        }
    }

    /// <summary>
    /// Base removal runs first. Running loaders are then stopped so none can add a clip after
    /// cleanup. Couple mode is released next, and finally the standby clips are removed and their
    /// assets released.
    /// </summary>
    public override void BeRemoved()
    {
        base.BeRemoved();
        StopAllCoroutines();
        ReleaseCoupleAnimation();
        if (null != OwnerAni)
        {
            OwnerAni.Stop();
            DestroyClip(OwnerAni, Standby_01);
            DestroyClip(OwnerAni, Standby_02);
            DestroyClip(OwnerAni, Standby_03);
            DestroyClip(OwnerAni, Standby_04);
            int len = m_ListLoadedAniName.Count;
            for (int i = 0; i < len; ++i)
            {
                AnimationLoader.ReleaseSignleAnimation(m_ListLoadedAniName[i]);
            }
            m_ListLoadedAniName.Clear();
        }

    }

    /// <summary>
    /// A coroutine for the caller to start. isBoy picks the boy or girl couple stand and the
    /// matching comma list; for example "a,b" loads clips a and b at indices 0 and 1.
    /// </summary>
    public IEnumerator PrepareCoupleAnimation(bool isBoy)
    {
        if (null != OwnerPetAniInfo)
        {
            string tempAniName = string.Empty;
            string[] tempStrArray = null;
            if (isBoy)
            {
                tempAniName = OwnerPetAniInfo.m_strCoupleBoyStandbyAni;
                tempStrArray = OwnerPetAniInfo.m_strCoupleBoyAni.Split(',');
            }
            else
            {
                tempAniName = OwnerPetAniInfo.m_strCoupleGirlStandbyAni;
                tempStrArray = OwnerPetAniInfo.m_strCoupleGirlAni.Split(',');
            }

            // Nested loaders are stepped by hand, one frame per step, so the stand loads fully
            // before the list does; the values they yield are not passed on.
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

            // Stops the random standby timer so standby clips don't fire during couple mode.
            PlayRandomAnimation(false);
        }
    }
    /// <summary>
    /// Also called by BeRemoved. It removes the couple stand and each couple clip, releases their
    /// assets, empties both couple lists, returns to the stand loop if that clip exists, and
    /// restarts the ten-second timer from zero.
    /// </summary>
    public void ReleaseCoupleAnimation()
    {
        if (null != OwnerAni)
        {
            OwnerAni.Stop();
            DestroyClip(OwnerAni, Couple_Stand);
            int len = m_ListLoadedCoupleAniName.Count;
            for (int i = 0; i < len; ++i)
            {
                DestroyClip(OwnerAni, m_ListLoadedCoupleAniName[i]);
                AnimationLoader.ReleaseSignleAnimation(m_ListLoadedCoupleAniName[i]);
            }
            m_ListLoadedCoupleAniName.Clear();
            m_listEachOtherCoupleAniName.Clear();
            if (null != OwnerPet && OwnerPet.BodyCreated && null != OwnerAni.GetClip(AniMoveState.Stand.ToString()))
            {
                OwnerAni.CrossFade(AniMoveState.Stand.ToString());
            }
            PlayRandomAnimation(true);
        }
    }
    /// <summary>
    /// An index equal to or past the couple list count does nothing. The chosen clip is crossfaded
    /// in on layer 3 while Couple_Stand is blended toward full weight beneath it.
    /// </summary>
    public void PlayCoupleAnimation(int aniIndex)
    {
        if (aniIndex < m_listEachOtherCoupleAniName.Count)
        {
            string tempClipName = m_listEachOtherCoupleAniName[aniIndex];
            if (null != OwnerAni)
            {
                if (null != OwnerAni[tempClipName])
                {
                    OwnerAni.CrossFade(tempClipName);
                }
                if (null != OwnerAni[Couple_Stand])
                {
                    OwnerAni.Blend(Couple_Stand, 1f);
                }
            }
        }
    }

    #region MonoBehaviour.life event.
    /// <summary>
    /// For example, at 60 fps the interval reaches 10 after about 600 frames and one random standby
    /// plays; subtracting 10 instead of zeroing keeps the leftover fraction.
    /// </summary>
    void Update()
    {
        if (null != OwnerPet)
        {
            if (OwnerPet.BodyCreated)
            {
                if (m_bPlayAnimation)
                {
                    m_nInterval += Time.deltaTime;
                    if (m_nInterval >= 10f)
                    {
                        m_nInterval -= 10f;
                        RandomActionAni();
                    }
                }
            }
        }
    }
    #endregion
    #endregion

    #region Private.
    /// <summary>
    /// Resetting the interval means the first standby plays ten full seconds after the timer is
    /// switched on.
    /// </summary>
    private void PlayRandomAnimation(bool isPlay)
    {
        m_bPlayAnimation = isPlay;
        m_nInterval = 0f;
    }
    private void RandomActionAni()
    {
        // The integer Range excludes its maximum, so the result is 0 to 3, one value per standby
        // clip.
        int tempRandNum = UnityEngine.Random.Range(0, 4);
        if (null != OwnerAni)
        {
            if (0 == tempRandNum)
            {
                // Each branch crossfades the one-shot standby on layer 2 and blends Stand toward
                // full weight on layer 1 beneath it; any missing clip is skipped.
                if (null != OwnerAni[Standby_01])
                {
                    OwnerAni.CrossFade(Standby_01);
                }
                if (null != OwnerAni[AniMoveState.Stand.ToString()])
                {
                    OwnerAni.Blend(AniMoveState.Stand.ToString());
                }
            }
            else if (1 == tempRandNum)
            {
                if (null != OwnerAni[Standby_02])
                {
                    OwnerAni.CrossFade(Standby_02);
                }
                if (null != OwnerAni[AniMoveState.Stand.ToString()])
                {
                    OwnerAni.Blend(AniMoveState.Stand.ToString());
                }
            }
            else if (2 == tempRandNum)
            {
                if (null != OwnerAni[Standby_03])
                {
                    OwnerAni.CrossFade(Standby_03);
                }
                if (null != OwnerAni[AniMoveState.Stand.ToString()])
                {
                    OwnerAni.Blend(AniMoveState.Stand.ToString());
                }
            }
            else if (3 == tempRandNum)
            {
                if (null != OwnerAni[Standby_04])
                {
                    OwnerAni.CrossFade(Standby_04);
                }
                if (null != OwnerAni[AniMoveState.Stand.ToString()])
                {
                    OwnerAni.Blend(AniMoveState.Stand.ToString());
                }
            }
        }
    }

    #region System.methods.
    private IEnumerator PrepareStandAnimation(string aniName)
    {
        // The name is recorded before loading so BeRemoved releases it even if the clip can't be
        // fetched.
        m_ListLoadedAniName.Add(aniName);
        IEnumerator itor = AnimationLoader.LoadSingleAnimation(aniName);
        while (itor.MoveNext())
        {
            yield return null;
        }
        AnimationClip aniClip = AnimationLoader.GetAnimationClip(aniName);
        if (null != aniClip)
        {
            // Stand is a looping clip on layer 1 at full weight, the base under the standby and
            // couple layers.
            OwnerAni.AddClip(aniClip, AniMoveState.Stand.ToString());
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
    /// <summary>
    /// Started by OnBodyCreated with four names. It loads them one after another and only then
    /// turns on the random timer, even if some of them failed.
    /// </summary>
    private IEnumerator PrepareStandbyAnimation(List<string> aniNameList)
    {
        IEnumerator itor = null;
        string tempAniName = string.Empty;
        for (int i = 0, len = aniNameList.Count; i < len; ++i)
        {
            tempAniName = aniNameList[i];
            m_ListLoadedAniName.Add(tempAniName);
            itor = AnimationLoader.LoadSingleAnimation(tempAniName);
            while (itor.MoveNext())
            {
                yield return null;
            }
            AnimationClip aniClip = AnimationLoader.GetAnimationClip(tempAniName);
            if (null != aniClip)
            {
                string tempClipName = string.Empty;
                if (0 == i)
                {
                    tempClipName = Standby_01;
                }
                else if (1 == i)
                {
                    tempClipName = Standby_02;
                }
                else if (2 == i)
                {
                    tempClipName = Standby_03;
                }
                else if (3 == i)
                {
                    tempClipName = Standby_04;
                }
                OwnerAni.AddClip(aniClip, tempClipName);
                // Standby clips play once on layer 2 and start at weight zero, so they stay silent
                // until RandomActionAni crossfades one in.
                OwnerAni[tempClipName].wrapMode = WrapMode.Once;
                OwnerAni[tempClipName].layer = 2;
                OwnerAni[tempClipName].weight = 0f;
            }
            else
            {
                Debug.LogError("Can not Get Pet Animation. Animation Name : " + tempAniName);
            }
        }

        PlayRandomAnimation(true);
    }
    private IEnumerator PrepareCoupleStandAnimation(string aniName)
    {
        // Added to the couple list rather than the main list, so ReleaseCoupleAnimation is what
        // releases it.
        m_ListLoadedCoupleAniName.Add(aniName);
        IEnumerator itor = AnimationLoader.LoadSingleAnimation(aniName);
        while (itor.MoveNext())
        {
            yield return null;
        }
        AnimationClip aniClip = AnimationLoader.GetAnimationClip(aniName);
        if (null != OwnerAni && null != aniClip)
        {
            OwnerAni.AddClip(aniClip, Couple_Stand);
            OwnerAni[Couple_Stand].wrapMode = WrapMode.Loop;
            OwnerAni[Couple_Stand].layer = 2;
            OwnerAni[Couple_Stand].weight = 1f;
            // The Stand loop is stopped first; the crossfade then stops any standby clip on layer
            // 2, which is the couple stand's layer.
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
        string tempAniName = string.Empty;
        for (int i = 0, len = aniArray.Length; i < len; ++i)
        {
            tempAniName = aniArray[i];
            // Each name goes into both lists even when its clip fails to load, so indices in
            // PlayCoupleAnimation still match the comma list.
            m_ListLoadedCoupleAniName.Add(tempAniName);
            m_listEachOtherCoupleAniName.Add(tempAniName);
            IEnumerator itor = AnimationLoader.LoadSingleAnimation(tempAniName);
            while (itor.MoveNext())
            {
                yield return null;
            }
            AnimationClip aniClip = AnimationLoader.GetAnimationClip(tempAniName);
            if (null != OwnerAni && null != aniClip)
            {
                // Couple clips are registered under their own asset names, play once on layer 3
                // and start at weight zero, above both stand layers.
                OwnerAni.AddClip(aniClip, tempAniName);
                OwnerAni[tempAniName].wrapMode = WrapMode.Once;
                OwnerAni[tempAniName].layer = 3;
                OwnerAni[tempAniName].weight = 0f;
            }
            else
            {
                Debug.LogError("Can not Get Pet Couple Animation. Animation Name : " + tempAniName);
            }
        }
    }
    #endregion
    #endregion
}
