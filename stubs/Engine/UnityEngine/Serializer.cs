// Stand-in of the Unity engine: which fields of a script Unity's serializer keeps, and the values it gives
// the null ones (used by Instantiate and by the views).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serializer
    {
        const int MaxDepth = 7;
        const BindingFlags DeclaredFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        /// <summary>
        /// Public or [SerializeField] fields, neither readonly nor [NonSerialized], of a type Unity serializes.
        /// </summary>
        internal static bool IsSerialized(FieldInfo f)
        {
            return !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false)
                && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && CanSerialize(f.FieldType);
        }

        internal static bool CanSerialize(Type type)
        {
            if (typeof(Delegate).IsAssignableFrom(type))
            {
                return false;
            }
            if (type.IsArray)
            {
                return type.GetArrayRank() == 1 && CanSerialize(type.GetElementType());
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return CanSerialize(type.GetGenericArguments()[0]);
            }
            return type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || IsSerializableClass(type);
        }

        /// <summary>
        /// A [Serializable] class of the program's own (not a generic one, nor one of the .NET library).
        /// </summary>
        internal static bool IsSerializableClass(Type type)
        {
            return type.IsClass && !type.IsAbstract && !typeof(Object).IsAssignableFrom(type) && !type.IsArray && !type.IsGenericType
                && type.Assembly != typeof(object).Assembly && type.IsDefined(typeof(SerializableAttribute), false);
        }

        /// <summary>
        /// The serialized fields of a script or [Serializable] class, its own and its bases' (below Component).
        /// </summary>
        internal static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] fields;
            if (!s_Fields.TryGetValue(type, out fields))
            {
                List<FieldInfo> list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(DeclaredFields))
                    {
                        if (IsSerialized(f))
                        {
                            list.Add(f);
                        }
                    }
                }
                fields = list.ToArray();
                s_Fields[type] = fields;
            }
            return fields;
        }

        /// <summary>
        /// What the serializer puts in a null field that holds no engine object: "", an empty array or list,
        /// a new [Serializable] instance (its own null fields filled too); null for anything else.
        /// </summary>
        internal static object NewValue(Type type, int depth)
        {
            if (type == typeof(string))
            {
                return string.Empty;
            }
            if (type.IsArray)
            {
                return Array.CreateInstance(type.GetElementType(), 0);
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Activator.CreateInstance(type);
            }
            if (IsSerializableClass(type) && depth < MaxDepth && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                object instance = Activator.CreateInstance(type, true);
                FillNulls(instance, depth + 1);
                return instance;
            }
            return null;
        }

        /// <summary>
        /// Fills the null non-object fields of a [Serializable] instance.
        /// </summary>
        internal static void FillNulls(object instance, int depth)
        {
            if (depth >= MaxDepth)
            {
                return;
            }
            foreach (FieldInfo f in Fields(instance.GetType()))
            {
                if (typeof(Object).IsAssignableFrom(f.FieldType))
                {
                    continue;
                }
                object value = f.GetValue(instance);
                if (value == null)
                {
                    f.SetValue(instance, NewValue(f.FieldType, depth));
                }
                else if (IsSerializableClass(f.FieldType))
                {
                    FillNulls(value, depth + 1);
                }
            }
        }
    }
}
