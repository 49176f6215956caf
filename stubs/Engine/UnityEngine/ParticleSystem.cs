// Stand-in of the Unity engine: a particle system emits nothing; it keeps its play state, which lasts its
// duration in game time unless it loops.
using System;

namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        float m_Duration = 5f;
        bool m_Loop;

        [NonSerialized]
        bool m_Playing;
        [NonSerialized]
        float m_StartTime;

        public float duration
        {
            get { return m_Duration; }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        public bool isPlaying
        {
            get { return m_Playing && gameObject.activeInHierarchy && (m_Loop || Time.time - m_StartTime < m_Duration); }
        }

        public void Play()
        {
            Play(true);
        }

        public void Play(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                if (!ps.isPlaying)
                {
                    ps.m_Playing = true;
                    ps.m_StartTime = Time.time;
                }
            }
        }

        public void Stop()
        {
            Stop(true);
        }

        public void Stop(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                ps.m_Playing = false;
            }
        }

        /// <summary>
        /// Removes the particles; there are none to remove.
        /// </summary>
        public void Clear()
        {
        }

        ParticleSystem[] Systems(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new ParticleSystem[] { this };
        }
    }
}
