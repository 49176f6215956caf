// Stand-in of the Unity engine: the host's frame loop. Each Step is one frame: Time advances by a fixed step,
// pending Starts run, then Update, Invoke, coroutines, animations, LateUpdate, end-of-frame coroutines, the
// destroys and a level load.
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>
        /// Seconds of game time a frame lasts.
        /// </summary>
        public static float FrameStep = 1f / 30f;

        /// <summary>
        /// When set, Run waits in real time for each frame, so that replies from other processes can arrive.
        /// </summary>
        public static bool RealTime = false;

        /// <summary>
        /// Called at the end of each frame, after the destroys and a level load (the text screen).
        /// </summary>
        public static event Action EndOfFrame;

        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<Behaviour> s_PendingStart = new List<Behaviour>();
        static readonly List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();

        internal static void Register(GameObject go)
        {
            s_Objects.Add(go);
        }

        internal static void Unregister(GameObject go)
        {
            s_Objects.Remove(go);
        }

        /// <summary>
        /// Every live object, in order of creation (assets too; they are never active in the scene).
        /// </summary>
        internal static GameObject[] SceneObjects()
        {
            return s_Objects.ToArray();
        }

        /// <summary>
        /// The live root objects of the scene.
        /// </summary>
        public static GameObject[] Roots()
        {
            return s_Objects.FindAll(go => go.transform.m_Parent == null && !go.m_IsAsset && !go.m_Destroyed).ToArray();
        }

        internal static void PendingStart(Behaviour b)
        {
            s_PendingStart.Add(b);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_PendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject)
            {
                Lifecycle.DestroyObject((GameObject)obj);
            }
            else if (obj is Transform)
            {
                Lifecycle.DestroyObject(((Transform)obj).gameObject);
            }
            else if (obj is Component)
            {
                Lifecycle.DestroyComponent((Component)obj);
            }
            else if (obj != null)
            {
                obj.m_Destroyed = true;
            }
        }

        static void RunStarts()
        {
            while (s_PendingStart.Count > 0)
            {
                Behaviour[] pending = s_PendingStart.ToArray();
                s_PendingStart.Clear();
                foreach (Behaviour b in pending)
                {
                    if (!b.m_Destroyed && b.gameObject.activeInHierarchy)
                    {
                        Lifecycle.Start(b);
                    }
                }
            }
        }

        static void Broadcast(string message)
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (go.m_Destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && !mb.m_Destroyed && mb.enabled && mb.m_Started && go.activeInHierarchy && Messages.Find(mb.GetType(), message).Length > 0)
                    {
                        Messages.Call(mb, message, null);
                    }
                }
            }
        }

        /// <summary>
        /// Runs one frame.
        /// </summary>
        public static void Step()
        {
            Time.Advance(FrameStep);
            Input.BeginFrame();
            RunStarts();
            Broadcast("Update");
            Invokes.Tick();
            Coroutines.Tick(false);
            Animation.TickAll();
            RunStarts();
            Broadcast("LateUpdate");
            Coroutines.Tick(true);
            foreach (KeyValuePair<Object, float> d in s_PendingDestroy.ToArray())
            {
                if (d.Value <= Time.time)
                {
                    s_PendingDestroy.Remove(d);
                    DestroyNow(d.Key);
                }
            }
            Levels.Process();
            if (EndOfFrame != null)
            {
                EndOfFrame();
            }
        }

        /// <summary>
        /// Runs frames for that many seconds of game time (in real time too when RealTime is set).
        /// </summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameStep - 0.0001f));
            for (int i = 0; i < frames; i++)
            {
                Step();
                if (RealTime)
                {
                    Thread.Sleep((int)(FrameStep * 1000f));
                }
            }
        }

        /// <summary>
        /// Runs frames until the condition holds or the seconds of game time have passed; true when it holds.
        /// </summary>
        public static bool RunUntil(Func<bool> condition, float seconds)
        {
            for (float t = 0f; t < seconds; t += FrameStep)
            {
                if (condition())
                {
                    return true;
                }
                Step();
                if (RealTime)
                {
                    Thread.Sleep((int)(FrameStep * 1000f));
                }
            }
            return condition();
        }

        /// <summary>
        /// Destroys every object, asset and pending task, as a fresh start of the program.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (go.transform.m_Parent == null)
                {
                    Lifecycle.DestroyObject(go);
                }
            }
            s_Objects.Clear();
            s_PendingStart.Clear();
            s_PendingDestroy.Clear();
            Coroutines.Clear();
            Invokes.Clear();
            Animation.Clear();
            Resources.Clear();
            Levels.Reset();
            PlayerPrefs.Reload();
            Application.loadedLevelName = string.Empty;
            EndOfFrame = null;
            Time.Reset();
        }
    }
}
