/*
 * Sets up a player for an outdoor wedding scene where the character can walk. AddMovingScript
 * attaches a capsule collider, a rigidbody, a movement motor and an animation move controller,
 * plus a PlayerMoveController tagged for the WeddingOut scene when the player is the main player.
 * RemoveMovingScript looks up and destroys those same components. AddWalkAnimation loads gendered
 * stand and walk clips on layer 1 and reads the motor for walk speed and moving state, so it gets
 * the motor's values only if AddMovingScript ran first.
 */
using UnityEngine;
using LoveDance.Client.Loader;
using LoveDance.Client.Common;
using LoveDance.Client.Logic;

public class PlayerWeddingOutStyle : PlayerStyle
{
    public PlayerWeddingOutStyle()
        : base()
    {

    }

    public override PlayerStyleType StyleType
    {
        get { return PlayerStyleType.WeddingOut; }
    }

    public override bool CanMove
    {
        get { return true; }
    }

    /// <summary>
    /// If the body already exists, the body-created setup runs at once; otherwise this does
    /// nothing.
    /// </summary>
    public override void OnAwake()
    {
        if (OwnerPlayer.BodyCreated)
        {
            OnBodyCreated();
        }
    }

    public override void AddMovingScript()
    {
        GameObject go = OwnerPlayer.gameObject;
        // The capsule is upright because direction 1 is the Y axis: centre 0.87, height 1.8, so it
        // spans from about -0.03 to 1.77 above the player's origin, with a radius of 0.2.
        CapsuleCollider cc = go.AddComponent<CapsuleCollider>();
        cc.center = new Vector3(0, 0.87f, 0);
        cc.radius = 0.2f;
        cc.height = 1.8f;
        cc.direction = 1;

        Rigidbody rb = go.AddComponent<Rigidbody>();
        rb.useGravity = true;
        // Only rotation about Y stays free, so gravity and collisions can turn the character but
        // cannot tip it over.
        rb.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;

        // The motor is stored on OwnerPlayer because AddWalkAnimation reads its IsMoving state
        // from there.
        OwnerPlayer.MovementMotor = go.AddComponent<PlayerMovementMotor>();
        go.AddComponent<AnimationMoveController>();

        // Only the main player gets an input-driven controller; other players get the motor and
        // collider but no PlayerMoveController.
        if (CommonLogicData.IsMainPlayer(OwnerPlayer.RoleAttr.RoleID))
        {
            PlayerMoveController pmc = go.AddComponent<PlayerMoveController>();
            if (pmc != null)
            {
                pmc.m_SceneId = SceneMove.WeddingOut;
            }
        }
    }

    /// <summary>
    /// Each component is destroyed only if it is found, so components that were never added are
    /// skipped. Unity's Destroy takes effect at the end of the frame.
    /// </summary>
    public override void RemoveMovingScript()
    {
        GameObject go = OwnerPlayer.gameObject;
        if (go != null)
        {
            AnimationMoveController amc = go.GetComponent<AnimationMoveController>();
            if (amc != null)
            {
                UnityEngine.GameObject.Destroy(amc);
            }

            PlayerMovementMotor pmm = go.GetComponent<PlayerMovementMotor>();
            if (pmm != null)
            {
                UnityEngine.GameObject.Destroy(pmm);
            }

            Rigidbody rb = go.GetComponent<Rigidbody>();
            if (rb != null)
            {
                UnityEngine.GameObject.Destroy(rb);
            }

            CapsuleCollider cc = go.GetComponent<CapsuleCollider>();
            if (cc != null)
            {
                UnityEngine.GameObject.Destroy(cc);
            }

            if (CommonLogicData.IsMainPlayer(OwnerPlayer.RoleAttr.RoleID))
            {
                PlayerMoveController pmc = go.GetComponent<PlayerMoveController>();
                if (pmc != null)
                {
                    UnityEngine.GameObject.Destroy(pmc);
                }
            }
        }
    }

    public override void AddWalkAnimation()
    {
        if (AnimationLoader.WeddingAniExist)
        {
            // When the transform idle is used, no stand clip is added here; UseTransformAnimation
            // supplies the idle instead.
            bool isUseTransAni = IsNeedTransIdleAni() && !UIMgr.IsUIShowing(UIFlag.UI_Mall);

            if (OwnerPlayer.RoleAttr.IsBoy)
            {
                if (!isUseTransAni)
                {
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandRoomBoy_A), AniMoveState.Stand.ToString());
                }
                // CanMove always returns true for this style, so the walk clip is always added.
                if (CanMove)
                {
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.WalkBoy), AniMoveState.Move.ToString());
                    OwnerAni[AniMoveState.Move.ToString()].wrapMode = WrapMode.Loop;
                    OwnerAni[AniMoveState.Move.ToString()].layer = 1;
                    OwnerAni[AniMoveState.Move.ToString()].weight = 1;
                    // Walk playback follows the motor's m_WalkingSpeed, or 1 without a motor; a
                    // walking speed of 1.5 plays the clip at 1.5x.
                    OwnerAni[AniMoveState.Move.ToString()].speed = OwnerPlayer.GetComponent<PlayerMovementMotor>() == null ? 1 : OwnerPlayer.GetComponent<PlayerMovementMotor>().m_WalkingSpeed;
                }
            }
            else
            {
                if (!isUseTransAni)
                {
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandRoomGirl_A), AniMoveState.Stand.ToString());
                }
                if (CanMove)
                {
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.WalkGirl), AniMoveState.Move.ToString());
                    OwnerAni[AniMoveState.Move.ToString()].wrapMode = WrapMode.Loop;
                    OwnerAni[AniMoveState.Move.ToString()].layer = 1;
                    OwnerAni[AniMoveState.Move.ToString()].weight = 1;
                    OwnerAni[AniMoveState.Move.ToString()].speed = OwnerPlayer.GetComponent<PlayerMovementMotor>() == null ? 1 : OwnerPlayer.GetComponent<PlayerMovementMotor>().m_WalkingSpeed;
                }
            }

            if (isUseTransAni)
            {
                UseTransformAnimation();
            }
            else
            {
                // The Stand state exists only when the stand clip was added above, so it is
                // configured only in that branch.
                OwnerAni[AniMoveState.Stand.ToString()].wrapMode = WrapMode.Loop;
                OwnerAni[AniMoveState.Stand.ToString()].layer = 1;
                OwnerAni[AniMoveState.Stand.ToString()].weight = 1;
            }

            // Without a motor, or with a motor that is not moving, the state is Stand.
            AniMoveState state = OwnerPlayer.MovementMotor != null && OwnerPlayer.MovementMotor.IsMoving ? AniMoveState.Move : AniMoveState.Stand;
            PlayMoveAnimation(state);
        }
    }

    /// <summary>
    /// Stops every playing clip before destroying the Stand and Move clips this style added.
    /// </summary>
    public override void RemoveWalkAnimation()
    {
        base.RemoveWalkAnimation();
        if (OwnerAni != null)
        {
            OwnerAni.Stop();
            DestroyClip(OwnerAni, AniMoveState.Stand.ToString());
            DestroyClip(OwnerAni, AniMoveState.Move.ToString());
        }
    }

    #region UpdateOneFrame

    void Update()
    {
        // Per-frame vehicle animation runs only when the body exists and a vehicle is present.
        if (OwnerPlayer.BodyCreated && HasVehicle)
        {
            UpdateVehicleAnimation();
        }
    }

    #endregion
}
