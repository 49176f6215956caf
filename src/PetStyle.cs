/*
 * Base animation style for a pet, living on the same GameObject as the Pet component. Awake caches
 * the Pet and calls the OnAwake hook. Once the body exists, OnBodyCreated finds or adds the body's
 * Animation, looks up the pet's animation info by type ID, and runs AddMovingScript and then
 * ChangeMoveAnimation. ChangeMoveAnimation chooses walk or fly and calls the matching add and
 * remove hooks. Subclasses fill in the empty hooks and override the properties, and BeRemoved
 * undoes the fly, walk and moving-script setup.
 */
using UnityEngine;
using System;
using System.Collections;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Pet;

public class PetStyle : MonoBehaviour
{
    #region Private.
    private Pet m_OwnerPet;
    private PetAnimationInfo m_OwnerPetAniInfo;
    private Animation m_OwnerAni;
    private Animation m_WingAni;
    private PlayerMoveType m_RealMoveType;
    #endregion

    #region Public.   
    public Pet OwnerPet
    {
        get { return m_OwnerPet; }
    }
    public PetAnimationInfo OwnerPetAniInfo
    {
        get { return m_OwnerPetAniInfo; }
    }
    public Animation OwnerAni
    {
        get { return m_OwnerAni; }
    }
    public virtual PlayerStyleType StyleType { get; private set; }
    /// <summary>
    /// Base styles can't move, so PlayMoveAnimation ignores Move requests unless a subclass returns
    /// true.
    /// </summary>
    public virtual bool CanMove
    {
        get { return false; }
    }
    /// <summary>
    /// Returning Fly makes ChangeMoveAnimation use the pet's own move type; any other value forces
    /// walking.
    /// </summary>
    public virtual PlayerMoveType StyleMoveType
    {
        get { return PlayerMoveType.Walk; }
    }
    public virtual bool NeedChatBubble
    {
        get { return true; }
    }
    /// <summary>
    /// The move type ChangeMoveAnimation actually set up, which can differ from StyleMoveType.
    /// </summary>
    public PlayerMoveType RealMoveType
    {
        get { return m_RealMoveType; }
    }
    #region MonoBehaviour.methods.
    void Awake()
    {
        m_OwnerPet = gameObject.GetComponent<Pet>();
        OnAwake();
    }
    public virtual void OnAwake()
    {
    }
    public virtual void ReAwake()
    {
    }
    #endregion

    #region PetStyle.methods.
    public virtual void OnBodyCreated()
    {
        if (m_OwnerPet.BodyCreated)
        {
            // If the body has no Animation component, one is added, so OwnerAni is non-null after
            // this step.
            m_OwnerAni = m_OwnerPet.PetBody.animation;
            if (null == m_OwnerAni)
            {
                m_OwnerAni = m_OwnerPet.PetBody.gameObject.AddComponent<Animation>();
            }
            if (null != m_OwnerPet.PetAttr)
            {
                // OwnerPetAniInfo stays unset when PetAttr is null, which is why subclasses check
                // it before use.
                m_OwnerPetAniInfo = LoveDance.Client.Data.StaticData.PetMgr.GetPetAnimationInfoByTypeID(m_OwnerPet.PetAttr.TypeID);
            }
            AddMovingScript();
            ChangeMoveAnimation();
        }
        else
        {
            Debug.LogError("Body is not create.");
        }
    }

    public virtual void AddMovingScript()
    {
    }
    public virtual void RemoveMovingScript()
    {
    }
    public virtual void AddWalkAnimation()
    {
    }
    public virtual void RemoveWalkAnimation()
    {
    }
    public virtual void BeRemoved()
    {
        RemoveFlyAnimation();
        RemoveWalkAnimation();
        RemoveMovingScript();
    }

    /// <summary>
    /// Removes the named clip from the Animation when it is present, then destroys the clip object.
    /// </summary>
    public void DestroyClip(Animation ani, string clipName)
    {
        if (null != ani)
        {
            AnimationClip aniClip = ani.GetClip(clipName);
            if (null != aniClip)
            {
                ani.RemoveClip(aniClip);
            }
            UnityEngine.Object.Destroy(aniClip);
        }
    }
    /// <summary>
    /// Stand crossfades over 0.3 s, stopping other clips on its layer, and halts the wing's Move
    /// clip. Move plays only when CanMove is true, and the wing follows when it has a Move clip.
    /// </summary>
    public void PlayMoveAnimation(AniMoveState aniMoveState)
    {
        if (null == m_OwnerAni)
        {
            return;
        }
        #region AniMoveState.Stand
        if (AniMoveState.Stand == aniMoveState)
        {
            if (null != m_OwnerAni.GetClip(AniMoveState.Stand.ToString()))
            {
                m_OwnerAni.CrossFade(AniMoveState.Stand.ToString(), 0.3f, PlayMode.StopSameLayer);
            }
            if (null != m_WingAni && null != m_WingAni.GetClip(AniMoveState.Move.ToString()))
            {
                m_WingAni.Stop(AniMoveState.Move.ToString());
            }
        }
        #endregion
        #region AniMoveState.Move
        else if(AniMoveState.Move == aniMoveState && CanMove)
        {
            if (null != m_OwnerAni.GetClip(AniMoveState.Move.ToString()))
            {
                m_OwnerAni.CrossFade(AniMoveState.Move.ToString(), 0.3f, PlayMode.StopSameLayer);
            }
            if (null != m_WingAni && null != m_WingAni.GetClip(AniMoveState.Move.ToString()))
            {
                m_WingAni.CrossFade(AniMoveState.Move.ToString(), 0.3f, PlayMode.StopSameLayer);
            }
        }
        #endregion
    }
    public void ChangeMoveAnimation()
    {
        // With a null aniInfo the fly branch can never be taken, so this overload always sets up
        // walking.
        ChangeMoveAnimation((LoveDance.Client.Data.Item.CItemAniInfo)null);
    }
    #endregion
    #endregion
    #region Private.
    private void ChangeMoveAnimation(LoveDance.Client.Data.Item.CItemAniInfo aniInfo)
    {
        if (!m_OwnerPet.BodyCreated)
        {
            Debug.LogWarning("Change move animation equip warning. Pet body equip is not created.");
            return;
        }
        // For example, a Fly style on a pet whose move type is Fly gives Fly, while a Walk style
        // gives Walk whatever the pet's move type is.
        PlayerMoveType tempStyleMoveType = (StyleMoveType == PlayerMoveType.Fly) ? m_OwnerPet.PetMoveType : PlayerMoveType.Walk;
        GameObject goWing = m_OwnerPet.GetBodyExtra(PetCloth_Type.Wing);
        // Flying needs all four of these: the Fly move type, a wing object, an aniInfo, and
        // m_MoveState equal to 1. Every other case removes both setups and adds walking again.
        if (PlayerMoveType.Fly == tempStyleMoveType && null != goWing && null != aniInfo && 1 == aniInfo.m_MoveState)
        {
            RemoveWalkAnimation();
            RemoveFlyAnimation();
            // The wing's Animation is handed to the coroutine, and RealMoveType becomes Fly
            // immediately.
            StartCoroutine(AddFlyAnimation(goWing.GetComponent<Animation>(), aniInfo));
            m_RealMoveType = PlayerMoveType.Fly;
        }
        else if(PlayerMoveType.Walk == tempStyleMoveType)
        {
            RemoveFlyAnimation();
            RemoveWalkAnimation();
            AddWalkAnimation();
            m_RealMoveType = PlayerMoveType.Walk;
        }
        else
        {
            RemoveFlyAnimation();
            RemoveWalkAnimation();
            AddWalkAnimation();
            m_RealMoveType = PlayerMoveType.Walk;
        }
    }
    private void RemoveFlyAnimation()
    {
    }
    private IEnumerator AddFlyAnimation(Animation wingAni, LoveDance.Client.Data.Item.CItemAniInfo aniInfo)
    {
        yield return null;
    }
    #endregion
}
