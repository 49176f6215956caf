/*
 * Gives a pet the same walking, following form in the wedding-out scene. It adds a collider,
 * rigidbody, motor and animation controller, loads and registers stand and walk clips, and
 * releases the loads when it is replaced. The owner to follow is looked up in MyWeddingRoomData
 * instead of the amusement data. The layer change in OnAwake is undone in BeRemoved.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Loader;
using UnityEngine;

/// <summary>
/// 	WeddingOut样式
/// </summary>
public class PetWeddingOutStyle : PetStyle
{
    /// <summary>
    /// Every source name PrepareWalkAnimation asked AnimationLoader for; BeRemoved releases them
    /// all and clears the list.
    /// </summary>
    private readonly List<string> m_ListLoadedAniName = new List<string>();

    /// <summary>
    /// Held so the same instances can be destroyed later in RemoveMovingScript.
    /// </summary>
    private CapsuleCollider m_ColliderPet;
    private Rigidbody m_RigidbodyPet;

    public override PlayerStyleType StyleType
    {
        get { return PlayerStyleType.WeddingOut; }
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
        if (OwnerPet != null && OwnerPet.BodyCreated)
        {
            // Creation already happened, so body setup runs immediately and the pet joins the
            // Player layer until BeRemoved.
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
                // Along the Y axis (direction 1), this capsule runs from 0 to 0.8 with a radius of
                // 0.2.
                m_ColliderPet.center = new Vector3(0, 0.4f, 0);
                m_ColliderPet.radius = 0.2f;
                m_ColliderPet.height = 0.8f;
                m_ColliderPet.direction = 1;
                //Add Rigidbody Component
                m_RigidbodyPet = tempPetObj.AddComponent<Rigidbody>();
                m_RigidbodyPet.useGravity = true;
                // The pet may only yaw; physics can't roll or pitch it.
                m_RigidbodyPet.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
                //Add Pet Move Motor
                OwnerPet.MovementMotor = tempPetObj.AddComponent<PetMovementMotor>();

                // If the owner isn't among the wedding room players, the motor stays without a
                // follow target.
                if (OwnerPet.PetAttr != null)
                {
                    PlayerBase tempWeddingPlayer = MyWeddingRoomData.GetWeddingPlayerById(OwnerPet.PetAttr.BelongID);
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
        // Added parts are taken off in reverse order; Destroy takes effect at the end of the
        // frame.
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
                    // Uses the stored references, so only the components added by AddMovingScript
                    // go.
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
            // The coroutine is looked up by name, which lets StopAllCoroutines cancel it later.
            StartCoroutine("PrepareWalkAnimation", CanMove);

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
            // The clips are removed, but their loaded sources are released only in BeRemoved.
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

        // The coroutines are halted before release so the loader can't register clips after this
        // point.
        StopAllCoroutines();

        if (null != OwnerAni)
        {
            OwnerAni.Stop();

            // Runs only when OwnerAni exists, and releases each recorded name once per entry.
            foreach (string tempAniName in m_ListLoadedAniName)
            {
                AnimationLoader.ReleaseSignleAnimation(tempAniName);
            }
            m_ListLoadedAniName.Clear();
        }

        if (OwnerPet != null)
        {
            OwnerPet.RefreshPetLayer(GameLayer.Pet);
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
            // The name is stored ahead of loading so a cancelled load is still released.
            m_ListLoadedAniName.Add(tempAniName);
            itor = AnimationLoader.LoadSingleAnimation(tempAniName);
            // Each MoveNext advances the loader one step, with one frame between steps.
            while (itor.MoveNext())
            {
                yield return null;
            }

            AnimationClip tempAniClip = AnimationLoader.GetAnimationClip(tempAniName);
            if (null != tempAniClip)
            {
                OwnerAni.AddClip(tempAniClip, AniMoveState.Stand.ToString());
                // Stand loops on layer 1 with full weight and is crossfaded in right away.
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
                    // Walk is added to layer 1 next to Stand and plays at 1.5 times speed; it is
                    // not started here.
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
