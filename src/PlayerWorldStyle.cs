/*
 * Drives animations for a player in the world scene, where chat bubbles are off. Idle uses a
 * gendered stand clip on layer 1. OnBodyCreated adds two one-shot dress-up reaction clips on layer
 * 2, which OnDressUp picks between by cloth type. Couple actions use either a single looping clip
 * named CoupleAni on layer 4, or a list of clips on layer 3 whose end events are routed through a
 * CAniEventNoticer. BeRemoved destroys all of these clips. Both PrepareCoupleAnimation overloads
 * return enumerators that the caller must iterate.
 */
using LoveDance.Client.Loader;
using LoveDance.Client.Common;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class PlayerWorldStyle : PlayerStyle
{
    /// <summary>
    /// Names of the clips added by the list-based PrepareCoupleAnimation, kept so BeRemoved can
    /// destroy them; null when none are held.
    /// </summary>
    private List<string> m_aniList;

    public PlayerWorldStyle()
        : base()
    {

    }

    /// <summary>
    /// Clip names used as keys in OwnerAni for the dress-up reactions.
    /// </summary>
    private string Dress
    {
        get { return "Dress"; }
    }

    private string DressBehind
    {
        get { return "DressBehind"; }
    }

    private string CoupleAni
    {
        get { return "CoupleAni"; }
    }

    public override PlayerStyleType StyleType
    {
        get { return PlayerStyleType.World; }
    }

    public override bool NeedChatBubble
    {
        get { return false; }
    }

    public override void OnAwake()
    {
        if (OwnerPlayer.BodyCreated)
        {
            OnBodyCreated();
        }
    }

    public override void AddWalkAnimation()
    {
        if (AnimationLoader.WorldAniExist)
        {
            // Uses the transform idle when needed and the mall UI is closed; otherwise adds the
            // gendered stand clip and fades it in.
            if (IsNeedTransIdleAni() && !UIMgr.IsUIShowing(UIFlag.UI_Mall))
            {
                UseTransformAnimation();
            }
            else
            {
                if (OwnerPlayer.RoleAttr.IsBoy)
                {
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandWorldBoy), AniMoveState.Stand.ToString());
                }
                else
                {
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandWorldGirl), AniMoveState.Stand.ToString());
                }
                OwnerAni[AniMoveState.Stand.ToString()].wrapMode = WrapMode.Loop;
                OwnerAni[AniMoveState.Stand.ToString()].layer = 1;
                OwnerAni[AniMoveState.Stand.ToString()].weight = 1;

                OwnerAni.CrossFade(AniMoveState.Stand.ToString());
            }
        }
    }

    public override void RemoveWalkAnimation()
    {
        base.RemoveWalkAnimation();

        if (OwnerAni != null)
        {
            OwnerAni.Stop();
            DestroyClip(OwnerAni, AniMoveState.Stand.ToString());
        }
    }

    /// <summary>
    /// The base setup runs first, then the dress clips are added as WrapMode.Once on layer 2, above
    /// the layer-1 idle.
    /// </summary>
    public override void OnBodyCreated()
    {
        base.OnBodyCreated();

        if (AnimationLoader.WorldAniExist)
        {
            if (OwnerPlayer.RoleAttr.IsBoy)
            {
                OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.DressBoy), Dress);
                OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.DressBehind), DressBehind);
            }
            else
            {
                OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.DressGirl), Dress);
                OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.DressBehind), DressBehind);
            }
            OwnerAni[Dress].wrapMode = WrapMode.Once;
            OwnerAni[Dress].layer = 2;
            OwnerAni[Dress].weight = 0;

            OwnerAni[DressBehind].wrapMode = WrapMode.Once;
            OwnerAni[DressBehind].layer = 2;
            OwnerAni[Dress].weight = 0;
        }
    }

    private void OnDressUp(ItemCloth_Type type)
    {
        // Dress-up reactions are ignored while on a vehicle. Wing and hip items play DressBehind
        // and every other type plays Dress. Each plays only if its clip exists, which it does not
        // when WorldAniExist was false at body creation.
        if (!HasVehicle)
        {
            if (OwnerPlayer.BodyCreated)
            {
                if (type == ItemCloth_Type.ItemCloth_Type_Wing || type == ItemCloth_Type.ItemCloth_Type_Hip)
                {
                    if (OwnerAni.GetClip(DressBehind) != null)
                    {
                        OwnerAni.CrossFade(DressBehind);
                    }
                }
                else
                {
                    if (OwnerAni.GetClip(Dress) != null)
                    {
                        OwnerAni.CrossFade(Dress);
                    }
                }
            }
            else
            {
                // The request is only logged, not queued, so this dress-up shows no reaction.
                Debug.LogWarning("Player has not been created. Waiting...");
            }
        }
    }

    public override void ReAwake()
    {
        // Returns to the stand clip only when the body exists and a clip named Stand is present.
        if (OwnerPlayer.BodyCreated && OwnerAni.GetClip(AniMoveState.Stand.ToString()) != null)
        {
            OwnerAni.CrossFade(AniMoveState.Stand.ToString());
        }
    }

    /// <summary>
    /// After clearing the list clips, m_aniList is set to null, so a later call does not try to
    /// destroy them again.
    /// </summary>
    public override void BeRemoved()
    {
        base.BeRemoved();
        if (OwnerAni != null)
        {
            OwnerAni.Stop();
            DestroyClip(OwnerAni, Dress);
            DestroyClip(OwnerAni, DressBehind);
            DestroyClip(OwnerAni, CoupleAni);
            if(m_aniList != null)
            {
                for (int i = 0; i < m_aniList.Count; ++i)
                {
                    DestroyClip(OwnerAni, m_aniList[i]);
                }
                m_aniList = null;
            }
        }
    }

    public IEnumerator PrepareCoupleAnimation(string aniName)
    {
        // The loader is advanced one step per frame, and the clip is looked up only after the
        // loader finishes. If the clip is still missing, CoupleAni is not added.
        IEnumerator itor = AnimationLoader.LoadSingleAnimation(aniName);
        while (itor.MoveNext())
        {
            yield return null;
        }
        if (AnimationLoader.GetAnimationClip(aniName) != null)
        {
            OwnerAni.AddClip(AnimationLoader.GetAnimationClip(aniName), CoupleAni);
            OwnerAni[CoupleAni].wrapMode = WrapMode.Loop;
            OwnerAni[CoupleAni].layer = 4;
            OwnerAni[CoupleAni].weight = 1;
        }
    }

    public void PlayCoupleFaceAni(bool play)
    {
        // Passing false stops only the CoupleAni clip and leaves the other layers playing.
        if (play)
        {
            OwnerAni.CrossFade(CoupleAni);
        }
        else
        {
            OwnerAni.Stop(CoupleAni);
        }
    }

    public IEnumerator PrepareCoupleAnimation(bool isBoy, GameObject go, List<string> aniList)
    {
        // BeRemoved also destroys the Dress, DressBehind and CoupleAni clips, so dress-up
        // reactions stop working after this call. If Bind fails, the list is stored but no clips
        // are loaded.
        BeRemoved();
        m_aniList = aniList;
        CAniEventNoticer aniNotice = OwnerPlayer.RoleBody.GetComponent<CAniEventNoticer>();
        if (aniNotice == null)
        {
            aniNotice = OwnerPlayer.RoleBody.AddComponent<CAniEventNoticer>();
        }
        if (aniNotice.Bind(OwnerAni, go))
        {
            string aniName = string.Empty;
            // Clips load one after another, each under its own name; ClampForever holds the last
            // frame, on layer 3 at half speed.
            for (int i = 0; i < m_aniList.Count; ++i)
            {
                aniName = m_aniList[i];
                IEnumerator itor = AnimationLoader.LoadSingleAnimation(aniName);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                AnimationClip animClip = AnimationLoader.GetAnimationClip(aniName);
                if (animClip != null)
                {
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(aniName), aniName);
                    OwnerAni[aniName].wrapMode = WrapMode.ClampForever;
                    OwnerAni[aniName].layer = 3;
                    OwnerAni[aniName].weight = 1;
                    OwnerAni[aniName].speed = 0.5f;
                    // Only the boy's clips get an event 0.1 s before the end: a 2.0 s clip fires
                    // at 1.9 s.
                    if (isBoy)
                    {
                        AnimationEvent aniEvent = new AnimationEvent();
                        aniEvent.time = animClip.length - 0.1f;
                        aniEvent.functionName = "PlayAinmationEvent";
                        aniNotice.AddAniEvent(aniName, aniEvent);
                    }
                }
                else
                {
                    // A missing clip is logged and the loop moves on to the next name.
                    Debug.LogError("Can not get animationclip when show marry action");
                }
            }
        }
    }

    public void PlaySingleAnimation(string aniName)
    {
        // Rewinding first makes a clip restart from the beginning even after ClampForever has left
        // it held on its last frame.
        OwnerAni.Rewind(aniName);
        OwnerAni.CrossFade(aniName);
    }

    #region OneFrameUpdate

    void Update()
    {
        // Vehicle animation is updated only when the body exists and a vehicle is present.
        if (OwnerPlayer.BodyCreated && HasVehicle)
        {
            UpdateVehicleAnimation();
        }
    }

    #endregion
}
