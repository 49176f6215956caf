// Stand-in of the Unity engine: the legacy Animation component. It keeps its clips by name and their playing
// states; a state plays in game time for its clip's length (unless it loops) and fires the clip's events by
// SendMessage. Nothing is posed or drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Clamp = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8,
    }

    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4,
    }

    public sealed class AnimationEvent
    {
        public float time { get; set; }
        public string functionName { get; set; }
        public string stringParameter { get; set; }
    }

    public sealed class AnimationClip : Object
    {
        readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

        /// <summary>
        /// A blank clip has no curves, so it lasts no time: it ends in the frame after it starts.
        /// </summary>
        public float length
        {
            // Always 0 in this stub, unlike Unity, where it is the clip's duration in seconds. So
            // every Once state ends on its first tick, and a looping state's events take the
            // length-0 branch in FireEvents.
            get { return 0f; }
        }

        public WrapMode wrapMode { get; set; }

        public void AddEvent(AnimationEvent evt)
        {
            m_Events.Add(evt);
        }

        internal List<AnimationEvent> Events
        {
            get { return m_Events; }
        }
    }

    public sealed class AnimationState
    {
        internal Animation m_Animation;
        internal bool m_Enabled;
        internal bool m_FirstTick;

        public string name { get; internal set; }
        public AnimationClip clip { get; internal set; }
        public float time { get; set; }
        public float speed { get; set; }
        public float weight { get; set; }
        public int layer { get; set; }

        internal AnimationState(Animation animation, AnimationClip clip, string name)
        {
            m_Animation = animation;
            this.clip = clip;
            this.name = name;
            speed = 1f;
        }

        public float length
        {
            get { return clip != null ? clip.length : 0f; }
        }

        public WrapMode wrapMode { get; set; }

        /// <summary>
        /// The state's own wrap mode, else its clip's, else the component's; Default plays once.
        /// </summary>
        internal WrapMode EffectiveWrapMode
        {
            get
            {
                WrapMode mode = wrapMode;
                if (mode == WrapMode.Default && clip != null)
                {
                    mode = clip.wrapMode;
                }
                if (mode == WrapMode.Default)
                {
                    mode = m_Animation.wrapMode;
                }
                return mode == WrapMode.Default ? WrapMode.Once : mode;
            }
        }
    }

    public sealed class Animation : Behaviour, System.Collections.IEnumerable
    {
        static readonly List<Animation> s_Playing = new List<Animation>();

        [SerializeField]
        AnimationClip m_Clip;
        List<AnimationClip> m_Clips = new List<AnimationClip>();
        List<string> m_ClipNames = new List<string>();
        WrapMode m_WrapMode = WrapMode.Default;

        [NonSerialized]
        List<AnimationState> m_States;
        [NonSerialized]
        List<AnimationState> m_Queued;

        public AnimationClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public WrapMode wrapMode
        {
            get { return m_WrapMode; }
            set { m_WrapMode = value; }
        }

        /// <summary>
        /// The states, made from the kept clips after a copy (Instantiate copies the clips, not what plays); the
        /// default clip is one of them, as in Unity.
        /// </summary>
        List<AnimationState> States
        {
            get
            {
                if (m_States == null)
                {
                    if (m_Clip != null && !m_Clips.Contains(m_Clip))
                    {
                        m_Clips.Add(m_Clip);
                        m_ClipNames.Add(m_Clip.name);
                    }
                    m_States = new List<AnimationState>();
                    m_Queued = new List<AnimationState>();
                    for (int i = 0; i < m_Clips.Count; i++)
                    {
                        m_States.Add(new AnimationState(this, m_Clips[i], m_ClipNames[i]));
                    }
                }
                return m_States;
            }
        }

        public AnimationState this[string name]
        {
            get { return States.Find(s => s.name == name); }
        }

        public bool isPlaying
        {
            get { return States.Exists(s => s.m_Enabled); }
        }

        public bool IsPlaying(string name)
        {
            AnimationState state = this[name];
            return state != null && state.m_Enabled;
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null)
            {
                Debug.LogError("Animation.AddClip: the clip is null");
                return;
            }
            RemoveClip(newName);
            m_Clips.Add(clip);
            m_ClipNames.Add(newName);
            States.Add(new AnimationState(this, clip, newName));
        }

        public void RemoveClip(string clipName)
        {
            int i = m_ClipNames.IndexOf(clipName);
            if (i >= 0)
            {
                m_Clips.RemoveAt(i);
                m_ClipNames.RemoveAt(i);
            }
            States.RemoveAll(s => s.name == clipName);
            m_Queued.RemoveAll(s => s.name == clipName);
        }

        public void RemoveClip(AnimationClip clip)
        {
            foreach (AnimationState state in States.ToArray())
            {
                if (state.clip == clip)
                {
                    RemoveClip(state.name);
                }
            }
        }

        /// <summary>
        /// Its states, as `foreach (AnimationState s in animation)` walks them.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return States.GetEnumerator();
        }

        public AnimationClip GetClip(string name)
        {
            AnimationState state = this[name];
            return state != null ? state.clip : null;
        }

        /// <summary>
        /// The state of the default clip, added under the clip's name when it is not yet kept.
        /// </summary>
        AnimationState DefaultState()
        {
            if (m_Clip == null)
            {
                return null;
            }
            AnimationState state = this[m_Clip.name];
            if (state == null)
            {
                AddClip(m_Clip, m_Clip.name);
                state = this[m_Clip.name];
            }
            return state;
        }

        public bool Play()
        {
            AnimationState state = DefaultState();
            return state != null && Play(state.name);
        }

        /// <summary>
        /// Plays the state from where it is (from the start when it was stopped) and stops the others of its
        /// layer, or all others.
        /// </summary>
        public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
        {
            AnimationState state = this[animation];
            if (state == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            foreach (AnimationState other in States)
            {
                if (other != state && (mode == PlayMode.StopAll || other.layer == state.layer))
                {
                    StopState(other);
                }
            }
            m_Queued.Remove(state);
            state.weight = 1f;
            StartState(state);
            return true;
        }

        /// <summary>
        /// Ignores fadeLength and switches at once; Unity fades the weights over fadeLength
        /// seconds.
        /// </summary>
        public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer)
        {
            Play(animation, mode);
        }

        /// <summary>
        /// Plays the state beside the others, at the target weight.
        /// </summary>
        public void Blend(string animation, float targetWeight = 1f, float fadeLength = 0.3f)
        {
            AnimationState state = this[animation];
            if (state == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return;
            }
            // Sets the weight at once; Unity moves it to targetWeight over fadeLength seconds.
            state.weight = targetWeight;
            StartState(state);
        }

        /// <summary>
        /// Plays the state once the others of its layer have ended; at once when none plays.
        /// </summary>
        public AnimationState CrossFadeQueued(string animation)
        {
            AnimationState state = this[animation];
            if (state == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be queued because it couldn't be found!");
                return null;
            }
            if (States.Exists(s => s.m_Enabled && s.layer == state.layer))
            {
                if (!m_Queued.Contains(state))
                {
                    // Queues the state itself, at most once; Unity queues and returns a new clone
                    // of the state on each call.
                    m_Queued.Add(state);
                }
            }
            else
            {
                Play(animation, PlayMode.StopSameLayer);
            }
            return state;
        }

        public void Stop()
        {
            foreach (AnimationState state in States)
            {
                StopState(state);
            }
            m_Queued.Clear();
        }

        public void Stop(string name)
        {
            AnimationState state = this[name];
            if (state != null)
            {
                StopState(state);
            }
        }

        public void Rewind(string name)
        {
            AnimationState state = this[name];
            if (state != null)
            {
                state.time = 0f;
            }
        }

        static void StopState(AnimationState state)
        {
            state.m_Enabled = false;
            state.time = 0f;
        }

        internal void StartState(AnimationState state)
        {
            if (!state.m_Enabled)
            {
                state.m_Enabled = true;
                state.m_FirstTick = true;
            }
            if (!s_Playing.Contains(this))
            {
                s_Playing.Add(this);
            }
        }

        /// <summary>
        /// Advances the playing states of every enabled Animation in the scene by one frame.
        /// </summary>
        internal static void TickAll()
        {
            // States move only when this is called; Unity advances playing animations by itself
            // every frame.
            foreach (Animation a in s_Playing.ToArray())
            {
                if (!a || !a.isPlaying)
                {
                    s_Playing.Remove(a);
                }
                else if (a.enabled && a.gameObject.activeInHierarchy)
                {
                    a.Tick(Time.deltaTime);
                }
            }
        }

        internal static void Clear()
        {
            s_Playing.Clear();
        }

        void Tick(float dt)
        {
            foreach (AnimationState state in States.ToArray())
            {
                if (!state.m_Enabled || m_Destroyed)
                {
                    continue;
                }
                float from = state.time;
                bool first = state.m_FirstTick;
                state.m_FirstTick = false;
                float to = from + dt * state.speed;
                WrapMode mode = state.EffectiveWrapMode;
                bool ends = (mode == WrapMode.Once) && to >= state.length;
                if (mode == WrapMode.Once || mode == WrapMode.ClampForever)
                {
                    to = Math.Min(to, state.length);
                }
                FireEvents(state, from, to, first, mode == WrapMode.Loop || mode == WrapMode.PingPong);
                if (!state.m_Enabled)
                {
                    continue;
                }
                if (ends)
                {
                    StopState(state);
                    StartQueued(state.layer);
                }
                else
                {
                    state.time = to;
                }
            }
        }

        void StartQueued(int layer)
        {
            if (States.Exists(s => s.m_Enabled && s.layer == layer))
            {
                return;
            }
            AnimationState next = m_Queued.Find(s => s.layer == layer);
            if (next != null)
            {
                m_Queued.Remove(next);
                Play(next.name, PlayMode.StopSameLayer);
            }
        }

        /// <summary>
        /// Sends the events of the clip whose time lies in (from, to], from its start on the first frame; a
        /// looping clip repeats them each cycle.
        /// </summary>
        void FireEvents(AnimationState state, float from, float to, bool first, bool loops)
        {
            if (state.clip == null || state.clip.Events.Count == 0)
            {
                return;
            }
            float length = state.length;
            foreach (AnimationEvent evt in state.clip.Events.ToArray())
            {
                int times = 0;
                if (!loops || length <= 0f)
                {
                    if ((first && evt.time <= to) || (evt.time > from && evt.time <= to))
                    {
                        times = 1;
                    }
                }
                else
                {
                    double t0 = Math.Floor((from - evt.time) / length);
                    double t1 = Math.Floor((to - evt.time) / length);
                    times = (int)(t1 - t0) + (first && Math.Abs(from - evt.time) < 1e-6f ? 1 : 0);
                }
                for (int i = 0; i < times && !m_Destroyed; i++)
                {
                    // Always passes the AnimationEvent itself and stays silent when nothing
                    // receives it. Unity gives a receiver that takes a string, float, int or
                    // object that parameter instead, and logs an error when no receiver exists.
                    gameObject.SendMessage(evt.functionName, evt, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }
}
