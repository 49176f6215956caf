/*
 * Sets up a player for the constellation scene, where chat bubbles are off and only a standing
 * clip is used. AddWalkAnimation adds a looping world stand clip chosen by the player's gender, or
 * hands over to UseTransformAnimation when a transition idle is wanted and the mall UI is closed.
 */
using UnityEngine;
using LoveDance.Client.Common;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic;

public class PlayerConstellationStyle : PlayerStyle
{
    public override PlayerStyleType StyleType
    {
        get { return PlayerStyleType.Constellation; }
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

    public override void OnBodyCreated()
    {
        base.OnBodyCreated();
    }

    /// <summary>
    /// No Move clip is added, and the stand clip is crossfaded to directly rather than through
    /// PlayMoveAnimation. Nothing is set up unless the world clips are loaded.
    /// </summary>
    public override void AddWalkAnimation()
    {
        if (AnimationLoader.WorldAniExist)
        {
            if (IsNeedTransIdleAni() && UIMgr.IsUIShowing(UIFlag.UI_Mall) == false)
            {
                UseTransformAnimation();
            }
            else
            {
                if (OwnerPlayer.RoleAttr.IsBoy)
                {
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandWorldBoy),
                        AniMoveState.Stand.ToString());
                }
                else
                {
                    OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandWorldGirl),
                        AniMoveState.Stand.ToString());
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
        // Only the Stand clip is destroyed, since it is the only clip this style adds.
        base.RemoveWalkAnimation();
        if (OwnerAni != null)
        {
            OwnerAni.Stop();
            DestroyClip(OwnerAni, AniMoveState.Stand.ToString());
        }
    }
}
