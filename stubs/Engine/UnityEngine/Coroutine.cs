// Stand-in of the Unity engine: coroutines and Invoke, run by the frame loop of EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// What a coroutine may wait on until it is done (WWW, asynchronous loads).
    /// </summary>
    internal interface IAsyncWait
    {
        bool IsDone { get; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal string m_MethodName;
        internal IEnumerator m_Root;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal float m_WakeTime;
        internal int m_YieldFrame;
        internal bool m_Done;
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> s_Running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName = null)
        {
            if (routine == null)
            {
                return null;
            }
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { m_Owner = owner, m_MethodName = methodName, m_Root = routine };
            co.m_Stack.Push(routine);
            s_Running.Add(co);
            Advance(co);
            return co;
        }

        static void Finish(Coroutine co)
        {
            co.m_Done = true;
            co.m_Stack.Clear();
            s_Running.Remove(co);
        }

        /// <summary>
        /// Runs the coroutine up to its next yield; a yielded IEnumerator runs nested until it ends.
        /// </summary>
        static void Advance(Coroutine co)
        {
            while (!co.m_Done && co.m_Stack.Count > 0)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(co);
                    return;
                }
                if (co.m_Done)
                {
                    return;
                }
                if (!moved)
                {
                    co.m_Stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    co.m_Stack.Push((IEnumerator)y);
                    continue;
                }
                co.m_Wait = y;
                co.m_YieldFrame = Time.frameCount;
                if (y is WaitForSeconds)
                {
                    co.m_WakeTime = Time.time + ((WaitForSeconds)y).m_Seconds;
                }
                return;
            }
            Finish(co);
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.m_Wait;
            if (w is WaitForEndOfFrame)
            {
                return endOfFrame;
            }
            if (endOfFrame)
            {
                return false;
            }
            if (w is WaitForSeconds)
            {
                return Time.time >= co.m_WakeTime;
            }
            if (w is Coroutine)
            {
                return ((Coroutine)w).m_Done;
            }
            if (w is IAsyncWait)
            {
                return ((IAsyncWait)w).IsDone;
            }
            return Time.frameCount > co.m_YieldFrame;
        }

        internal static void Tick(bool endOfFrame)
        {
            foreach (Coroutine co in s_Running.ToArray())
            {
                if (co.m_Done)
                {
                    continue;
                }
                if (!co.m_Owner)
                {
                    Finish(co);
                    continue;
                }
                if (Ready(co, endOfFrame))
                {
                    Advance(co);
                }
            }
        }

        internal static void Stop(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine co in s_Running.ToArray())
            {
                if (co.m_Owner == owner && co.m_MethodName == methodName)
                {
                    Finish(co);
                }
            }
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in s_Running.ToArray())
            {
                if (co.m_Owner == owner && co.m_Root == routine)
                {
                    Finish(co);
                }
            }
        }

        internal static void Stop(MonoBehaviour owner, Coroutine routine)
        {
            if (routine != null && routine.m_Owner == owner)
            {
                Finish(routine);
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_Running.ToArray())
            {
                if (co.m_Owner == owner)
                {
                    Finish(co);
                }
            }
        }

        internal static void Clear()
        {
            s_Running.Clear();
        }
    }

    internal static class Invokes
    {
        sealed class Entry
        {
            internal MonoBehaviour m_Owner;
            internal string m_Name;
            internal float m_Time;
            internal float m_Rate;
        }

        static readonly List<Entry> s_Entries = new List<Entry>();

        internal static void Add(MonoBehaviour owner, string name, float delay, float rate)
        {
            s_Entries.Add(new Entry { m_Owner = owner, m_Name = name, m_Time = Time.time + delay, m_Rate = rate });
        }

        internal static void Cancel(MonoBehaviour owner, string name)
        {
            s_Entries.RemoveAll(e => e.m_Owner == owner && (name == null || e.m_Name == name));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string name)
        {
            return s_Entries.Exists(e => e.m_Owner == owner && e.m_Name == name);
        }

        internal static void Tick()
        {
            foreach (Entry e in s_Entries.ToArray())
            {
                if (!e.m_Owner)
                {
                    s_Entries.Remove(e);
                    continue;
                }
                if (Time.time < e.m_Time || !e.m_Owner.gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (e.m_Rate >= 0f)
                {
                    e.m_Time += Math.Max(e.m_Rate, Time.deltaTime);
                }
                else
                {
                    s_Entries.Remove(e);
                }
                // A name with no matching method finds nothing in Messages.Call, so the entry is
                // dropped or rescheduled with no log here, whereas Unity logs an error that the
                // method couldn't be called.
                Messages.Call(e.m_Owner, e.m_Name, null);
            }
        }

        internal static void Clear()
        {
            s_Entries.Clear();
        }
    }
}
