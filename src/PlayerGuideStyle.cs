/*
 * Plays a guide character's animations and stage effects, driven by the owner player's body and
 * animation component. Once the body exists, OnBodyCreated adds a looping start-dance clip and
 * one-shot hello and miss clips, attaches the default stage effect and gathers the child PlayMaker
 * state machines used for effects. OnBonusEffect sends each bonus level to those machines as an
 * event, OnPlayerMiss plays the miss clip, and OnShowDance queues a chain of dance clips and sets
 * an event near the end of the last one. BeRemoved stops playback and destroys every clip added
 * here, using m_AniStateList to find the dance clips.
 */
using LoveDance.Client.Common;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic;
using System.Collections.Generic;
using UnityEngine;

public class PlayerGuideStyle : PlayerStyle
{
    /// <summary>
    /// Filled by CollectDancePlayMaker and read by OnBonusEffect, which sends PlayEffect_ and
    /// StopEffect events to these machines.
    /// </summary>
    private List<PlayMakerFSM> m_DanceEffectPlayMakerFsm = new List<PlayMakerFSM>();

    /// <summary>
    /// The last level passed to OnBonusEffect, kept so a stop is sent only on a change from a
    /// nonzero level to zero.
    /// </summary>
    private ContinuousBeatBonus m_CurrentEffectLv;

    /// <summary>
    /// Speed factor 80 / DefaultBpm, which is 80 / 120 ≈ 0.667. It is applied to the start loop and
    /// multiplied into each dance clip's speed.
    /// </summary>
    private float m_fAniScale;

    /// <summary>
    /// The states whose clips OnShowDance added, so that BeRemoved can destroy those clips by name.
    /// </summary>
    private List<AniState> m_AniStateList = new List<AniState>();

    public override PlayerStyleType StyleType
    {
        get
        {
            return PlayerStyleType.Guide;
        }
    }
    public override PlayerMoveType StyleMoveType
    {
        get
        {
            return PlayerMoveType.Walk;
        }
    }
    public override bool NeedChatBubble
    {
        get
        {
            return false;
        }
    }
    public static int DefaultBpm
    {
        get
        {
            return 120;
        }
    }

    /// <summary>
    /// Hello, Miss and DanceStart are the clip names used as keys on OwnerAni.
    /// </summary>
    private string Hello
    {
        get
        {
            return "Hello";
        }
    }

    private string Miss
    {
        get
        {
            return "Miss";
        }
    }

    private string DanceStart
    {
        get
        {
            return "Start";
        }
    }

    public override void OnAwake()
    {
        // If the body is already built when the style wakes, setup runs now; otherwise it waits
        // for a later OnBodyCreated call.
        if (OwnerPlayer.BodyCreated)
        {
            this.OnBodyCreated();
        }
    }

    private void CollectDancePlayMaker()
    {
        // Without the includeInactive argument, Unity returns components on active objects only,
        // so machines on inactive children are not collected.
        PlayMakerFSM[] componentsInChildren = base.gameObject.GetComponentsInChildren<PlayMakerFSM>();
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            PlayMakerFSM playMakerFSM = componentsInChildren[i];
            if (playMakerFSM != null)
            {
                // This is a substring match, so any machine whose name contains the marker counts
                // as a dance-effect machine.
                if (playMakerFSM.FsmName.Contains("_JieDuanTeXiao"))
                {
                    m_DanceEffectPlayMakerFsm.Add(playMakerFSM);
                }
            }
            else
            {
                Debug.LogError("PlayerGuideStyle CollectDancePlayMaker failed.PlayMakerFSM can not be null.");
            }
        }
    }

    public override void OnBodyCreated()
    {
        base.OnBodyCreated();
        // For example, with DefaultBpm at 120 the factor is 80 / 120 ≈ 0.667, so clips play at two
        // thirds of their authored speed.
        m_fAniScale = 80f / (float)DefaultBpm;
        if (AnimationLoader.GuideAniExist)
        {
            OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StartDance), DanceStart);
            OwnerAni[DanceStart].wrapMode = WrapMode.Loop;
            OwnerAni[DanceStart].speed = m_fAniScale;
            // The loop sits on layer 2 with zero weight, below the hello and miss clips on layer
            // 3; the CrossFade below fades it in.
            OwnerAni[DanceStart].layer = 2;
            OwnerAni[DanceStart].weight = 0f;
            if (OwnerPlayer.RoleAttr.IsBoy)
            {
                OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.HelloBoy), Hello);
                OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.MissBoy), Miss);
            }
            else
            {
                OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.HelloGirl), Hello);
                OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.MissGirl), Miss);
            }
            OwnerAni[Hello].wrapMode = WrapMode.Once;
            OwnerAni[Hello].layer = 3;
            OwnerAni[Hello].weight = 1f;
            OwnerAni[Miss].wrapMode = WrapMode.Once;
            OwnerAni[Miss].layer = 3;
            OwnerAni[Miss].weight = 1f;
            // Starts the loop. Other players then queue Hello, so they greet once; the main player
            // skips the greeting.
            OwnerAni.CrossFade(DanceStart);
            if (!CommonLogicData.IsMainPlayer(OwnerPlayer.RoleAttr.RoleID))
            {
                OwnerAni.CrossFadeQueued(Hello);
            }
        }
        // This runs even when the guide clips don't exist, so the stage effect and the effect
        // machines are set up either way.
        OwnerPlayer.AttachDefaultEffectForStage();
        CollectDancePlayMaker();
    }

    private void OnBonusEffect(ContinuousBeatBonus beatBonus)
    {
        // A positive level sends "PlayEffect_" plus the enum member's name to every machine, so
        // each machine needs an event with that exact name.
        if (beatBonus > 0)
        {
            for (int i = m_DanceEffectPlayMakerFsm.Count, j = 0; j < i; j++)
            {
                PlayMakerFSM playMakerFSM = m_DanceEffectPlayMakerFsm[j];
                if (playMakerFSM != null)
                {
                    playMakerFSM.SendEvent("PlayEffect_" + beatBonus.ToString());
                }
                else
                {
                    Debug.LogError("PlayerGuideStyle OnBonusEffect failed.PlayMakerFSM can not be null.");
                }
            }
        }
        else if (m_CurrentEffectLv != 0)
        {
            for (int i = m_DanceEffectPlayMakerFsm.Count, k = 0; k < i; k++)
            {
                PlayMakerFSM playMakerFSM = m_DanceEffectPlayMakerFsm[k];
                if (playMakerFSM != null)
                {
                    playMakerFSM.SendEvent("StopEffect");
                }
                else
                {
                    Debug.LogError("PlayerGuideStyle OnBonusEffect failed.PlayMakerFSM can not be null.");
                }
            }
            CAniEventNoticer component = OwnerPlayer.RoleBody.GetComponent<CAniEventNoticer>();
            if (component != null)
            {
                Object.Destroy(component);
            }
        }
        // Stored after the handling, so the next call compares against this level.
        m_CurrentEffectLv = beatBonus;
    }

    private void OnPlayerMiss()
    {
        OwnerAni.CrossFade(Miss);
    }

    private void OnShowDance(GameObject go)
    {
        CAniEventNoticer cAniEventNoticer = OwnerPlayer.RoleBody.GetComponent<CAniEventNoticer>();
        if (cAniEventNoticer == null)
        {
            cAniEventNoticer = OwnerPlayer.RoleBody.AddComponent<CAniEventNoticer>();
        }
        if (AnimationLoader.DanceAniSequence != null)
        {
            // The loop stops before the last entry, so that entry never gets a clip. For example,
            // a sequence of 5 names adds indices 0 to 3, and index 3 gets the finish event.
            for (int i = 0; i < AnimationLoader.DanceAniSequence.Count - 1; i++)
            {
                string name = AnimationLoader.DanceAniSequence[i];
                // Names with no AniState are skipped. If the entry at Count - 2 is skipped, no
                // finish event is set.
                if (!AnimationLoader.s_AniStates.ContainsKey(name))
                {
                    continue;
                }
                AniState aniState = AnimationLoader.s_AniStates[name];
                float num = aniState.Speed * m_fAniScale;
                string motion = aniState.Motion;
                AnimationClip animationClip = AnimationLoader.GetAnimationClip(motion);
                OwnerAni.AddClip(animationClip, name);
                // Because of the && order, Bind is called only for the last handled clip, and the
                // event is added only if Bind returns true.
                if (i == AnimationLoader.DanceAniSequence.Count - 2 && cAniEventNoticer.Bind(OwnerAni, go))
                {
                    AnimationEvent animationEvent = new AnimationEvent();
                    // Fires 0.1 seconds of clip time before the clip's end.
                    animationEvent.time = animationClip.length - 0.1f;
                    if (CommonLogicData.IsMainPlayer(OwnerPlayer.RoleAttr.RoleID))
                    {
                        animationEvent.functionName = "PlayerFinishShowDance";
                    }
                    else
                    {
                        animationEvent.functionName = "NpcFinishShowDance";
                    }
                    // The event is registered under the clip's motion name, not under the state
                    // name the clip was added as.
                    cAniEventNoticer.AddAniEvent(motion, animationEvent);
                }
                // For example, an AniState speed of 1.5 times 0.667 gives a playback speed of 1.0.
                OwnerAni[name].speed = num;
                OwnerAni[name].wrapMode = WrapMode.Once;
                OwnerAni[name].weight = 1f;
                // Layer 4 is above hello and miss (layer 3), so the queued dance clips take
                // priority over them.
                OwnerAni[name].layer = 4;
                OwnerAni.CrossFadeQueued(name);
                m_AniStateList.Add(aniState);
            }
        }
    }

    public override void BeRemoved()
    {
        // With no animation component, nothing is removed and the stage effect is not detached.
        if (OwnerAni != null)
        {
            OwnerAni.Stop();
            DestroyClip(OwnerAni, DanceStart);
            DestroyClip(OwnerAni, Hello);
            DestroyClip(OwnerAni, Miss);
            // Dance clips are destroyed under the state names they were added with in OnShowDance.
            for (int i = m_AniStateList.Count, j = 0; j < i; j++)
            {
                AniState aniState = m_AniStateList[j];
                if (aniState != null)
                {
                    string name = aniState.Name;
                    DestroyClip(OwnerAni, name);
                }
                else
                {
                    Debug.LogError("PlayerGuideStyle BeRemoved failed.AniState can not be null.");
                }
            }
            OwnerPlayer.DettachDefaultEffectForStage();
        }
    }
}
