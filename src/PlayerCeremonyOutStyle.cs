/*
 * Sets up the player for the ceremony exit scene. AddMovingScript gives the body a capsule
 * collider, a rigidbody and movement scripts, and AddWalkAnimation loads looping stand and walk
 * clips on layer 1 once the ceremony clips exist. RemoveMovingScript and RemoveWalkAnimation undo
 * the matching steps, and Update keeps vehicle animation running while the body exists.
 */
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Loader;
using LoveDance.Client.Network;
using LoveDance.Client.Logic;

public class PlayerCeremonyOutStyle : PlayerStyle
{
    public override PlayerStyleType StyleType
    {
        get { return PlayerStyleType.CeremonyOut; }
    }

    public override bool CanMove
    {
        get { return true; }
    }
    /// <summary>
    /// Runs the body setup straight away only when a player is attached and its body is already
    /// built.
    /// </summary>
    public override void OnAwake()
    {
        if (OwnerPlayer != null && OwnerPlayer.BodyCreated)
        {
            OnBodyCreated();
        }
    }

    #region 移动脚本组件的添加与删除
    /// <summary>
    /// The capsule is about 1.8 high, centred at 0.87 and 0.2 in radius, and rotation is frozen on
    /// X and Z only. Only the main player gets click-to-move for the ceremony exit scene.
    /// </summary>
    public override void AddMovingScript()
    {
        if (OwnerPlayer != null)
        {
            GameObject playerModel = OwnerPlayer.gameObject;

            CapsuleCollider collider = playerModel.AddComponent<CapsuleCollider>();
            collider.center = new Vector3(0.0f, 0.87f, 0.0f);
            collider.radius = 0.2f;
            collider.height = 1.8f;
            collider.direction = 1;

            Rigidbody rigidbody = playerModel.AddComponent<Rigidbody>();
            rigidbody.useGravity = true;
            rigidbody.constraints = RigidbodyConstraints.FreezeRotationX |
                                    RigidbodyConstraints.FreezeRotationZ;

            // The motor is stored on the player too, so AddWalkAnimation can read its movement
            // state.
            OwnerPlayer.MovementMotor = playerModel.AddComponent<PlayerMovementMotor>();
            playerModel.AddComponent<AnimationMoveController>();              // 角色成自动移动控制脚本
            if (CommonLogicData.IsMainPlayer(OwnerPlayer.RoleAttr.RoleID))
            {
                PlayerMoveController pmc = playerModel.AddComponent<PlayerMoveController>();        // 角色点击移动控制脚本
                if (pmc != null)
                {
                    pmc.m_SceneId = SceneMove.CeremonyOut;
                }
            }
        }
    }

    /// <summary>
    /// No components are kept in fields here, so each one is found again with GetComponent and
    /// destroyed only if present. The click-to-move controller is looked for only on the main
    /// player, the only player given one.
    /// </summary>
    public override void RemoveMovingScript()
    {
        if (OwnerPlayer != null)
        {
            GameObject playerModel = OwnerPlayer.gameObject;

            AnimationMoveController amc = playerModel.GetComponent<AnimationMoveController>();
            if (amc != null)
            {
                GameObject.Destroy(amc);
            }
            PlayerMovementMotor pmm = playerModel.GetComponent<PlayerMovementMotor>();
            if (pmm != null)
            {
                GameObject.Destroy(pmm);
            }

            Rigidbody rb = playerModel.GetComponent<Rigidbody>();
            if (rb != null)
            {
                GameObject.Destroy(rb);
            }

            CapsuleCollider collider = playerModel.GetComponent<CapsuleCollider>();
            if (collider != null)
            {
                GameObject.Destroy(collider);
            }

            if (CommonLogicData.IsMainPlayer(OwnerPlayer.RoleAttr.RoleID))
            {
                PlayerMoveController pmc = playerModel.GetComponent<PlayerMoveController>();
                if (pmc != null)
                {
                    GameObject.Destroy(pmc);
                }
            }
        }
    }
    #endregion

    #region 动画控制
    public override void AddWalkAnimation()
    {
        // Skips all setup until the ceremony clips are loaded, and also when no player is
        // attached.
        if (AnimationLoader.CeremonyAniExist && OwnerPlayer != null)
        {
            // When a transition idle is wanted and the mall UI is closed, the standing clip is
            // left to UseTransformAnimation instead of being added here.
            bool useIdle = (IsNeedTransIdleAni() && UIMgr.IsUIShowing(UIFlag.UI_Mall) == false);
            if (OwnerPlayer.RoleAttr.IsBoy)
            {
                if (!useIdle)
                {
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandRoomBoy_A),
                        AniMoveState.Stand.ToString());
                }
                if (CanMove)
                {
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.WalkBoy),
                    AniMoveState.Move.ToString());
                    OwnerAni[AniMoveState.Move.ToString()].wrapMode = WrapMode.Loop;
                    OwnerAni[AniMoveState.Move.ToString()].layer = 1;
                    OwnerAni[AniMoveState.Move.ToString()].weight = 1;
                    // Walk playback speed follows the motor's m_WalkingSpeed and falls back to 1
                    // without a motor. For example, a value of 0.8 plays the walk at 80% speed.
                    OwnerAni[AniMoveState.Move.ToString()].speed = OwnerPlayer.GetComponent<PlayerMovementMotor>()
                        == null ? 1.0f : OwnerPlayer.GetComponent<PlayerMovementMotor>().m_WalkingSpeed;
                }
            }
            else
            {
                if (!useIdle)
                {
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandRoomGirl_A),
                        AniMoveState.Stand.ToString());
                }
                if (CanMove)
                {
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.WalkGirl),
                        AniMoveState.Move.ToString());
                    OwnerAni[AniMoveState.Move.ToString()].wrapMode = WrapMode.Loop;
                    OwnerAni[AniMoveState.Move.ToString()].layer = 1;
                    OwnerAni[AniMoveState.Move.ToString()].weight = 1;
                    OwnerAni[AniMoveState.Move.ToString()].speed = OwnerPlayer.GetComponent<PlayerMovementMotor>()
                        == null ? 1.0f : OwnerPlayer.GetComponent<PlayerMovementMotor>().m_WalkingSpeed;
                }
            }
            if (useIdle)
            {
                UseTransformAnimation();
            }
            else
            {
                OwnerAni[AniMoveState.Stand.ToString()].wrapMode = WrapMode.Loop;
                OwnerAni[AniMoveState.Stand.ToString()].layer = 1;
                OwnerAni[AniMoveState.Stand.ToString()].weight = 1;
            }

            // Picks the opening clip from the motor: Move only if a motor exists and reports that
            // it is moving, otherwise Stand.
            AniMoveState state = OwnerPlayer.MovementMotor != null && OwnerPlayer.MovementMotor.IsMoving ? AniMoveState.Move : AniMoveState.Stand;

            PlayMoveAnimation(state);
        }
    }

    public override void RemoveWalkAnimation()
    {
        // After the base cleanup, every clip is stopped, then the Stand and Move clips are
        // destroyed by their state names.
        base.RemoveWalkAnimation();

        if (OwnerAni != null)
        {
            OwnerAni.Stop();
            DestroyClip(OwnerAni, AniMoveState.Stand.ToString());
            DestroyClip(OwnerAni, AniMoveState.Move.ToString());
        }
    }
    #endregion

    /// <summary>
    /// Unlike the other methods here, this does not check OwnerPlayer for null. Once the body
    /// exists and a vehicle is present, the vehicle animation updates every frame.
    /// </summary>
    void Update()
    {
        if (OwnerPlayer.BodyCreated)
        {
            if (HasVehicle)
            {
                UpdateVehicleAnimation();
            }
        }
    }
}
