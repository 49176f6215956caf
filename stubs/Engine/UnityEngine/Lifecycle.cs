// Stand-in of the Unity engine: the script messages (Awake, OnEnable, Start, OnDisable, OnDestroy, SendMessage),
// found by name at any access level as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo[]> s_Cache = new Dictionary<(Type, string), MethodInfo[]>();

        /// <summary>
        /// The methods of that name on the type or its bases, most derived first, with no or one parameter.
        /// </summary>
        internal static MethodInfo[] Find(Type type, string name)
        {
            MethodInfo[] found;
            if (!s_Cache.TryGetValue((type, name), out found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                        {
                            list.Add(m);
                        }
                    }
                }
                found = list.ToArray();
                s_Cache[(type, name)] = found;
            }
            return found;
        }

        /// <summary>
        /// The most derived method that takes the value, else one without parameters.
        /// </summary>
        static MethodInfo Pick(MethodInfo[] methods, object value)
        {
            MethodInfo zero = null;
            MethodInfo one = null;
            foreach (MethodInfo m in methods)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0)
                {
                    zero = zero ?? m;
                }
                else if (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))
                {
                    one = one ?? m;
                }
            }
            return value != null ? (one ?? zero) : (zero ?? one);
        }

        /// <summary>
        /// Calls the named method on one component; returns what it returns, null when it has none.
        /// </summary>
        internal static object Call(Component target, string name, object value)
        {
            return Call(target, name, value, out _);
        }

        internal static object Call(Component target, string name, object value, out bool found)
        {
            MethodInfo m = Pick(Find(target.GetType(), name), value);
            found = m != null;
            if (m == null)
            {
                return null;
            }
            try
            {
                object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        /// <summary>
        /// Sends a message to every script on the object; true when one of them has the method.
        /// </summary>
        internal static bool Send(GameObject go, string name, object value)
        {
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour && !c.m_Destroyed)
                {
                    bool found;
                    Call(c, name, value, out found);
                    received |= found;
                }
            }
            return received;
        }
    }

    internal static class Lifecycle
    {
        /// <summary>
        /// Runs the messages of a component that comes to be active in the scene: Awake once, then OnEnable.
        /// </summary>
        internal static void Activate(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null || c.m_Destroyed)
            {
                return;
            }
            if (!b.m_Awoken)
            {
                b.m_Awoken = true;
                if (b is MonoBehaviour)
                {
                    Messages.Call(b, "Awake", null);
                }
            }
            if (b.enabled && c.m_GameObject.activeInHierarchy && !c.m_Destroyed)
            {
                Enable(b);
            }
        }

        internal static void Enable(Behaviour b)
        {
            if (b.m_EnableCalled)
            {
                return;
            }
            b.m_EnableCalled = true;
            if (!b.m_Started)
            {
                EngineHost.PendingStart(b);
            }
            if (b is MonoBehaviour)
            {
                Messages.Call(b, "OnEnable", null);
            }
        }

        internal static void Disable(Behaviour b)
        {
            if (!b.m_EnableCalled)
            {
                return;
            }
            b.m_EnableCalled = false;
            if (b is MonoBehaviour)
            {
                Messages.Call(b, "OnDisable", null);
            }
        }

        /// <summary>
        /// The object and those of its children that follow it have changed their active state in the scene.
        /// </summary>
        internal static void Propagate(GameObject go, bool active)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b == null)
                {
                    continue;
                }
                if (active)
                {
                    Activate(b);
                }
                else
                {
                    Disable(b);
                    if (b is MonoBehaviour)
                    {
                        Coroutines.StopAll((MonoBehaviour)b);
                    }
                }
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                // going out, also a child that a message above has just deactivated (its SetActive ran no messages)
                if (child.m_GameObject.m_ActiveSelf || !active)
                {
                    Propagate(child.m_GameObject, active);
                }
            }
        }

        /// <summary>
        /// Runs Start before the first Update of an enabled script; Start may be a coroutine.
        /// </summary>
        internal static void Start(Behaviour b)
        {
            if (b.m_Started || b.m_Destroyed || !b.m_EnableCalled)
            {
                return;
            }
            b.m_Started = true;
            if (b is MonoBehaviour)
            {
                IEnumerator routine = Messages.Call(b, "Start", null) as IEnumerator;
                if (routine != null)
                {
                    Coroutines.Start((MonoBehaviour)b, routine);
                }
            }
        }

        internal static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed)
            {
                return;
            }
            Behaviour b = c as Behaviour;
            if (b != null)
            {
                Disable(b);
                if (b is MonoBehaviour)
                {
                    Coroutines.StopAll((MonoBehaviour)b);
                    Invokes.Cancel((MonoBehaviour)b, null);
                    if (b.m_Awoken)
                    {
                        Messages.Call(b, "OnDestroy", null);
                    }
                }
            }
            c.m_Destroyed = true;
            c.m_GameObject.m_Components.Remove(c);
        }

        /// <summary>
        /// As Unity does, every script of the hierarchy gets OnDisable while all of it still stands; then each
        /// object goes, children first, with OnDestroy.
        /// </summary>
        internal static void DestroyObject(GameObject go)
        {
            if (go.m_Destroyed)
            {
                return;
            }
            DisableAll(go);
            DestroyTree(go);
        }

        static void DisableAll(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b != null && !b.m_Destroyed)
                {
                    Disable(b);
                }
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                DisableAll(child.m_GameObject);
            }
        }

        static void DestroyTree(GameObject go)
        {
            if (go.m_Destroyed)
            {
                return;
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                DestroyTree(child.m_GameObject);
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!(c is Transform))
                {
                    DestroyComponent(c);
                }
            }
            Transform t = go.transform;
            if (t.m_Parent != null)
            {
                t.m_Parent.m_Children.Remove(t);
                t.m_Parent = null;
            }
            t.m_Destroyed = true;
            go.m_Destroyed = true;
            EngineHost.Unregister(go);
        }
    }
}
