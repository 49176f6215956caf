/*
 * Plays the teaching match's music and stages its dances. It owns an added AudioSource fed by a
 * MusicLoader, points the scene camera at whichever dancer is performing, and moves the main
 * player aside while the NPC dances. GuideOsuUI_Control drives it: it starts the music when its
 * window shows, calls NpcShowDance and StartMatch from its dialogue steps, and calls ReleaseMusic
 * on leaving. Both finish handlers hand control back by setting that control's dialogue index. The
 * static Instance points at the live component between Awake and OnDestroy.
 */
using LoveDance.Client.Loader;
using LoveDance.Client.Logic;
using LoveDance.Client.Common;
using LoveDance.Client.Network.SystemSetting;
using System.Collections;
using UnityEngine;

/// <summary>
/// 新手引导比赛
/// </summary>
public class GuideOsuMatch : MonoBehaviour
{
	//按键提示控制
	[SerializeField] private GuideOsuUI_Control m_Control;

	//比赛控制
	[SerializeField] private GuideOsuAnimation m_GuideAni;

	/// <summary>
	/// Created in Awake rather than serialized, so Update and the music methods rely on Awake
	/// having run first.
	/// </summary>
	private AudioSource m_Audio;

	private MusicLoader m_MusicLoader;

    private static GuideOsuMatch m_GuideOsuMatch = null;

    public static GuideOsuMatch Instance
    {
        get { return m_GuideOsuMatch; }
    }

    void Awake()
    {
        m_GuideOsuMatch = this;
        InitGuideAudioSource();
        // Starts with the camera unfocused; SetCamera does nothing when no CSceneBehaviour is
        // current.
        SetCamera(null);
    }

    private void OnDestroy()
    {
        // Clears the static reference so Instance returns null once this component is gone.
        m_GuideOsuMatch = null;
    }

    void Update()
    {
        //检测到播放时间超过165s，就设为0s
        if(m_Audio.clip != null && m_Audio.isPlaying && m_Audio.time > 165.0f)
        {
            m_Audio.Play();
        }
    }

    private void InitGuideAudioSource()
    {
        m_Audio = gameObject.AddComponent<AudioSource>();
        // Hidden in the hierarchy and inspector, and never saved with the scene.
        m_Audio.hideFlags = HideFlags.HideAndDontSave;
        m_Audio.volume = 1f;
        m_Audio.pitch = 1f;
    }

    private void SetCamera(Transform trans)
    {
        if(CSceneBehaviour.Current != null)
        {
            // A null transform means clear the focus; any other transform becomes the focus
            // target.
            if(trans != null)
            {
                CSceneBehaviour.Current.CameraInFocus(trans);
            }
            else
            {
                CSceneBehaviour.Current.CameraNoFocus();
            }
        }
    }

    void NpcFinishShowDance(AnimationEvent aniEvent)
    {
        // Removes the Lv5 bonus effect that NpcShowDance put on the NPC.
        CommonLogicData.NpcPlayer.SendMessage("OnBonusEffect", ContinuousBeatBonus.None, SendMessageOptions.DontRequireReceiver);
        SetCamera(null);
        PlayerBase m_mainPlayer = CommonLogicData.MainPlayer;
        if (m_mainPlayer != null)
        {
            // Puts the player back at (-1, 0, -1) from the (-3, 0, -1) spot that NpcShowDance
            // moved it to.
            m_mainPlayer.transform.localPosition = new Vector3(-1, 0, -1);
        }
        else
        {
            Debug.LogError("GuideOsuMatch NpcFinishShowDance, PlayerBase can not be null.");
        }
        m_Control.SetDescripIndex(2);
    }

    void PlayerFinishShowDance(AnimationEvent aniEvent)
    {
        PlayerBase mainPlayerBase = CommonLogicData.MainPlayer;
        if (mainPlayerBase != null)
        {
            mainPlayerBase.SendMessage("OnBonusEffect", ContinuousBeatBonus.None, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            Debug.LogError("GuideOsuMatch PlayerFinishShowDance, PlayerBase can not be null.");
        }
        SetCamera(null);
        // SetDescripIndex remaps index 0 by round: after round 1 it becomes 8, and after round 2
        // it becomes 11.
        m_Control.SetDescripIndex(0);
    }

    public IEnumerator PlayGuideMusic()
    {
        m_MusicLoader = new MusicLoader(SystemManager.SysMgr.m_GuideMusic, GlobalValue.s_AudioExtensionType, GlobalValue.s_AudioType);
        // Runs the loader's iterator to completion, yielding one frame per step.
        IEnumerator itor = m_MusicLoader.LoadMusicSync(false);
        while (itor.MoveNext())
        {
            yield return null;
        }
        // Only ReleaseMusic sets m_MusicLoader to null, so this branch is taken when the music was
        // released while loading was still in progress.
        if (m_MusicLoader != null)
        {
            // A null clip ends the wait at once and leaves the source without a clip, so Update
            // never loops it.
            while (m_MusicLoader.audioClip != null && m_MusicLoader.audioClip.isReadyToPlay == false)
            {
                yield return null;
            }
            m_Audio.clip = m_MusicLoader.audioClip;
            m_Audio.Play();
        }
        else
        {
            ReleaseMusic();
        }
    }

    public void ReleaseMusic()
    {
        // Stops the source before its clip is destroyed. This can run more than once, because the
        // loader and clip steps each check for null first.
        m_Audio.Stop();
        if (m_MusicLoader != null)
        {
            m_MusicLoader.Realease();
            m_MusicLoader = null;
        }
        if (m_Audio.clip != null)
        {
            Destroy(m_Audio.clip);
            m_Audio.clip = null;
        }
    }

    public void StartMatch(byte round)
    {
        PlayerBase mainPlayerBase = CommonLogicData.MainPlayer;
        if (mainPlayerBase != null)
        {
            SetCamera(mainPlayerBase.transform);
        }
        else
        {
            Debug.LogError("GuideOsuMatch StartMatch, PlayerBase can not be null.");
        }
        // The round, 1 or 2 when called from GuideOsuUI_Control, is passed straight to m_GuideAni.
        m_GuideAni.StartRound(round);
    }

    public void NpcShowDance()
    {
        SetCamera(CommonLogicData.NpcPlayer.transform);
        PlayerBase mainPlayerBase = CommonLogicData.MainPlayer;
        if (mainPlayerBase != null)
        {
            // Moves the main player aside to (-3, 0, -1); NpcFinishShowDance returns it to (-1, 0,
            // -1).
            mainPlayerBase.transform.localPosition = new Vector3(-3, 0, -1);
        }
        else
        {
            Debug.LogError("GuideOsuMatch NpcShowDance, PlayerBase can not be null.");
        }
        CommonLogicData.NpcPlayer.SendMessage("OnBonusEffect", ContinuousBeatBonus.Lv5, SendMessageOptions.DontRequireReceiver);
        // Passes this object as the argument. DontRequireReceiver stops SendMessage from logging
        // an error when nothing on the NPC handles the message.
        CommonLogicData.NpcPlayer.SendMessage("OnShowDance", gameObject, SendMessageOptions.DontRequireReceiver);
    }

    public void PlayerShowDance()
    {
        PlayerBase mainPlayerBase = CommonLogicData.MainPlayer;
        if (mainPlayerBase != null)
        {
            mainPlayerBase.SendMessage("OnBonusEffect", ContinuousBeatBonus.Lv5, SendMessageOptions.DontRequireReceiver);
            mainPlayerBase.SendMessage("OnShowDance", gameObject, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            Debug.LogError("GuideOsuMatch PlayerShowDance, PlayerBase can not be null.");
        }
    }
}
