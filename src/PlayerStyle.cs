using LoveDance.Client.Common;
using LoveDance.Client.Loader;
using UnityEngine;

/// <summary>
/// Base for a player's per-scene behaviour (PlayerBase.CurrentStyle adds one). Subclasses hook body
/// creation, walk clips, moving scripts and teardown.
/// </summary>
public class PlayerStyle : MonoBehaviour
{
    private PlayerBase m_OwnerPlayer;
    private Animation m_OwnerAni;
    private string m_PassengerSeat = string.Empty;

    public PlayerBase OwnerPlayer
    {
        get { return m_OwnerPlayer; }
    }

    public Animation OwnerAni
    {
        get { return m_OwnerAni; }
    }

    public virtual PlayerStyleType StyleType
    {
        get { return PlayerStyleType.None; }
    }

    public virtual bool CanMove
    {
        get { return false; }
    }

    public virtual PlayerMoveType StyleMoveType
    {
        get { return PlayerMoveType.Walk; }
    }

    public virtual bool NeedChatBubble
    {
        get { return true; }
    }

    public bool HasVehicle
    {
        get { return m_OwnerPlayer != null && m_OwnerPlayer.HasVehicle; }
    }

    void Awake()
    {
        // Cached before OnAwake so overrides can read OwnerPlayer.
        m_OwnerPlayer = gameObject.GetComponent<PlayerBase>();
        OnAwake();
    }

    public virtual void OnAwake()
    {
    }

    public virtual void ReAwake()
    {
    }

    /// <summary>
    /// Takes the body's Animation (adding one), then the moving script and the walk clips.
    /// </summary>
    public virtual void OnBodyCreated()
    {
        if (m_OwnerPlayer.BodyCreated)
        {
            m_OwnerAni = m_OwnerPlayer.RoleBody.GetComponent<Animation>();
            if (null == m_OwnerAni)
            {
                m_OwnerAni = m_OwnerPlayer.RoleBody.AddComponent<Animation>();
            }
            AddMovingScript();
            RemoveWalkAnimation();
            AddWalkAnimation();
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

    /// <summary>
    /// Tears down the walk clips, then the moving script. Overrides call this first and clean up
    /// their own clips after.
    /// </summary>
    public virtual void BeRemoved()
    {
        RemoveWalkAnimation();
        RemoveMovingScript();
    }

    /// <summary>
    /// Rebuilds the walk clips, which depend on the VIP level.
    /// </summary>
    public virtual void RefreshVIPAnimation()
    {
        if (m_OwnerPlayer.BodyCreated && m_OwnerAni != null)
        {
            RemoveWalkAnimation();
            AddWalkAnimation();
        }
    }

    /// <summary>
    /// Rebuilds the move clips after the role's move type (walk, fly) changed; the styles add the
    /// clips of the current PlayerMoveType.
    /// </summary>
    public void ChangeMoveAnimation()
    {
        RefreshVIPAnimation();
    }

    /// <summary>
    /// After cloth itemID is fitted in slot clothType (a wing may fly): the clips are of the
    /// role's move type, so they are rebuilt as ChangeMoveAnimation() does.
    /// </summary>
    public void ChangeMoveAnimation(uint itemID, ItemCloth_Type clothType)
    {
        ChangeMoveAnimation();
    }

    /// <summary>
    /// A transformed role idles with the clip of its transform.
    /// </summary>
    public bool IsNeedTransIdleAni()
    {
        return m_OwnerPlayer.RoleAttr != null && m_OwnerPlayer.RoleAttr.TransformID != 0
            && AnimationLoader.GetAnimationClip(TransformStandClip) != null;
    }

    private string TransformStandClip
    {
        get { return "TransformStand_" + m_OwnerPlayer.RoleAttr.TransformID; }
    }

    public void UseTransformAnimation()
    {
        string stand = AniMoveState.Stand.ToString();
        m_OwnerAni.AddClip(AnimationLoader.GetAnimationClip(TransformStandClip), stand);
        m_OwnerAni[stand].wrapMode = WrapMode.Loop;
        m_OwnerAni[stand].layer = 1;
        m_OwnerAni[stand].weight = 1f;
        m_OwnerAni.CrossFade(stand);
    }

    /// <summary>
    /// On a vehicle the role keeps the vehicle's seat clip playing instead of its idle.
    /// </summary>
    public void UpdateVehicleAnimation()
    {
        string seat = "VehicleSeat_" + m_OwnerPlayer.RoleAttr.VehicleID;
        if (m_OwnerAni != null && m_OwnerAni.GetClip(seat) == null && AnimationLoader.GetAnimationClip(seat) != null)
        {
            m_OwnerAni.AddClip(AnimationLoader.GetAnimationClip(seat), seat);
            m_OwnerAni[seat].wrapMode = WrapMode.Loop;
            m_OwnerAni[seat].layer = 5;
        }
        if (m_OwnerAni != null && m_OwnerAni.GetClip(seat) != null && !m_OwnerAni.IsPlaying(seat))
        {
            m_OwnerAni.CrossFade(seat);
        }
    }

    /// <summary>
    /// Seats the role as a passenger of ownerID's vehicle at vehiclePos once the seat's clip is
    /// loaded ("VehicleSeat_" + vehicle + "_" + seat).
    /// </summary>
    public System.Collections.IEnumerator AddVehicleAnimationWithInfo(uint ownerID, int vehiclePos, LoveDance.Client.Data.Vehicle.VehicleInfo info)
    {
        System.Collections.IEnumerator itor = AnimationLoader.LoadSingleAnimation(PassengerSeat(info.m_nVehicleID, vehiclePos));
        while (itor.MoveNext())
        {
            yield return null;
        }
        ChangeOtherVehicleAnimation(info.m_nVehicleID, vehiclePos, ownerID);
    }

    /// <summary>
    /// Plays the passenger seat's clip of another role's vehicle; vehicle 0: off it, back to standing.
    /// </summary>
    public void ChangeOtherVehicleAnimation(uint vehicleID, int vehiclePos, uint ownerID)
    {
        if (m_OwnerAni == null)
        {
            return;
        }
        if (!string.IsNullOrEmpty(m_PassengerSeat))
        {
            m_OwnerAni.Stop(m_PassengerSeat);
            DestroyClip(m_OwnerAni, m_PassengerSeat);
            m_PassengerSeat = string.Empty;
        }
        if (vehicleID == 0)
        {
            PlayMoveAnimation(AniMoveState.Stand);
            return;
        }
        string seat = PassengerSeat(vehicleID, vehiclePos);
        if (AnimationLoader.GetAnimationClip(seat) != null)
        {
            m_OwnerAni.AddClip(AnimationLoader.GetAnimationClip(seat), seat);
            m_OwnerAni[seat].wrapMode = WrapMode.Loop;
            m_OwnerAni[seat].layer = 5;
            m_OwnerAni.CrossFade(seat);
            m_PassengerSeat = seat;
        }
    }

    private static string PassengerSeat(uint vehicleID, int vehiclePos)
    {
        return "VehicleSeat_" + vehicleID + "_" + vehiclePos;
    }

    /// <summary>
    /// Removes the clip from the component and destroys the clip object.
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
            Object.Destroy(aniClip);
        }
    }

    public void PlayMoveAnimation(AniMoveState aniMoveState)
    {
        if (null == m_OwnerAni)
        {
            return;
        }
        if (AniMoveState.Stand == aniMoveState || CanMove)
        {
            string clip = aniMoveState.ToString();
            if (null != m_OwnerAni.GetClip(clip))
            {
                m_OwnerAni.CrossFade(clip, 0.3f, PlayMode.StopSameLayer);
            }
        }
    }
}
