/*
 * Animates a player standing in a room. A looping stand clip plays on layer 1, three one-shot idle
 * variants on layer 2 are picked at random about every ten seconds, and a one-shot hello on layer
 * 3 is queued for other players who are not on a vehicle. The variant clips come from a VIP set
 * when the player's VIP level grants the exclusive room action. Update advances the idle timer
 * only without a vehicle; otherwise it hands off to UpdateVehicleAnimation. RefreshVIPAnimation
 * destroys and re-adds the clips so that a new VIP level takes effect.
 */
using LoveDance.Client.Common;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.VIP;
using LoveDance.Client.Network.VIP;
using UnityEngine;

public class PlayerRoomStyle : PlayerStyle
{
    /// <summary>
    /// Seconds counted toward the next random idle variant. It starts at a random offset set in
    /// OnBodyCreated.
    /// </summary>
    private float m_Interval;

    /// <summary>
    /// These names are the clip keys on OwnerAni, shared by InitAnimation, RandomStandAni and
    /// BeRemoved.
    /// </summary>
    private string Hello
    {
        get
        {
            return "Hello";
        }
    }

    private string Stand_B
    {
        get
        {
            return "Stand_b";
        }
    }

    private string Stand_C
    {
        get
        {
            return "Stand_c";
        }
    }

    private string Stand_D
    {
        get
        {
            return "Stand_d";
        }
    }

    public override PlayerStyleType StyleType
    {
        get
        {
            return PlayerStyleType.Room;
        }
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
        if (AnimationLoader.RoomAniExist)
        {
            // When a transform idle is needed and the mall UI is not open, the transform animation
            // replaces the standard stand clip, and the method returns early.
            if (IsNeedTransIdleAni() && !UIMgr.IsUIShowing(UIFlag.UI_Mall))
            {
                UseTransformAnimation();
                return;
            }

            if (OwnerPlayer.RoleAttr.IsBoy)
            {
                OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandRoomBoy_A), AniMoveState.Stand.ToString());
            }
            else
            {
                OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandRoomGirl_A), AniMoveState.Stand.ToString());
            }
            // The stand loop runs at full weight on layer 1 as the base under the idle variants.
            OwnerAni[AniMoveState.Stand.ToString()].wrapMode = WrapMode.Loop;
            OwnerAni[AniMoveState.Stand.ToString()].layer = 1;
            OwnerAni[AniMoveState.Stand.ToString()].weight = 1f;
            OwnerAni.CrossFadeQueued(AniMoveState.Stand.ToString());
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

    private void Update()
    {
        if (OwnerPlayer.BodyCreated)
        {
            if (!HasVehicle)
            {
                m_Interval += Time.deltaTime;
                // Subtracting 10 keeps the remainder, so 10.03 becomes 0.03. A single frame fires
                // at most one variant.
                if (m_Interval >= 10f)
                {
                    m_Interval -= 10f;
                    RandomStandAni();
                }
            }
            else
            {
                UpdateVehicleAnimation();
            }
        }
    }

    public override void OnBodyCreated()
    {
        base.OnBodyCreated();
        // The integer Range excludes its maximum, giving 0 to 7.9999 seconds. The first variant
        // therefore fires after about 2 to 10 seconds.
        m_Interval = (float)Random.Range(0, 80000) / 10000f;
        InitAnimation();
    }

    private void InitAnimation()
    {
        if (AnimationLoader.RoomAniExist)
        {
            // Set only when the player is VIP and that level's privilege info exists with
            // m_bExclusiveRoomAction set.
            bool flag = false;
            if (OwnerPlayer.RoleAttr.IsVIP)
            {
                CVIPPrivilegeInfo vIPPrivilegeInfoByLevel = VIPData.Instance.GetVIPPrivilegeInfoByLevel(OwnerPlayer.RoleAttr.VIPLevel);
                if (vIPPrivilegeInfoByLevel != null && vIPPrivilegeInfoByLevel.m_bExclusiveRoomAction)
                {
                    flag = true;
                }
            }
            if (OwnerPlayer.RoleAttr.IsBoy)
            {
                OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.HelloBoy), Hello);
                if (flag)
                {
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.VIP_STAND_BOY_01), Stand_B);
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.VIP_STAND_BOY_02), Stand_C);
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.VIP_STAND_BOY_03), Stand_D);
                }
                else
                {
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandRoomBoy_B), Stand_B);
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandRoomBoy_C), Stand_C);
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandRoomBoy_D), Stand_D);
                }
            }
            else
            {
                OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.HelloGirl), Hello);
                if (flag)
                {
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.VIP_STAND_GIRL_01), Stand_B);
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.VIP_STAND_GIRL_02), Stand_C);
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.VIP_STAND_GIRL_03), Stand_D);
                }
                else
                {
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandRoomGirl_B), Stand_B);
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandRoomGirl_C), Stand_C);
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandRoomGirl_D), Stand_D);
                }
            }
            // Hello gets no explicit weight. Each variant starts at zero weight on layer 2, so it
            // has no effect until CrossFade brings it in.
            OwnerAni[Hello].wrapMode = WrapMode.Once;
            OwnerAni[Hello].layer = 3;
            OwnerAni[Stand_B].wrapMode = WrapMode.Once;
            OwnerAni[Stand_B].layer = 2;
            OwnerAni[Stand_B].weight = 0f;
            OwnerAni[Stand_C].wrapMode = WrapMode.Once;
            OwnerAni[Stand_C].layer = 2;
            OwnerAni[Stand_C].weight = 0f;
            OwnerAni[Stand_D].wrapMode = WrapMode.Once;
            OwnerAni[Stand_D].layer = 2;
            OwnerAni[Stand_D].weight = 0f;
            // Only other players not on a vehicle queue the greeting.
            if (!CommonLogicData.IsMainPlayer(OwnerPlayer.RoleAttr.RoleID) && !HasVehicle)
            {
                OwnerAni.CrossFadeQueued(Hello);
            }
        }
    }

    private void RandomStandAni()
    {
        // Random.Range(0, 3) returns 0, 1 or 2 with equal chance: 0 plays B, 1 plays C, 2 plays D.
        // Each branch checks that its clip exists, because the indexer returns null for a missing
        // name. It then blends the stand loop toward weight 1 so the base loop stays up.
        int num = Random.Range(0, 3);
        if (num == 0)
        {
            if (OwnerAni[Stand_B] != null)
            {
                OwnerAni.CrossFade(Stand_B);
            }
            if (OwnerAni[AniMoveState.Stand.ToString()] != null)
            {
                OwnerAni.Blend(AniMoveState.Stand.ToString(), 1f);
            }
        }
        else
        {
            if (num == 1)
            {
                if (OwnerAni[Stand_C] != null)
                {
                    OwnerAni.CrossFade(Stand_C);
                }
                if (OwnerAni[AniMoveState.Stand.ToString()] != null)
                {
                    OwnerAni.Blend(AniMoveState.Stand.ToString(), 1f);
                }
                return;
            }
            if (OwnerAni[Stand_D] != null)
            {
                OwnerAni.CrossFade(Stand_D);
            }
            if (OwnerAni[AniMoveState.Stand.ToString()] != null)
            {
                OwnerAni.Blend(AniMoveState.Stand.ToString(), 1f);
            }
        }
    }

    public override void BeRemoved()
    {
        // The stand clip is not destroyed here; RemoveWalkAnimation destroys it.
        base.BeRemoved();
        if (OwnerAni != null)
        {
            OwnerAni.Stop();
            DestroyClip(OwnerAni, Hello);
            DestroyClip(OwnerAni, Stand_B);
            DestroyClip(OwnerAni, Stand_C);
            DestroyClip(OwnerAni, Stand_D);
        }
    }

    /// <summary>
    /// Existing clips are destroyed first so that the VIP or normal variant set is chosen again
    /// from the current VIP level. InitAnimation and AddWalkAnimation each do nothing when the room
    /// clips don't exist.
    /// </summary>
    public override void RefreshVIPAnimation()
    {
        if (AnimationLoader.RoomAniExist)
        {
            BeRemoved();
        }
        InitAnimation();
        AddWalkAnimation();
        base.RefreshVIPAnimation();
    }
}
