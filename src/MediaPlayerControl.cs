/*
 * Plays the background song list as one lazily created player that outlives scene loads.
 * AttachMedia parents it under a window's dock and starts a song when none is set. PlayNext
 * cancels any unfinished load, releases the current song and loads the next over several frames.
 * Update then moves on when a song ends, while m_bPaused keeps a song held by Pause from counting
 * as ended.
 */
using System.Collections;
using LoveDance.Client.Loader;
using LoveDance.Client.Network.Music;
using UnityEngine;

/// <summary>
/// The player of the background songs (MediaPlayerData's list) under the windows of the world and
/// the rooms: AttachMedia puts it in a window's dock and starts the songs, one after another;
/// StopMusic stops and lets go of the song, Pause and Resume hold it (while the chat records a voice).
/// </summary>
public class MediaPlayerControl : MonoBehaviour
{
    private static MediaPlayerControl s_Player = null;

    private AudioSource m_Audio = null;
    private MusicLoader m_MusicLoader = null;
    private bool m_bPaused = false;

    /// <summary>
    /// Awake runs inside AddComponent, so m_Audio exists before any caller reads it.
    /// </summary>
    private static MediaPlayerControl Player
    {
        get
        {
            if (s_Player == null)
            {
                GameObject go = new GameObject("MediaPlayer");
                DontDestroyOnLoad(go);
                s_Player = go.AddComponent<MediaPlayerControl>();
            }
            return s_Player;
        }
    }

    public static void AttachMedia(Transform dock)
    {
        MediaPlayerControl player = Player;
        player.transform.parent = dock;
        // While a song is still loading the clip is null, so attaching again drops that load and
        // starts the next song.
        if (player.m_Audio.clip == null)
        {
            player.PlayNext();
        }
    }

    public static void DettachMedia()
    {
        if (s_Player != null)
        {
            // Once it is a root object again, destroying the dock no longer destroys the player.
            s_Player.transform.parent = null;
        }
    }

    public static void StartMusic()
    {
        Player.PlayNext();
    }

    public static void StopMusic()
    {
        if (s_Player != null)
        {
            s_Player.StopAllCoroutines();
            s_Player.ReleaseMusic();
        }
    }

    public static void Pause()
    {
        // Only a song that is actually playing is paused, so Resume cannot start a stopped or
        // unloaded clip.
        if (s_Player != null && s_Player.m_Audio.isPlaying)
        {
            s_Player.m_Audio.Pause();
            s_Player.m_bPaused = true;
        }
    }

    public static void Resume()
    {
        if (s_Player != null && s_Player.m_bPaused)
        {
            s_Player.m_bPaused = false;
            s_Player.m_Audio.Play();
        }
    }

    private void Awake()
    {
        m_Audio = gameObject.AddComponent<AudioSource>();
        m_Audio.loop = false;
    }

    private void Update()
    {
        // The song ended by itself: the next one follows.
        if (m_Audio.clip != null && !m_Audio.isPlaying && !m_bPaused)
        {
            PlayNext();
        }
    }

    private void PlayNext()
    {
        // Stopping the coroutines first keeps an older load from setting its clip after the new
        // song starts.
        StopAllCoroutines();
        ReleaseMusic();
        // When Next gives null, the clip stays null and Update stays idle until StartMusic or
        // AttachMedia.
        CMusicInfo music = MediaPlayerData.Next();
        if (music != null)
        {
            StartCoroutine(PlayMusic(music.m_strFileName));
        }
    }

    private IEnumerator PlayMusic(string fileName)
    {
        m_MusicLoader = new MusicLoader(fileName, GlobalValue.s_AudioExtensionType, GlobalValue.s_AudioType);
        IEnumerator itor = m_MusicLoader.LoadMusicSync(false);
        // The loader's steps run one per frame instead of blocking a frame.
        while (itor.MoveNext())
        {
            yield return null;
        }
        while (m_MusicLoader.audioClip != null && !m_MusicLoader.audioClip.isReadyToPlay)
        {
            yield return null;
        }
        m_Audio.clip = m_MusicLoader.audioClip;
        m_Audio.Play();
    }

    private void ReleaseMusic()
    {
        m_Audio.Stop();
        // Clearing the flag makes a later Resume do nothing after a stop.
        m_bPaused = false;
        m_Audio.clip = null;
        if (m_MusicLoader != null)
        {
            m_MusicLoader.Realease();
            m_MusicLoader = null;
        }
    }
}
