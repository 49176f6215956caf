/*
 * Plays a chain of tracks while the divorce screen is open. PlayNext releases the current track,
 * asks DivorceData for the next name, and starts a coroutine that loads it with MusicLoader, waits
 * until the clip is ready, and plays it. Update starts the next track once a clip has finished
 * playing. ReleaseMusic stops playback, releases the loader and destroys the clip; an empty next
 * name ends the chain.
 */
using LoveDance.Client.Loader;
using System.Collections;
using UnityEngine;

public class DivorceUI_Music : MonoBehaviour
{
    private AudioSource         m_DivorceAudio = null;

    private MusicLoader         m_MusicLoader = null;

    // Use this for initialization
    private void Start ()
    {
        // The AudioSource is created in Start, which runs before the first Update that reads it.
        m_DivorceAudio = gameObject.AddComponent<AudioSource>();
        m_DivorceAudio.hideFlags = HideFlags.HideAndDontSave;
        // Looping is off so that the end of a clip shows up in Update as "clip set but not
        // playing".
        m_DivorceAudio.loop = false;
    }

    // Update is called once per frame
    private void Update ()
    {
        // The clip is only assigned once loaded and is nulled by ReleaseMusic, so a stopped or
        // still-loading track does not trigger the advance.
        if (m_DivorceAudio.clip != null && !m_DivorceAudio.isPlaying)
        {
            m_DivorceAudio.Stop();
            PlayNext();
        }
    }

    //! 关闭窗口时停止播放、释放音乐
    private void OnDestroy()
    {
        StopAllCoroutines();
        ReleaseMusic();
    }

    //! 播放离婚界面音乐
    public void PlayDivorceMusic()
    {
        PlayNext();
    }

    //! 停止播放、释放音乐
    public void StopDivorceMusic()
    {
        ReleaseMusic();
    }

    //! 播放下一首
    private void PlayNext()
    {
        ReleaseMusic();
        string musicName = DivorceData.GetNextMusicName();
        if (!string.IsNullOrEmpty(musicName))
        {
            StartCoroutine(PlayMusic(musicName));
        }
    }

    //! 播放离婚界面音乐
    private IEnumerator PlayMusic(string music)
    {
        m_MusicLoader = new MusicLoader(music, GlobalValue.s_AudioExtensionType, GlobalValue.s_AudioType);
        // The loader's enumerator is stepped once per frame instead of being yielded to Unity.
        IEnumerator itor = m_MusicLoader.LoadMusicSync(false);
        while (itor.MoveNext())
        {
            yield return null;
        }
        if (m_MusicLoader != null)
        {
            // A null audioClip ends the wait and is assigned as null, so Update will not advance
            // from it.
            while (m_MusicLoader.audioClip != null && !m_MusicLoader.audioClip.isReadyToPlay)
            {
                yield return null;
            }

            m_DivorceAudio.clip = m_MusicLoader.audioClip;
            m_DivorceAudio.Play();
        }
        else
        {
            ReleaseMusic();
        }
    }

    //! 释放音乐
    private void ReleaseMusic()
    {
        if (m_DivorceAudio != null)
        {
            m_DivorceAudio.Stop();
            if (m_MusicLoader != null)
            {
                m_MusicLoader.Realease();
                m_MusicLoader = null;
            }

            if (m_DivorceAudio.clip != null)
            {
                // Each track's clip is destroyed on release, since every track is loaded afresh.
                GameObject.Destroy(m_DivorceAudio.clip);
                m_DivorceAudio.clip = null;
            }
        }
    }
}
