// Stand-in of the Unity engine: Instantiate. A hierarchy is deep-copied; serialized fields are copied and
// references to objects inside the copied hierarchy are pointed at their copies, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, Transform parent)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject srcRoot = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (srcRoot == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<Object, Object>());
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CopyTrees(new GameObject[] { srcRoot }, map)[0];
            root.name = srcRoot.name + "(Clone)";
            if (parent != null)
            {
                root.transform.SetParent(parent, false);
            }
            if (root.activeInHierarchy)
            {
                Lifecycle.Propagate(root, true);
            }
            return map[original];
        }

        /// <summary>
        /// Copies the children of a level's root into the scene as its roots, keeping their names and the
        /// references between them, and runs their messages.
        /// </summary>
        internal static void CloneLevel(GameObject level)
        {
            List<GameObject> sources = new List<GameObject>();
            foreach (Transform child in level.transform.m_Children)
            {
                sources.Add(child.gameObject);
            }
            List<GameObject> roots = CopyTrees(sources, new Dictionary<Object, Object>());
            foreach (GameObject root in roots)
            {
                if (root.activeInHierarchy)
                {
                    Lifecycle.Propagate(root, true);
                }
            }
        }

        /// <summary>
        /// Copies the trees as roots of the scene, their fields pointed at the copies, running no messages.
        /// </summary>
        static List<GameObject> CopyTrees(IList<GameObject> sources, Dictionary<Object, Object> map)
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject src in sources)
            {
                GameObject root = CreateCopy(src, map);
                root.transform.localPosition = src.transform.localPosition;
                root.transform.localRotation = src.transform.localRotation;
                root.transform.localScale = src.transform.localScale;
                roots.Add(root);
            }
            foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
            {
                // A transform's place in the copy is set above; its parent is not copied.
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            return roots;
        }

        /// <summary>
        /// Creates the objects and components of the copy without running any of their messages.
        /// </summary>
        static GameObject CreateCopy(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(src.name, false);
            copy.m_ActiveSelf = src.m_ActiveSelf;
            copy.layer = src.layer;
            copy.tag = src.tag;
            map[src] = copy;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform)
                {
                    map[c] = copy.transform;
                    continue;
                }
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.m_GameObject = copy;
                copy.m_Components.Add(cc);
                if (c is Behaviour)
                {
                    ((Behaviour)cc).enabled = ((Behaviour)c).enabled;
                }
                map[c] = cc;
            }
            foreach (Transform child in src.transform.m_Children)
            {
                GameObject childCopy = CreateCopy(child.gameObject, map);
                childCopy.transform.m_Parent = copy.transform;
                copy.transform.m_Children.Add(childCopy.transform);
                childCopy.transform.localPosition = child.localPosition;
                childCopy.transform.localRotation = child.localRotation;
                childCopy.transform.localScale = child.localScale;
            }
            return copy;
        }

        /// <summary>
        /// Unity copies the serialized fields of scripts; the engine's own components keep all their state but
        /// what they mark [NonSerialized].
        /// </summary>
        static bool IsSerialized(FieldInfo f, bool engineType)
        {
            if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType))
            {
                return false;
            }
            return engineType || Serializer.IsSerialized(f);
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (IsSerialized(f, engineType))
                    {
                        f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
                    }
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            Object o = value as Object;
            if (o is object)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Type type = value.GetType();
            if (depth > 8)
            {
                return value;
            }
            if (type.IsArray)
            {
                Array src = (Array)value;
                Array dst = Array.CreateInstance(type.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++)
                {
                    dst.SetValue(CopyValue(src.GetValue(i), map, depth + 1), i);
                }
                return dst;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList dst = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    dst.Add(CopyValue(item, map, depth + 1));
                }
                return dst;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                IDictionary dst = (IDictionary)Activator.CreateInstance(type);
                foreach (DictionaryEntry e in (IDictionary)value)
                {
                    dst[e.Key] = CopyValue(e.Value, map, depth + 1);
                }
                return dst;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false))
            {
                object copy = Activator.CreateInstance(type, true);
                // In a [Serializable] class this copies every field that is neither readonly nor a
                // delegate, including private fields without [SerializeField] and fields marked
                // [NonSerialized]. Unity copies only the public and [SerializeField] fields of
                // such a class and never the [NonSerialized] ones.
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1));
                    }
                }
                return copy;
            }
            return value;
        }
    }
}
