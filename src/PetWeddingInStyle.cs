/*
 * Gives a pet a walking, following form in the wedding-in scene. AddMovingScript puts a capsule
 * collider, rigidbody, movement motor and animation controller on the pet, and makes the motor
 * follow the owner when AmusementData finds that player. AddWalkAnimation starts a coroutine that
 * loads the stand clip, and the walk clip because CanMove is true, then registers them under the
 * AniMoveState names and starts the stand loop. Each requested source name is recorded so that
 * BeRemoved can stop the coroutines and release them through AnimationLoader. OnAwake moves the
 * pet onto the Player layer and BeRemoved moves it back to the Pet layer.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Loader;
using UnityEngine;

#endregion

/// <summary>
///     	WeddingIn样式
/// </summary>
public class PetWeddingInStyle : PetStyle
{
    /// <summary>
    /// Source animation names whose loads were requested by PrepareWalkAnimation; BeRemoved
    /// releases each one and then empties the list.
    /// </summary>
    private readonly List<string> m_ListLoadedAniName = new List<string>();

    /// <summary>
    /// Kept in fields so RemoveMovingScript can destroy exactly the components this style added,
    /// and so ShowPet and HidePet can switch them.
    /// </summary>
    private CapsuleCollider m_ColliderPet;
    private Rigidbody m_RigidbodyPet;

    public override PlayerStyleType StyleType
    {
        get { return PlayerStyleType.WeddingIn; }
    }

    public override bool CanMove
    {
        get { return true; }
    }

    public override bool NeedChatBubble
    {
        get { return true; }
    }

    /// <summary>
    /// 	创建Pet对象后次主角外观管理执行的逻辑.
    /// </summary>
    public override void OnAwake()
    {
        // When the body already exists, the clip setup that normally waits for body creation runs
        // at once.
        if (OwnerPet != null && OwnerPet.BodyCreated)
        {
            OnBodyCreated();
            OwnerPet.RefreshPetLayer(GameLayer.Player);
        }
    }

    /// <summary>
    /// 	添加动作脚本
    /// </summary>
    public override void AddMovingScript()
    {
        base.AddMovingScript();

        if (null != OwnerPet)
        {
            GameObject tempPetObj = OwnerPet.gameObject;
            if (null != tempPetObj)
            {
                //Add Collider Component
                m_ColliderPet = tempPetObj.AddComponent<CapsuleCollider>();
                // Direction 1 is the Y axis, so a center of 0.4 and a height of 0.8 make the
                // capsule span from the pet's feet (0) to 0.8 up, 0.4 wide.
                m_ColliderPet.center = new Vector3(0, 0.4f, 0);
                m_ColliderPet.radius = 0.2f;
                m_ColliderPet.height = 0.8f;
                m_ColliderPet.direction = 1;
                //Add Rigidbody Component
                m_RigidbodyPet = tempPetObj.AddComponent<Rigidbody>();
                m_RigidbodyPet.useGravity = true;
                // Freezing X and Z rotation keeps physics from tipping the pet over; it can still
                // turn around Y.
                m_RigidbodyPet.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
                //Add Pet Move Motor
                OwnerPet.MovementMotor = tempPetObj.AddComponent<PetMovementMotor>();
                // BelongID is looked up among the amusement players; if the owner isn't found, the
                // motor is added but gets no follow target.
                if (OwnerPet.PetAttr != null)
                {
                    PlayerBase tempWeddingPlayer = AmusementData.GetAmusementPlayerById(OwnerPet.PetAttr.BelongID);
                    if (tempWeddingPlayer != null)
                    {
                        OwnerPet.MovementMotor.SetFollowTarget(tempWeddingPlayer.transform, 1.0f, 0.5f, null);
                    }
                }
                //Add Pet Animation Control Component
                tempPetObj.AddComponent<PetAnimationMoveCtrl>();
            }
        }
    }

    /// <summary>
    /// 	移除动作脚本
    /// </summary>
    public override void RemoveMovingScript()
    {
        // Components are found and destroyed in the reverse order of AddMovingScript; Unity
        // destroys them at the end of the frame, not at once.
        base.RemoveMovingScript();

        if (null != OwnerPet)
        {
            GameObject tempPetObj = OwnerPet.gameObject;
            if (null != tempPetObj)
            {
                //Remove Pet Animation Control Component
                var tempAniControl = tempPetObj.GetComponent<PetAnimationMoveCtrl>();
                if (null != tempAniControl)
                {
                    UnityEngine.Object.Destroy(tempAniControl);
                }
                //Remove Pet Move Motor
                var tempMover = tempPetObj.GetComponent<PetMovementMotor>();
                if (null != tempMover)
                {
                    UnityEngine.Object.Destroy(tempMover);
                }
                //Remove Rigidbody Component
                if (null != m_RigidbodyPet)
                {
                    UnityEngine.Object.Destroy(m_RigidbodyPet);
                }
                //Remove Collider Component
                if (null != m_ColliderPet)
                {
                    UnityEngine.Object.Destroy(m_ColliderPet);
                }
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
            // Started by method name, so the string must match PrepareWalkAnimation exactly, and
            // StopAllCoroutines in BeRemoved can cancel it.
            StartCoroutine("PrepareWalkAnimation", CanMove);

        }
    }

    /// <summary>
    /// 	移除行走动画
    /// </summary>
    public override void RemoveWalkAnimation()
    {
        // Only the clips are taken off the Animation here; the loaded sources stay held until
        // BeRemoved releases them.
        base.RemoveWalkAnimation();

        if (null != OwnerAni)
        {
            OwnerAni.Stop();
            DestroyClip(OwnerAni, AniMoveState.Stand.ToString());
            DestroyClip(OwnerAni, AniMoveState.Move.ToString());
        }
    }

    /// <summary>
    /// 	当前样式被替换的时候执行
    /// </summary>
    public override void BeRemoved()
    {
        base.BeRemoved();

        // Stopping the loader first means no clip can be added to the Animation after the cleanup
        // below.
        StopAllCoroutines();

        if (null != OwnerAni)
        {
            OwnerAni.Stop();

            // Releasing happens only while OwnerAni is present; otherwise the names stay in the
            // list.
            for (int i = 0, count = m_ListLoadedAniName.Count; i < count; i++)
            {
                AnimationLoader.ReleaseSignleAnimation(m_ListLoadedAniName[i]);
            }
            m_ListLoadedAniName.Clear();
        }

        if (OwnerPet != null)
        {
            // Undoes the Player layer set in OnAwake.
            OwnerPet.RefreshPetLayer(GameLayer.Pet);
        }
    }

    /// <summary>
    /// 	坐下动作被触发
    /// </summary>
    private void SetDown()
    {
        Debug.Log("Set Down");
    }

    /// <summary>
    /// 	起立动作被触发
    /// </summary>
    private void StandUp()
    {
        Debug.Log("Stand Up");
    }

    /// <summary>
    /// 	显示Pet
    /// </summary>
    private void ShowPet()
    {
        // A solid collider and gravity put the shown pet back into physics, the reverse of
        // HidePet.
        if (null != m_ColliderPet)
        {
            m_ColliderPet.isTrigger = false;
        }

        if (null != m_RigidbodyPet)
        {
            m_RigidbodyPet.useGravity = true;
        }

        if (null != OwnerPet)
        {
            OwnerPet.IsToShow = true;
        }


        // Plays the looping stand clip that PrepareWalkAnimation registered.
        PlayMoveAnimation(AniMoveState.Stand);
    }

    /// <summary>
    /// 	隐藏Pet
    /// </summary>
    private void HidePet()
    {
        // As a trigger the collider no longer blocks other bodies, and with gravity off the hidden
        // pet does not fall.
        if (null != m_ColliderPet)
        {
            m_ColliderPet.isTrigger = true;
        }

        if (null != m_RigidbodyPet)
        {
            m_RigidbodyPet.useGravity = false;
        }

        if (OwnerPet != null)
        {
            OwnerPet.IsToShow = false;
        }
    }

    /// <summary>
    /// 	准备行走动画
    /// </summary>
    private IEnumerator PrepareWalkAnimation(bool canMove)
    {
        IEnumerator itor = null;
        string tempAniName = string.Empty;

        if (OwnerPetAniInfo != null)
        {
            //1.Stand
            tempAniName = OwnerPetAniInfo.m_strStandAni;
            // The name is recorded before loading, so a BeRemoved that stops this coroutine
            // mid-load still releases it.
            m_ListLoadedAniName.Add(tempAniName);
            itor = AnimationLoader.LoadSingleAnimation(tempAniName);
            // Pumps the loader's enumerator by hand, one step per frame; whatever the loader
            // yields is discarded.
            while (itor.MoveNext())
            {
                yield return null;
            }

            AnimationClip tempAniClip = AnimationLoader.GetAnimationClip(tempAniName);
            if (null != tempAniClip)
            {
                OwnerAni.AddClip(tempAniClip, AniMoveState.Stand.ToString());
                // Stand loops on layer 1 at full weight and is faded in at once, so the pet idles
                // as soon as this clip exists.
                OwnerAni[AniMoveState.Stand.ToString()].wrapMode = WrapMode.Loop;
                OwnerAni[AniMoveState.Stand.ToString()].layer = 1;
                OwnerAni[AniMoveState.Stand.ToString()].weight = 1f;
                OwnerAni.CrossFade(AniMoveState.Stand.ToString());
            }
            else
            {
                Debug.LogError("Can not Get Pet Stand Animation. Animation Name : " + tempAniName);
            }

            //2.Move
            if (canMove)
            {
                // The walk clip is only registered, not played; it goes on the same layer as
                // Stand.
                tempAniName = OwnerPetAniInfo.m_strWalkAni;
                m_ListLoadedAniName.Add(tempAniName);
                itor = AnimationLoader.LoadSingleAnimation(tempAniName);
                while (itor.MoveNext())
                {
                    yield return null;
                }

                tempAniClip = AnimationLoader.GetAnimationClip(tempAniName);
                if (null != tempAniClip)
                {
                    OwnerAni.AddClip(tempAniClip, AniMoveState.Move.ToString());
                    OwnerAni[AniMoveState.Move.ToString()].wrapMode = WrapMode.Loop;
                    OwnerAni[AniMoveState.Move.ToString()].layer = 1;
                    OwnerAni[AniMoveState.Move.ToString()].weight = 1f;
                    // The walk clip plays at 1.5 times its normal rate.
                    OwnerAni[AniMoveState.Move.ToString()].speed = 1.5f;
                }
                else
                {
                    Debug.LogError("Can not Get Pet Walk Animation. Animation Name : " + tempAniName);
                }
            }
        }
    }
}
