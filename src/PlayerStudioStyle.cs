/*
 * Drives a player's presentation in the dance studio: it attaches a draggable capsule collider,
 * registers a greeting clip and a stand clip, and loads, plays and unloads solo and group dance
 * clips. AddAnimation records the name of each clip it is asked to add in one of two lists.
 * PlayNextAnimation walks the solo list in order, and the Remove methods use both lists to stop
 * and destroy those clips. OnAwake must run before any play method, because each play method
 * starts FixedColliderPos, which reads the collider that OnAwake creates. BeRemoved undoes all of
 * it, including the collider object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 排舞室表演坐骑类
/// </summary>
public class PlayerStudioStyle : PlayerStyle
{
    // A鸡拖拽的碰撞器
    private CapsuleCollider m_CapsuleCollider = null;

    /// <summary>
    /// Names of solo clips passed to AddAnimation, in the order they were added. PlayNextAnimation
    /// indexes into this list, and RemoveIndividualAnimation empties it.
    /// </summary>
    private List<string> m_IndividualClips = new List<string>();
    /// <summary>
    /// Names of group clips passed to AddAnimation. This list is used only to stop and destroy
    /// those clips.
    /// </summary>
    private List<string> m_GroupClips = new List<string>();

    public override LoveDance.Client.Common.PlayerStyleType StyleType
    {
        get
        {
            return LoveDance.Client.Common.PlayerStyleType.Studio;
        }
    }

    public override LoveDance.Client.Common.PlayerMoveType StyleMoveType
    {
        get { return LoveDance.Client.Common.PlayerMoveType.Walk; }
    }

    /// <summary>
    /// Studio players show no chat bubble.
    /// </summary>
    public override bool NeedChatBubble
    {
        get { return false; }
    }

    /// <summary>
    /// Key under which the greeting clip is stored in OwnerAni. OnBodyCreated adds the clip and
    /// BeRemoved destroys it.
    /// </summary>
    private string Hello
    {
        get { return "Hello"; }
    }
     
    private void Start()
    {

    }

    public override void OnAwake()
    {
        // The collider is created before the body check, so it exists whether or not the body is
        // ready yet.
        AddDragScript();

        // Note: sometimes player's body was not created yet.
        if (OwnerPlayer.BodyCreated)
        {
            OnBodyCreated();
        }
    }

    public override void OnBodyCreated()
    {
        base.OnBodyCreated();

        // 着装，避免方向问题，必须先着装
        StudioData.ChangePlayerPosition(StudioData.StudioState);

        // 设置观众层
        StudioData.SetAllGuestLayer();

        // RoleTitle may be null, so the title is toggled only when one exists.
        if (OwnerPlayer.RoleTitle != null)
        {
            OwnerPlayer.RoleTitle.EnableTitle(StudioData.m_ShowTitle);
        }

        // The greeting clip is added only when the studio animations have been loaded.
        if (LoveDance.Client.Loader.AnimationLoader.StudioAniExist)
        {
            // 添加Hello动作
            if (OwnerPlayer.RoleAttr.IsBoy)
            {
                OwnerAni.AddClip(LoveDance.Client.Loader.AnimationLoader.GetAnimationClip(LoveDance.Client.Loader.AnimationLoader.HelloBoy), Hello);
            }
            else
            {
                OwnerAni.AddClip(LoveDance.Client.Loader.AnimationLoader.GetAnimationClip(LoveDance.Client.Loader.AnimationLoader.HelloGirl), Hello);
            }

            OwnerAni[Hello].wrapMode = WrapMode.Once;
            OwnerAni[Hello].layer = (int)LoveDance.Client.Common.AniLayer.LAYER_INTERACT;
            // Weight starts at 0 on the interact layer, so adding the clip does not by itself
            // change the pose.
            OwnerAni[Hello].weight = 0.0f;

            // 如果不是当前玩家播放Hello动作
            if (!LoveDance.Client.Logic.CommonLogicData.IsMainPlayer(OwnerPlayer.RoleAttr.RoleID))
            {
                // Only other players queue the greeting; the main player does not greet itself.
                OwnerAni.CrossFadeQueued(Hello);
            }

            // 如果已经进入表演状态，则返回
            if (StudioData.m_StudioBegin)
            {
                StudioData.ReturnToStudio();
            }
        }
    }

    /// <summary>
    /// While the Mall UI is showing, the plain stand clip is used even when a transform idle
    /// animation is needed.
    /// </summary>
    public override void AddWalkAnimation()
    {
        if (IsNeedTransIdleAni() && !UIMgr.IsUIShowing(LoveDance.Client.Common.UIFlag.UI_Mall))
        {
            UseTransformAnimation();
        }
        else
        {
            if (OwnerPlayer.RoleAttr.IsBoy)
            {
                OwnerAni.AddClip(LoveDance.Client.Loader.AnimationLoader.GetAnimationClip(LoveDance.Client.Loader.AnimationLoader.StandRoomBoy_A), LoveDance.Client.Common.AniMoveState.Stand.ToString());
            }
            else
            {
                OwnerAni.AddClip(LoveDance.Client.Loader.AnimationLoader.GetAnimationClip(LoveDance.Client.Loader.AnimationLoader.StandRoomGirl_A), LoveDance.Client.Common.AniMoveState.Stand.ToString());
            }

            // The stand clip loops on the move layer at full weight. Only the main player
            // cross-fades to it here; other players just have it registered.
            OwnerAni[LoveDance.Client.Common.AniMoveState.Stand.ToString()].wrapMode = WrapMode.Loop;
            OwnerAni[LoveDance.Client.Common.AniMoveState.Stand.ToString()].layer = (int)LoveDance.Client.Common.AniLayer.LAYER_MOVE;
            OwnerAni[LoveDance.Client.Common.AniMoveState.Stand.ToString()].weight = 1.0f;

            if (LoveDance.Client.Logic.CommonLogicData.IsMainPlayer(OwnerPlayer.RoleAttr.RoleID))
            {
                OwnerAni.CrossFade(LoveDance.Client.Common.AniMoveState.Stand.ToString());
            }
        }
    }

    public override void RemoveWalkAnimation()
    {
        base.RemoveWalkAnimation();

        if (OwnerAni != null)
        {
            // Stop() halts every clip, not only the stand clip, before the stand clip is
            // destroyed.
            OwnerAni.Stop();
            DestroyClip(OwnerAni, LoveDance.Client.Common.AniMoveState.Stand.ToString());
        }
    }

    public override void BeRemoved()
    {
        base.BeRemoved();

        if (OwnerAni != null)
        {
            OwnerAni.Stop();
            DestroyClip(OwnerAni, Hello);
        }

        RemoveIndividualAnimation();
        RemoveGroupAnimation();

        // 去掉拖拽组件
        RemoveDragScript();
    }

    public void AddIndividualAnimation()
    {
        // The directory is chosen by the main player's sex, not by this owner's sex. The same
        // string serves as both the loader path and the clip key.
        List<string> AniNameList = LoveDance.Client.Data.StaticData.StudioInfoMgr.GetSingleActionList();

        for (int i = 0; i < AniNameList.Count; i++)
        {
            string directory;
            directory = LoveDance.Client.Logic.CommonLogicData.MainPlayer.RoleAttr.IsBoy ? LoveDance.Client.Loader.AnimationLoader.StudioSingleBoy : LoveDance.Client.Loader.AnimationLoader.StudioSingleGirl;
            string name = directory + AniNameList[i];
            AddAnimation(name, name, StudioActionType.Individual);
        }
    }

    /// <summary>
    /// groupActionId selects a row of group action data, and the player's slot selects which of
    /// that row's clips to use.
    /// </summary>
    public void AddGroupAnimation(int groupActionId, StudioPlayerInfo playerInfo, LoveDance.Client.Common.StudioType studioType)
    {
        LoveDance.Client.Common.Sex_Type sex = StudioData.GetPlayerSexType(playerInfo.m_Player);

        string directory;
        directory = sex == LoveDance.Client.Common.Sex_Type.Male ? LoveDance.Client.Loader.AnimationLoader.StudioMultiBoy : LoveDance.Client.Loader.AnimationLoader.StudioMultiGirl;
        string motionName = string.Empty;

        if (studioType == LoveDance.Client.Common.StudioType.Lover)
        {
            // In Lover mode the slot comes from sex alone: male maps to 0 and female to 1, and
            // m_Position is ignored.
            int pos = sex == LoveDance.Client.Common.Sex_Type.Male ? 0 : 1;   // 情侣舞男为标准，标准位置为0
            motionName = directory + GetGroupClipNameByPos((uint)groupActionId, (byte)pos);
        }
        else
        {
            motionName = directory + GetGroupClipNameByPos((uint)groupActionId, playerInfo.m_Position);
        }
        AddAnimation(motionName, motionName, StudioActionType.Group);
    }

    /// <summary>
    /// Plays the solo clip at actionIndex and advances the caller's index, wrapping to 0 after the
    /// last clip. Example with 3 clips: an index of 2 plays the third clip, becomes 3, and is reset
    /// to 0.
    /// </summary>
    public void PlayNextAnimation(ref byte actionIndex)
    {
        List<string> AniList = m_IndividualClips;
        if (AniList != null && AniList.Count > 0 && actionIndex >= 0 && actionIndex < AniList.Count)
        {
            string name = AniList[actionIndex];
            // A name whose clip failed to load is still in the list, so it is skipped here but
            // still uses up an index.
            if (OwnerAni != null && !string.IsNullOrEmpty(name) && OwnerAni.GetClip(name))
            {
                OwnerAni.CrossFade(name, 0.3f, PlayMode.StopAll);
            }
            actionIndex++;
        }
        else
        {
            // An out-of-range index only logs a warning. The wrap check below still resets it when
            // it is at or past the end.
            UnityEngine.Debug.LogWarning("Illegal animation clip to play,actionIndex=" + actionIndex);
        }

        // 当前播放的动作是最后一个动作，重置ActionIndex
        if (actionIndex >= AniList.Count)
        {
            actionIndex = 0;
        }

        // 修正碰撞体的位置，确保碰撞体的中线在ModelRoot的原点
        StartCoroutine(FixedColliderPos());
    }

    /// <summary>
    /// Builds the clip name the same way AddGroupAnimation does, so it matches a clip registered
    /// there. Here index is a group action id, not a position in m_GroupClips.
    /// </summary>
    public void PlayerGroupAnimation(int index, StudioPlayerInfo playerInfo, LoveDance.Client.Common.StudioType studioType)
    {
        LoveDance.Client.Common.Sex_Type sex = StudioData.GetPlayerSexType(playerInfo.m_Player);

        string directory;
        directory = sex == LoveDance.Client.Common.Sex_Type.Male ? LoveDance.Client.Loader.AnimationLoader.StudioMultiBoy : LoveDance.Client.Loader.AnimationLoader.StudioMultiGirl;
        string name = string.Empty;

        if (studioType == LoveDance.Client.Common.StudioType.Lover)
        {
            int pos = sex == LoveDance.Client.Common.Sex_Type.Male ? 0 : 1;
            name = directory + GetGroupClipNameByPos((uint)index, (byte)pos);
        }
        else
        {
            name = directory + GetGroupClipNameByPos((uint)index, playerInfo.m_Position);
        }
        if (OwnerAni != null)
        {
            // The stand cross-fade is issued first. The group clip's StopAll cross-fade then
            // follows at once and becomes the clip that fades in.
            OwnerAni.CrossFade(LoveDance.Client.Common.AniMoveState.Stand.ToString(), 0.3f, PlayMode.StopAll);
            OwnerAni.CrossFade(name, 0.3f, PlayMode.StopAll);
        }

        // 修正碰撞体的位置，确保碰撞体的中线在ModelRoot的原点
        StartCoroutine(FixedColliderPos());
    }

    public void PlayerDefaultAnimation()
    {
        if (OwnerAni != null)
        {
            OwnerAni.CrossFade(LoveDance.Client.Common.AniMoveState.Stand.ToString(), 0.3f, PlayMode.StopAll);
        }

        // 修正碰撞体的位置，确保碰撞体的中线在ModelRoot的原点
        StartCoroutine(FixedColliderPos());
    }

    /// <summary>
    /// Slot ids 0 to 3 map to m_Pos1Ani through m_Pos4Ani. Any other id, or an unknown action id,
    /// returns an empty string, which leaves the caller's name as the bare directory.
    /// </summary>
    private string GetGroupClipNameByPos(uint index, byte posId)
    {
        string motionName = string.Empty;
        LoveDance.Client.Data.Studio.CStudioGroupActionInfo actionInfo = LoveDance.Client.Data.StaticData.StudioInfoMgr.GetGroupActionInfoByID(index);
        if (actionInfo != null)
        {
            if (posId == 0)
            {
                motionName = actionInfo.m_Pos1Ani;
            }
            else if (posId == 1)
            {
                motionName = actionInfo.m_Pos2Ani;
            }
            else if (posId == 2)
            {
                motionName = actionInfo.m_Pos3Ani;
            }
            else if (posId == 3)
            {
                motionName = actionInfo.m_Pos4Ani;
            }
        }
        return motionName;
    }

    /// <summary>
    /// If OwnerAni is null, nothing is stopped and the list is not cleared.
    /// </summary>
    public void RemoveIndividualAnimation()
    {
        if (OwnerAni != null)
        {
            int AniLength = m_IndividualClips.Count;
            for (int i = 0; i < AniLength; i++)
            {
                string name = m_IndividualClips[i];
                if (OwnerAni.IsPlaying(name))
                {
                    OwnerAni.Stop(name);
                }
                DestroyClip(OwnerAni, name);
            }

            m_IndividualClips.Clear();
        }
    }

    public void RemoveGroupAnimation()
    {
        if (OwnerAni != null)
        {
            int AniLength = m_GroupClips.Count;
            for (int i = 0; i < AniLength; i++)
            {
                string name = m_GroupClips[i];
                if (OwnerAni.IsPlaying(name))
                {
                    OwnerAni.Stop(name);
                }
                DestroyClip(OwnerAni, name);
            }

            m_GroupClips.Clear();
        }
    }

    /// <summary>
    /// The name is recorded even when the clip fails to load. This lets later removal and indexing
    /// treat every requested action the same way.
    /// </summary>
    private void AddAnimation(string aniName, string clipName, StudioActionType actionType)
    {
        if (OwnerAni != null)
        {
            AnimationClip clip = LoveDance.Client.Loader.AnimationLoader.GetAnimationClip(aniName);
            if (clip != null)
            {
                OwnerAni.AddClip(clip, clipName);
                // Dance clips play once on the move layer at full weight, so they replace the
                // stand loop while they run.
                OwnerAni[clipName].wrapMode = WrapMode.Once;
                OwnerAni[clipName].layer = (int)LoveDance.Client.Common.AniLayer.LAYER_MOVE;
                OwnerAni[clipName].weight = 1.0f;
            }

            // 在播放动作之前可以预加载动画文件，主要是针对动作列表中的动作
            if (actionType == StudioActionType.Individual)
            {
                m_IndividualClips.Add(clipName);
            }
            else if (actionType == StudioActionType.Group)
            {
                m_GroupClips.Add(clipName);
            }
        }
    }
    
    private void AddDragScript()
    {
        GameObject me = OwnerPlayer.gameObject;

        // The collider sits on its own child object at the owner's origin. This lets
        // RemoveDragScript destroy it, together with the drag component, in one call.
        GameObject newCube = new GameObject();
        // 设置CapsleCollider的ction,Radius,Height
        // 修正碰撞体的位置，确保碰撞体的中线在ModelRoot的原点
        newCube.transform.parent = me.transform;
        newCube.transform.localPosition = Vector3.zero;
        newCube.transform.localScale = Vector3.one;
        newCube.layer = (int)LoveDance.Client.Common.MouseEventLayer.Unity_Character;

        m_CapsuleCollider = newCube.AddComponent<CapsuleCollider>();
        // With direction 1 (the Y axis), a centre at y 1 and a height of 2.2, the capsule spans y
        // from -0.1 to 2.1 around the body.
        m_CapsuleCollider.center = new Vector3(0.0f, 1.0f, 0.0f);
        m_CapsuleCollider.radius = 0.25f;
        m_CapsuleCollider.height = 2.2f;
        m_CapsuleCollider.direction = 1;

        newCube.AddComponent<Studio_PlayerDragItem>();
    }

    private void RemoveDragScript()
    {
        GameObject me = OwnerPlayer.gameObject;
        if (me != null && m_CapsuleCollider != null)
        {
            // This destroys the whole child object, which also removes the Studio_PlayerDragItem
            // component added with the collider.
            Destroy(m_CapsuleCollider.gameObject);
        }
        m_CapsuleCollider = null;
    }

    private IEnumerator FixedColliderPos()
    {
        // Yielding a plain value makes Unity resume the coroutine on the next frame, after the new
        // animation has moved the bones.
        yield return 2;  // Animation在下一帧才被瞬时改变，需等待后获取值才有效

        Vector3 pos = m_CapsuleCollider.center;
        NewPlayer gtNewPlayer = (NewPlayer)OwnerPlayer;
        // The centre's x is set to the negative of the root bone's local x. A root bone at x 0.3
        // puts the centre at -0.3, while y and z keep their values.
        pos.x = -1 * gtNewPlayer.RoleBone.m_RootBone.localPosition.x;
        m_CapsuleCollider.center = pos;
    }

}
