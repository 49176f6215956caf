// Stand-in of the Unity engine: sound. A clip is blank (its length read from a WAV or Ogg Vorbis header when
// it was loaded from one); a source keeps its play state in game time and sounds nothing.
using System;
using System.Text;

namespace UnityEngine
{
    public enum AudioType
    {
        UNKNOWN = 0,
        ACC = 1,
        AIFF = 2,
        IT = 10,
        MOD = 12,
        MPEG = 13,
        OGGVORBIS = 14,
        S3M = 17,
        WAV = 20,
        XM = 21,
        XMA = 22,
        VAG = 23,
        AUDIOQUEUE = 24,
    }

    public sealed class AudioClip : Object
    {
        float m_Length;

        public float length
        {
            get { return m_Length; }
        }

        public bool isReadyToPlay
        {
            get { return true; }
        }

        /// <summary>
        /// A blank clip as long as the sound in the bytes says (0 when they are no WAV or Ogg Vorbis).
        /// </summary>
        internal static AudioClip FromBytes(byte[] bytes, string name)
        {
            AudioClip clip = new AudioClip();
            clip.name = name ?? string.Empty;
            clip.m_Length = ReadLength(bytes);
            return clip;
        }

        internal static bool IsSound(byte[] b)
        {
            return b != null && b.Length >= 12 && (Starts(b, 0, "OggS") || (Starts(b, 0, "RIFF") && Starts(b, 8, "WAVE")));
        }

        static bool Starts(byte[] b, int at, string tag)
        {
            if (at + tag.Length > b.Length)
            {
                return false;
            }
            for (int i = 0; i < tag.Length; i++)
            {
                if (b[at + i] != tag[i])
                {
                    return false;
                }
            }
            return true;
        }

        static float ReadLength(byte[] b)
        {
            if (!IsSound(b))
            {
                return 0f;
            }
            if (Starts(b, 0, "RIFF"))
            {
                int byteRate = 0;
                for (int at = 12; at + 8 <= b.Length;)
                {
                    int size = BitConverter.ToInt32(b, at + 4);
                    if (Starts(b, at, "fmt ") && at + 20 <= b.Length)
                    {
                        byteRate = BitConverter.ToInt32(b, at + 16);
                    }
                    else if (Starts(b, at, "data"))
                    {
                        return byteRate > 0 ? (float)((uint)size / (double)byteRate) : 0f;
                    }
                    at += 8 + size + (size & 1);
                }
                return 0f;
            }
            // Ogg Vorbis: the sample rate is in the identification header, the sample count in the
            // granule position of the last page.
            int id = IndexOf(b, "\u0001vorbis", 0);
            if (id < 0 || id + 16 > b.Length)
            {
                return 0f;
            }
            uint rate = BitConverter.ToUInt32(b, id + 12);
            long granule = 0;
            for (int at = IndexOf(b, "OggS", 0); at >= 0 && at + 14 <= b.Length; at = IndexOf(b, "OggS", at + 4))
            {
                long g = BitConverter.ToInt64(b, at + 6);
                if (g > 0)
                {
                    granule = g;
                }
            }
            return rate > 0 ? (float)(granule / (double)rate) : 0f;
        }

        static int IndexOf(byte[] b, string tag, int from)
        {
            byte[] t = Encoding.ASCII.GetBytes(tag);
            for (int i = from; i + t.Length <= b.Length; i++)
            {
                int j = 0;
                while (j < t.Length && b[i + j] == t[j])
                {
                    j++;
                }
                if (j == t.Length)
                {
                    return i;
                }
            }
            return -1;
        }
    }

    /// <summary>
    /// Plays its clip in game time: it is playing from Play until the clip's length has passed (at its
    /// pitch), for ever when it loops, while the source is enabled in an active object.
    /// </summary>
    public sealed class AudioSource : Behaviour
    {
        [SerializeField]
        AudioClip m_Clip;
        float m_Volume = 1f;
        float m_Pitch = 1f;
        bool m_Loop;

        [NonSerialized]
        bool m_Playing;
        [NonSerialized]
        float m_StartTime;
        [NonSerialized]
        float m_StartPosition;

        public AudioClip clip
        {
            get { return m_Clip; }
            set
            {
                m_Clip = value;
                m_Playing = false;
            }
        }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        public float pitch
        {
            get { return m_Pitch; }
            set
            {
                float t = time;
                m_Pitch = value;
                time = t;
            }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        /// <summary>
        /// Seconds played into the clip.
        /// </summary>
        public float time
        {
            get
            {
                if (!m_Playing || m_Clip == null)
                {
                    return m_Playing ? 0f : m_StartPosition;
                }
                float t = m_StartPosition + (Time.time - m_StartTime) * m_Pitch;
                float length = m_Clip.length;
                if (m_Loop && length > 0f)
                {
                    return t % length;
                }
                return t < length ? t : 0f;
            }
            set
            {
                m_StartPosition = Math.Max(0f, value);
                m_StartTime = Time.time;
            }
        }

        public bool isPlaying
        {
            get
            {
                if (!m_Playing || m_Clip == null || !enabled || !gameObject.activeInHierarchy)
                {
                    return false;
                }
                return m_Loop || m_StartPosition + (Time.time - m_StartTime) * m_Pitch < m_Clip.length;
            }
        }

        /// <summary>
        /// Plays from the start, or from the time set while it was stopped.
        /// </summary>
        public void Play()
        {
            if (m_Playing)
            {
                m_StartPosition = 0f;
            }
            m_Playing = true;
            m_StartTime = Time.time;
        }

        public void Stop()
        {
            m_Playing = false;
            m_StartPosition = 0f;
        }

        /// <summary>
        /// Stops where it is; Play goes on from there.
        /// </summary>
        public void Pause()
        {
            if (m_Playing)
            {
                m_StartPosition = time;
                m_Playing = false;
            }
        }

        /// <summary>
        /// A one-shot sound plays beside the clip and changes nothing of the source's state.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
        }
    }
}
