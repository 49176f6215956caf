/*
 * Drives a player's body and animation in the amusement scene. AddMovingScript gives the body a
 * capsule, a rigidbody and movement controllers, and AddWalkAnimation loads the standing and
 * walking clips on layer 1. Three name slots track one-off clips played above them on layer 3:
 * action (also used by scene clips), behaviour and state. Each is loaded by a coroutine started by
 * name, so the matching Stop call can cancel it. While a behaviour or state clip plays, the
 * collider is a trigger and gravity is off, and stopping the clip restores both.
 * AmuseAniEventParam carries a clip's name, start offset, wrap mode and completion callback into
 * those coroutines.
 */
using UnityEngine;
using System.Collections;
using LoveDance.Client.Common;
using LoveDance.Client.Network;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic;

/// <summary>
/// Bundles the inputs for one behaviour or state clip. m_Duration serves as a start time and as a
/// length limit, and m_Finish runs when a state clip ends or is skipped.
/// </summary>
public class AmuseAniEventParam
{
    public string m_AniName = string.Empty;
    public float m_Duration;
    public WrapMode m_WrapMode;
    public SceneBehaviourParam.OnFinished m_Finish;
    public object m_FinishData;

    /// <summary>
    /// Calls the callback with m_FinishData at most once, because clearing m_Finish afterwards
    /// makes later calls do nothing.
    /// </summary>
    public void OnFinish()
    {
        if (m_Finish != null)
        {
            m_Finish(m_FinishData);
        }
        m_Finish = null;
    }
}

public class PlayerAmusementStyle : PlayerStyle
{
    /// <summary>
    /// Stored by AddMovingScript so that ShowPlayer, HidePlayer and the behaviour and state methods
    /// can toggle them. Those methods expect AddMovingScript to have run first.
    /// </summary>
    CapsuleCollider playerCollider = null;
    Rigidbody playerRigidbody = null;

    /// <summary>
    /// Each name slot holds the clip currently loaded for it, or empty. The Stop and Remove methods
    /// reset it to empty after handling the clip.
    /// </summary>
    string m_ActionAniName = string.Empty;         // 表情和动作类动画
    string m_BehaviourAniName = string.Empty;      // 动作行为动画
    string m_StateAniName = string.Empty;          // 动作状态类动画
    public override bool CanMove
    {
        get { return true; }
    }

    public override PlayerStyleType StyleType
    {
        get { return PlayerStyleType.Amusement; }
    }

    /// <summary>
    /// If the body is already built when this style wakes, the body setup runs immediately.
    /// </summary>
    public override void OnAwake()
    {
        if (OwnerPlayer.BodyCreated)
        {
            OnBodyCreated();
        }
    }

    /// <summary>
    /// Runs the base cleanup first, then stops each animation slot, destroys and releases its clip,
    /// and clears its name.
    /// </summary>
    public override void BeRemoved() 
    {
        base.BeRemoved();
        RemoveActionAnimation();
        RemoveBehaviourAnimation();
        RemoveStateAnimation();
    }

    public override void AddMovingScript()
    {
        GameObject playerModel = OwnerPlayer.gameObject;

        // Builds a capsule 1.8 high with its centre at 0.87 and radius 0.2, upright along Y
        // (direction 1).
        playerCollider = playerModel.AddComponent<CapsuleCollider>();
        playerCollider.center = new Vector3(0.0f, 0.87f, 0.0f);
        playerCollider.radius = 0.2f;
        playerCollider.height = 1.8f;
        playerCollider.direction = 1;

        playerRigidbody = playerModel.AddComponent<Rigidbody>();
        playerRigidbody.useGravity = true;
        // Rotation is frozen on X and Z, so physics cannot tip the body over; Y stays free for the
        // motor's turning.
        playerRigidbody.constraints = RigidbodyConstraints.FreezeRotationX |
                                                 RigidbodyConstraints.FreezeRotationZ;

        // The motor is also stored on the player, and AddWalkAnimation reads it to choose the
        // opening clip.
        OwnerPlayer.MovementMotor = playerModel.AddComponent<PlayerMovementMotor>();
        playerModel.AddComponent<AnimationMoveController>();              // 角色成自动移动控制脚本
        // Only the main player gets click-to-move, tagged with the amusement scene id.
        if (CommonLogicData.IsMainPlayer(OwnerPlayer.RoleAttr.RoleID))
        {
            PlayerMoveController pmc = playerModel.AddComponent<PlayerMoveController>();        // 角色点击移动控制脚本
            if (pmc != null)
            {
                pmc.m_SceneId = SceneMove.Amusement;
            }
        }
    }

    public override void RemoveMovingScript() 
    {
        GameObject playerModel = OwnerPlayer.gameObject;
        if (playerModel != null)
        {
            // Each component is destroyed only if present. The rigidbody and collider are the ones
            // stored when they were added.
            AnimationMoveController amc = playerModel.GetComponent<AnimationMoveController>();
            if (amc != null)
            {
                Destroy(amc);
            }
            PlayerMovementMotor pmm = playerModel.GetComponent<PlayerMovementMotor>();
            if (pmm != null)
            {
                Destroy(pmm);
            }
            if (playerRigidbody != null)
            {
                Destroy(playerRigidbody);
            }

            if (playerCollider != null)
            {
                Destroy(playerCollider);
            }

            if (CommonLogicData.IsMainPlayer(OwnerPlayer.RoleAttr.RoleID))
            {
                PlayerMoveController pmc = playerModel.GetComponent<PlayerMoveController>();
                if (pmc != null)
                {
                    Destroy(pmc);
                }
            }
        }
    }

    /// <summary>
    /// Makes the body solid and subject to gravity again, and returns it to the standing clip.
    /// </summary>
    void ShowPlayer()
    {
        playerCollider.isTrigger = false;
        playerRigidbody.useGravity = true;
        OwnerPlayer.IsToShow = true;
        PlayMoveAnimation(AniMoveState.Stand);
    }

    /// <summary>
    /// Turns the collider into a trigger and disables gravity, so the hidden body neither collides
    /// nor falls.
    /// </summary>
    void HidePlayer()
    {
        playerCollider.isTrigger = true;
        playerRigidbody.useGravity = false;
        OwnerPlayer.IsToShow = false;
    }

    /// <summary>
    /// Scene clips reuse the action name slot, so starting one first ends whatever clip is loading
    /// or playing in that slot.
    /// </summary>
    public void PlaySceneAnimation(string aniName)
    {
        StopSceneAnimation();
        m_ActionAniName = aniName;
        StartCoroutine("AddSceneAnimation", aniName);
    }

    void StopSceneAnimation()
    {
        // The string form is required: Unity's StopCoroutine(string) stops only coroutines started
        // by name, as the StartCoroutine calls here are.
        StopCoroutine("AddSceneAnimation");

        // Only a clip already added to the Animation is stopped, destroyed and released. A name
        // whose load was cancelled before AddClip is just cleared.
        if (OwnerAni != null && OwnerAni.GetClip(m_ActionAniName) != null)
        {
            OwnerAni.Stop(m_ActionAniName);
            DestroyClip(OwnerAni, m_ActionAniName);
            AnimationLoader.ReleaseSignleAnimation(m_ActionAniName);
        }
        m_ActionAniName = string.Empty;
    }

    /// <summary>
    /// Empty names and the clip already in the slot are ignored, so a repeated request does not
    /// restart it.
    /// </summary>
    void PlayActionAnimation(string aniName)
    {
        if (!string.IsNullOrEmpty(aniName) && !m_ActionAniName.Equals(aniName))
        {
            StopActionAnimation();
            m_ActionAniName = aniName;
            StartCoroutine("AddActionAnimation", aniName);
        }
    }

    void StopActionAnimation()
    {
        StopCoroutine("AddActionAnimation");

        if (OwnerAni != null && OwnerAni.GetClip(m_ActionAniName) != null)
        {
            OwnerAni.Stop(m_ActionAniName);
            DestroyClip(OwnerAni, m_ActionAniName);
            AnimationLoader.ReleaseSignleAnimation(m_ActionAniName);
        }
        m_ActionAniName = string.Empty;
    }

    /// <summary>
    /// A new behaviour clip replaces the current one, and the same name again is ignored. The body
    /// stays a trigger without gravity until StopBehaviourAnimation runs.
    /// </summary>
    void PlayBehaviourAnimation(AmuseAniEventParam param)
    {
        if (!string.IsNullOrEmpty(param.m_AniName))
        {
            if (!m_BehaviourAniName.Equals(param.m_AniName))
            {
                StopBehaviourAnimation();

                playerCollider.isTrigger = true;
                playerRigidbody.useGravity = false;
                m_BehaviourAniName = param.m_AniName;
                StartCoroutine("AddBehaviourAnimation", param);
            }
        }
    }

    /// <summary>
    /// Unlike the behaviour path, a skipped request (empty name or same clip) still fires the
    /// param's callback at once, so the callback is answered either way.
    /// </summary>
    void PlayStateAnimation(AmuseAniEventParam param)
    {
        if (!string.IsNullOrEmpty(param.m_AniName) && !m_StateAniName.Equals(param.m_AniName))
        {
            StopStateAnimation();
            playerCollider.isTrigger = true;
            playerRigidbody.useGravity = false;
            m_StateAniName = param.m_AniName;
            StartCoroutine("AddStateAnimation", param);
        }
        else
        {
            if (param != null)
            {
                param.OnFinish();
            }
        }
    }

    /// <summary>
    /// Restores solid collision and gravity before cancelling the load and unloading the clip.
    /// </summary>
    void StopBehaviourAnimation()
    {
        playerCollider.isTrigger = false;
        playerRigidbody.useGravity = true;

        StopCoroutine("AddBehaviourAnimation");

        if (OwnerAni != null && OwnerAni.GetClip(m_BehaviourAniName) != null)
        {
            OwnerAni.Stop(m_BehaviourAniName);
            DestroyClip(OwnerAni, m_BehaviourAniName);
            AnimationLoader.ReleaseSignleAnimation(m_BehaviourAniName);
        }
        m_BehaviourAniName = string.Empty;
    }

    void StopStateAnimation()
    {
        playerCollider.isTrigger = false;
        playerRigidbody.useGravity = true;

        StopCoroutine("AddStateAnimation");

        if (OwnerAni != null && OwnerAni.GetClip(m_StateAniName) != null)
        {
            OwnerAni.Stop(m_StateAniName);
            DestroyClip(OwnerAni, m_StateAniName);
            AnimationLoader.ReleaseSignleAnimation(m_StateAniName);
        }
        m_StateAniName = string.Empty;
    }

    public override void AddWalkAnimation()
    {

        // Nothing is added unless the wedding clips are loaded.
        if (AnimationLoader.WeddingAniExist)
        {
            // useIdle is true when a transition idle is wanted and the mall UI is closed. In that
            // case no standing clip is added here, and UseTransformAnimation supplies it instead.
            bool useIdle = (IsNeedTransIdleAni() && UIMgr.IsUIShowing(UIFlag.UI_Mall) == false);
            if (OwnerPlayer.RoleAttr.IsBoy)
            {
                if (!useIdle)
                {
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandRoomBoy_A),
                        AniMoveState.Stand.ToString());
                }
                // The walk clip loops on layer 1 at the motor's m_WalkingSpeed, or at speed 1
                // without a motor. For example, an m_WalkingSpeed of 1.2 plays it 20% faster.
                if (CanMove)
                {
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.WalkBoy),
                    AniMoveState.Move.ToString());	
                    OwnerAni[AniMoveState.Move.ToString()].wrapMode = WrapMode.Loop;
                    OwnerAni[AniMoveState.Move.ToString()].layer = 1;
                    OwnerAni[AniMoveState.Move.ToString()].weight = 1;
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
            // Starts on the clip that matches current motion: Move if a motor exists and is
            // moving, otherwise Stand, including when there is no motor.
            AniMoveState state = OwnerPlayer.MovementMotor != null && OwnerPlayer.MovementMotor.IsMoving ? AniMoveState.Move : AniMoveState.Stand;

            PlayMoveAnimation(state);
        }
    }

    public override void RemoveWalkAnimation()
    {
        // OwnerAni.Stop halts every clip before the Stand and Move clips are destroyed.
        base.RemoveWalkAnimation();
        
        if (OwnerAni != null)
        {
            OwnerAni.Stop();
            DestroyClip(OwnerAni, AniMoveState.Stand.ToString());
            DestroyClip(OwnerAni, AniMoveState.Move.ToString());
        }
    }

    /// <summary>
    /// Advances the loader's iterator one step per frame until it finishes, then adds the clip if
    /// it loaded. ClampForever holds the last frame, and layer 3 places the clip over the layer 1
    /// walk clips.
    /// </summary>
    IEnumerator AddSceneAnimation(string aniName)
    {
        IEnumerator itor = AnimationLoader.LoadSingleAnimation(aniName);
        while (itor.MoveNext())
        {
            yield return null;
        }
        if (AnimationLoader.GetAnimationClip(aniName) != null)
        {
            OwnerAni.AddClip(AnimationLoader.GetAnimationClip(aniName), aniName);
            OwnerAni[aniName].wrapMode = WrapMode.ClampForever;
            OwnerAni[aniName].layer = 3;
            OwnerAni[aniName].weight = 1;
            OwnerAni.CrossFade(aniName);
        }
        else
        {
            Debug.LogError("Can not get animationclip when enter amusement");
        }
    }

    /// <summary>
    /// Uses the same load pattern as the scene clip, but loops. It crossfades to whatever
    /// m_ActionAniName holds when loading ends.
    /// </summary>
    IEnumerator AddActionAnimation(string aniName)
    {
        IEnumerator itor = AnimationLoader.LoadSingleAnimation(aniName);
        while (itor.MoveNext())
        {
            yield return null;
        }
        if (AnimationLoader.GetAnimationClip(aniName) != null)
        {
            OwnerAni.AddClip(AnimationLoader.GetAnimationClip(aniName), aniName);
            OwnerAni[aniName].wrapMode = WrapMode.Loop;
            OwnerAni[aniName].layer = 3;
            OwnerAni.CrossFade(m_ActionAniName);
        }
    }

    /// <summary>
    /// Loads by the slot name, which PlayBehaviourAnimation set from param.m_AniName. The clip
    /// starts at m_Duration seconds and plays only if that point is before its end. With m_Duration
    /// 1.5 and a 4 s clip, it starts 1.5 s in; with m_Duration 5, the clip is added but never
    /// played.
    /// </summary>
    IEnumerator AddBehaviourAnimation(AmuseAniEventParam param)
    {
        IEnumerator itor = AnimationLoader.LoadSingleAnimation(m_BehaviourAniName);
        while (itor.MoveNext())
        {
            yield return null;
        }
        if (AnimationLoader.GetAnimationClip(m_BehaviourAniName) != null)
        {
            OwnerAni.AddClip(AnimationLoader.GetAnimationClip(m_BehaviourAniName), m_BehaviourAniName);
         
            if (param.m_Duration < OwnerAni[m_BehaviourAniName].length)
            {
                OwnerAni[m_BehaviourAniName].time = param.m_Duration;
                OwnerAni[m_BehaviourAniName].wrapMode = param.m_WrapMode;
                OwnerAni[m_BehaviourAniName].layer = 3;
                OwnerAni.CrossFade(m_BehaviourAniName);
            }
        }
    }

    /// <summary>
    /// Once the clip is added, waits its full length frame by frame, then fires the callback and
    /// stops the slot, which restores collision and gravity. For example, a 2 s clip at 30 fps
    /// waits about 60 frames. If the clip did not load, the callback and stop happen right after
    /// loading. Here m_Duration only decides whether the clip plays.
    /// </summary>
    IEnumerator AddStateAnimation(AmuseAniEventParam param)
    {
        IEnumerator itor = AnimationLoader.LoadSingleAnimation(m_StateAniName);
        while (itor.MoveNext())
        {
            yield return null;
        }
        if (AnimationLoader.GetAnimationClip(m_StateAniName) != null)
        {
            OwnerAni.AddClip(AnimationLoader.GetAnimationClip(m_StateAniName), m_StateAniName);
            if (param.m_Duration < OwnerAni[m_StateAniName].length)
            {
                OwnerAni[m_StateAniName].wrapMode = param.m_WrapMode;
                OwnerAni[m_StateAniName].layer = 3;
                OwnerAni.CrossFade(m_StateAniName);
            }

            float time = OwnerAni[m_StateAniName].length;
            while (time > 0)
            {
                time -= Time.deltaTime;
                yield return null;
            }            
        }
        param.OnFinish();
        StopStateAnimation();
    }

    /// <summary>
    /// Stop() halts every clip on the Animation, not only this slot's. The release happens even
    /// when there is no Animation.
    /// </summary>
    void RemoveActionAnimation()
    {
        if (OwnerAni != null)
        {
            OwnerAni.Stop();
            DestroyClip(OwnerAni, m_ActionAniName);
        }
        AnimationLoader.ReleaseSignleAnimation(m_ActionAniName);
        m_ActionAniName = string.Empty;
    }

    void RemoveBehaviourAnimation()
    {
        if (OwnerAni != null)
        {
            OwnerAni.Stop();
            DestroyClip(OwnerAni, m_BehaviourAniName);
        }
        AnimationLoader.ReleaseSignleAnimation(m_BehaviourAniName);
        m_BehaviourAniName = string.Empty;
    }

    void RemoveStateAnimation()
    {
        if (OwnerAni != null)
        {
            OwnerAni.Stop();
            DestroyClip(OwnerAni, m_StateAniName);
        }
        AnimationLoader.ReleaseSignleAnimation(m_StateAniName);
        m_StateAniName = string.Empty;
    }

    /// <summary>
    /// Once the body exists, vehicle animation is refreshed every frame while the player has a
    /// vehicle.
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
