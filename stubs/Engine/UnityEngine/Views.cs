// Stand-in of the Unity engine: views, the text files that stand for prefabs and levels.
//
// A view file is UTF-8 text. Its first line is `view`; blank lines and lines starting with `#` are skipped.
// Each other line is one of:
//
//   PATH : Class1 Class2 ...   creates the object at PATH (and the parents it lacks) with those components,
//                              added in that order. `PATH :` alone creates an object with no components.
//   PATH.field = VALUE         sets a field (any access level) of the first component of the object at PATH
//                              that declares or inherits a field of that name.
//   PATH inactive              the object starts inactive.
//   PATH.field.sub = VALUE     sets sub of the [Serializable] object in a field (made when missing).
//   PATH.field[i].sub = VALUE  sets sub of element i of an array field of [Serializable] objects (the array
//                              grows to hold it; elements are made new).
//
// PATH: `.` is the root; `A/B` (or `./A/B`) is child B of the root's child A. The root's field is written
// `.field` (or `..field`). Object names may hold spaces but no `.`, `:`, `=` or `/`. Objects are created in
// file order, parents before their children; the root is named after the file (without its extension).
//
// Class names: a simple name (`UILabel`, `LoginWnd`) or a full name (`LoveDance.Client.Foo`), looked up among
// the Component classes of the loaded assemblies; of several classes with one simple name, the one in the
// global namespace wins, then UnityEngine's.
//
// VALUE, by the field's type:
//   GameObject, Transform or a Component class: PATH2 (the object, its transform, or its component of the
//     field's type); an array or List<T> field takes several paths: `PATH2, PATH3`.
//   another asset (AudioClip, Texture...): `blank`, a blank one (an array: `blank, blank`).
//   string: "text" (escapes \" \\ \n \t) or bare text; number: 12, -3, 0.5; bool: true / false;
//   enum: a member name (flags: `A|B`); Vector3: `x y z` (a transform's m_LocalPosition). Arrays and List<T>
//   of these take several values separated by commas.
//
// Example (res/Resources/UI/LoginWnd.view):
//   view
//   . : LoginWnd
//   Panel : UIPanel
//   Panel/Account : UIInput
//   Panel/Ok : UIImageButton UIButtonMessage
//   Panel/Ok.functionName = "OnLoginBtnClick"
//   .m_InputAccount = Panel/Account
//   Panel/Tips inactive
//
// A view becomes a prefab: an asset GameObject tree, never active in the scene and running no messages;
// Instantiate copies it into the scene and runs the lifecycle. When the prefab is built, the components of
// client classes and of UnityEngine's classes get placeholders, as Unity's serializer and the art of a prefab
// would give them: every null public or [SerializeField] field of a UnityEngine.Object type gets a blank one
// (a new child named after the field with a component of the field's type; for a GameObject field the child
// itself, for a Transform field its transform; a blank instance for a Texture, Material, AudioClip, ...), and
// the placeholder's own fields are filled the same way (not into a class already on the chain, nor deeper
// than 6 levels). Null serialized strings become "", null arrays and List<T> become empty, null
// [Serializable] class fields new instances. Components of NGUI and PlayMaker classes keep what their field
// initialisers give them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    internal static class Views
    {
        const int MaxDepth = 6;
        const BindingFlags DeclaredFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static Dictionary<string, List<Type>> s_Classes;
        static int s_AssemblyCount;
        static bool s_ReferencesLoaded;

        internal static bool IsView(string text)
        {
            if (text == null)
            {
                return false;
            }
            int end = text.IndexOf('\n');
            return (end < 0 ? text : text.Substring(0, end)).Trim().TrimStart('\uFEFF') == "view";
        }

        /// <summary>
        /// Builds the prefab of a view: an asset tree with placeholders.
        /// </summary>
        internal static GameObject Build(string text, string name)
        {
            GameObject root = new GameObject(name, true);
            Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
            objects[string.Empty] = root;
            List<KeyValuePair<int, string>> assignments = new List<KeyValuePair<int, string>>();
            string[] lines = text.Split('\n');
            for (int i = 1; i < lines.Length; i++)
            {
                string line = lines[i].Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                int eq = line.IndexOf('=');
                int colon = line.IndexOf(':');
                if (eq >= 0 && (colon < 0 || eq < colon))
                {
                    assignments.Add(new KeyValuePair<int, string>(i + 1, line));
                }
                else if (colon >= 0)
                {
                    GameObject go = GetOrCreate(objects, Normalize(line.Substring(0, colon)));
                    foreach (string className in line.Substring(colon + 1).Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        Type type = FindClass(className);
                        if (type == null || type.IsAbstract)
                        {
                            Error(name, i + 1, "no component class " + className + (type != null ? " that is not abstract" : string.Empty));
                        }
                        else if (type != typeof(Transform))
                        {
                            go.AddComponent(type);
                        }
                    }
                }
                else if (line == "inactive" || line.EndsWith(" inactive"))
                {
                    GetOrCreate(objects, Normalize(line.Substring(0, line.Length - "inactive".Length))).m_ActiveSelf = false;
                }
                else
                {
                    Error(name, i + 1, "cannot read '" + line + "'");
                }
            }
            foreach (KeyValuePair<int, string> a in assignments)
            {
                Assign(objects, name, a.Key, a.Value);
            }
            foreach (Component c in root.GetComponentsInChildren<Component>(true))
            {
                if (Fillable(c.GetType()))
                {
                    List<Type> chain = new List<Type>();
                    chain.Add(c.GetType());
                    Fill(c, c.gameObject, chain, 0);
                }
            }
            return root;
        }

        static void Error(string view, int line, string message)
        {
            Debug.LogError("View " + view + ", line " + line + ": " + message);
        }

        static string Normalize(string path)
        {
            path = path.Trim();
            if (path == "." || path.Length == 0)
            {
                return string.Empty;
            }
            if (path.StartsWith("./"))
            {
                path = path.Substring(2);
            }
            return path.Trim('/');
        }

        static GameObject GetOrCreate(Dictionary<string, GameObject> objects, string path)
        {
            GameObject go;
            if (objects.TryGetValue(path, out go))
            {
                return go;
            }
            int slash = path.LastIndexOf('/');
            GameObject parent = GetOrCreate(objects, slash < 0 ? string.Empty : path.Substring(0, slash));
            go = NewChild(parent, slash < 0 ? path : path.Substring(slash + 1));
            objects[path] = go;
            return go;
        }

        /// <summary>
        /// A child of an object of an asset tree; like its parent it runs no messages.
        /// </summary>
        static GameObject NewChild(GameObject parent, string name)
        {
            GameObject go = new GameObject(name, false);
            go.transform.m_Parent = parent.transform;
            parent.transform.m_Children.Add(go.transform);
            return go;
        }

        static void Assign(Dictionary<string, GameObject> objects, string view, int line, string text)
        {
            int eq = text.IndexOf('=');
            string left = text.Substring(0, eq).Trim();
            string value = text.Substring(eq + 1).Trim();
            if (left.StartsWith("./"))
            {
                left = left.Substring(2);
            }
            // The object's path ends at the first '.' (names hold none): `.f` and `..f` are the root's.
            int dot = left.StartsWith("..") ? 1 : left.IndexOf('.');
            if (dot < 0)
            {
                Error(view, line, "no field in '" + left + "'");
                return;
            }
            string path = Normalize(left.Substring(0, dot));
            string[] chain = left.Substring(dot + 1).Split('.');
            string fieldName = FieldName(chain[0]);
            GameObject go;
            if (!objects.TryGetValue(path, out go))
            {
                Error(view, line, "no object " + path);
                return;
            }
            Component owner = null;
            FieldInfo field = null;
            foreach (Component c in go.m_Components)
            {
                field = FindField(c.GetType(), fieldName);
                if (field != null)
                {
                    owner = c;
                    break;
                }
            }
            if (field == null)
            {
                Error(view, line, "no component of " + (path.Length == 0 ? "." : path) + " has a field " + fieldName);
                return;
            }
            object target = owner;
            try
            {
                // `f[i].g` sets g of element i of the array f of [Serializable] objects (grown as needed).
                for (int n = 1; n < chain.Length; n++)
                {
                    target = Element(field, target, chain[n - 1]);
                    field = FindField(target.GetType(), chain[n]);
                    if (field == null)
                    {
                        Error(view, line, target.GetType().Name + " has no field " + chain[n]);
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                Error(view, line, left + ": " + e.Message);
                return;
            }
            Type type = field.FieldType;
            Type element = ElementType(type);
            try
            {
                if (element == null)
                {
                    field.SetValue(target, Convert(objects, value, type));
                    return;
                }
                List<string> items = SplitList(value);
                IList list = type.IsArray ? (IList)Array.CreateInstance(element, items.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < items.Count; i++)
                {
                    object item = Convert(objects, items[i], element);
                    if (type.IsArray)
                    {
                        list[i] = item;
                    }
                    else
                    {
                        list.Add(item);
                    }
                }
                field.SetValue(target, list);
            }
            catch (Exception e)
            {
                Error(view, line, fieldName + ": " + e.Message);
            }
        }

        static string FieldName(string segment)
        {
            int bracket = segment.IndexOf('[');
            return bracket < 0 ? segment : segment.Substring(0, bracket);
        }

        /// <summary>
        /// The element segment names (`f[i]`) of the array field of target, made (and the array grown) when missing.
        /// </summary>
        static object Element(FieldInfo field, object target, string segment)
        {
            int bracket = segment.IndexOf('[');
            if (bracket < 0 && field.FieldType.IsClass && !field.FieldType.IsArray)
            {
                // `f.g`: g of the [Serializable] object in f (made when missing)
                object value = field.GetValue(target) ?? Activator.CreateInstance(field.FieldType);
                field.SetValue(target, value);
                return value;
            }
            if (bracket < 0 || !field.FieldType.IsArray)
            {
                throw new FormatException(segment + " is no element of an array");
            }
            int index = int.Parse(segment.Substring(bracket + 1, segment.Length - bracket - 2), CultureInfo.InvariantCulture);
            Type element = field.FieldType.GetElementType();
            Array array = (Array)field.GetValue(target) ?? Array.CreateInstance(element, 0);
            if (array.Length <= index)
            {
                Array grown = Array.CreateInstance(element, index + 1);
                Array.Copy(array, grown, array.Length);
                array = grown;
                field.SetValue(target, array);
            }
            if (array.GetValue(index) == null)
            {
                array.SetValue(Activator.CreateInstance(element), index);
            }
            return array.GetValue(index);
        }

        static FieldInfo FindField(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, DeclaredFields);
                if (f != null)
                {
                    return f;
                }
            }
            return null;
        }

        static Type ElementType(Type type)
        {
            if (type.IsArray)
            {
                return type.GetElementType();
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return type.GetGenericArguments()[0];
            }
            return null;
        }

        /// <summary>
        /// Splits a list of values at the commas outside quotes.
        /// </summary>
        static List<string> SplitList(string value)
        {
            List<string> items = new List<string>();
            StringBuilder item = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < value.Length; i++)
            {
                char ch = value[i];
                if (ch == '\\' && quoted && i + 1 < value.Length)
                {
                    item.Append(ch).Append(value[++i]);
                    continue;
                }
                if (ch == '"')
                {
                    quoted = !quoted;
                }
                if (ch == ',' && !quoted)
                {
                    items.Add(item.ToString().Trim());
                    item.Clear();
                    continue;
                }
                item.Append(ch);
            }
            if (item.ToString().Trim().Length > 0 || items.Count > 0)
            {
                items.Add(item.ToString().Trim());
            }
            return items;
        }

        static object Convert(Dictionary<string, GameObject> objects, string token, Type type)
        {
            if (typeof(Object).IsAssignableFrom(type) && token == "blank" && type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
            {
                return MakeBlank(type, type.Name);
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                GameObject target;
                if (!objects.TryGetValue(Normalize(token), out target))
                {
                    throw new ArgumentException("no object " + token);
                }
                if (type.IsAssignableFrom(typeof(GameObject)))
                {
                    return target;
                }
                if (type == typeof(Transform))
                {
                    return target.transform;
                }
                Component c = target.GetComponent(type);
                if (c == null)
                {
                    throw new ArgumentException(token + " has no " + type.Name);
                }
                return c;
            }
            if (type == typeof(string))
            {
                return Unquote(token);
            }
            if (type == typeof(bool))
            {
                return bool.Parse(token);
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, token.Replace('|', ','));
            }
            if (type == typeof(Vector3))
            {
                string[] xyz = token.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                return new Vector3(float.Parse(xyz[0], CultureInfo.InvariantCulture), float.Parse(xyz[1], CultureInfo.InvariantCulture), float.Parse(xyz[2], CultureInfo.InvariantCulture));
            }
            return System.Convert.ChangeType(token, type, CultureInfo.InvariantCulture);
        }

        static string Unquote(string token)
        {
            if (token.Length < 2 || token[0] != '"' || token[token.Length - 1] != '"')
            {
                return token;
            }
            StringBuilder s = new StringBuilder();
            for (int i = 1; i < token.Length - 1; i++)
            {
                char ch = token[i];
                if (ch == '\\' && i + 1 < token.Length - 1)
                {
                    ch = token[++i];
                    ch = ch == 'n' ? '\n' : (ch == 't' ? '\t' : ch);
                }
                s.Append(ch);
            }
            return s.ToString();
        }

        /// <summary>
        /// The Component class of that simple or full name in the loaded assemblies (the program's
        /// references are loaded when a name is not found).
        /// </summary>
        internal static Type FindClass(string name)
        {
            Type found = Lookup(name);
            if (found == null && !s_ReferencesLoaded)
            {
                s_ReferencesLoaded = true;
                Assembly entry = Assembly.GetEntryAssembly();
                if (entry != null)
                {
                    foreach (AssemblyName reference in entry.GetReferencedAssemblies())
                    {
                        try
                        {
                            Assembly.Load(reference);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                found = Lookup(name);
            }
            return found;
        }

        static Type Lookup(string name)
        {
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            if (s_Classes == null || s_AssemblyCount != assemblies.Length)
            {
                s_AssemblyCount = assemblies.Length;
                s_Classes = new Dictionary<string, List<Type>>();
                foreach (Assembly asm in assemblies)
                {
                    Type[] types;
                    try
                    {
                        types = asm.GetTypes();
                    }
                    catch (ReflectionTypeLoadException e)
                    {
                        types = e.Types;
                    }
                    foreach (Type t in types)
                    {
                        if (t == null || !typeof(Component).IsAssignableFrom(t) || t.IsGenericTypeDefinition)
                        {
                            continue;
                        }
                        foreach (string key in new string[] { t.Name, t.FullName })
                        {
                            List<Type> list;
                            if (!s_Classes.TryGetValue(key, out list))
                            {
                                list = new List<Type>();
                                s_Classes[key] = list;
                            }
                            if (!list.Contains(t))
                            {
                                list.Add(t);
                            }
                        }
                    }
                }
            }
            List<Type> candidates;
            if (!s_Classes.TryGetValue(name, out candidates))
            {
                return null;
            }
            return candidates.Find(t => t.Namespace == null) ?? candidates.Find(t => t.Namespace == "UnityEngine") ?? candidates[0];
        }

        /// <summary>
        /// Placeholders are made on the client's components and on UnityEngine's, not on NGUI's or PlayMaker's.
        /// </summary>
        static bool Fillable(Type type)
        {
            return type.Assembly != typeof(Object).Assembly || type.Namespace == "UnityEngine";
        }

        /// <summary>
        /// Fills the null serialized fields of a component or asset; owner is the object that takes the
        /// placeholder children (null for an asset, which gets blank assets only).
        /// </summary>
        static void Fill(object target, GameObject owner, List<Type> chain, int depth)
        {
            foreach (FieldInfo f in Serializer.Fields(target.GetType()))
            {
                Type type = f.FieldType;
                object value = f.GetValue(target);
                if (typeof(Object).IsAssignableFrom(type))
                {
                    if (value == null)
                    {
                        Object blank = MakePlaceholder(owner, f.Name, type, chain, depth);
                        if (blank is object)
                        {
                            f.SetValue(target, blank);
                        }
                    }
                }
                else if (value == null)
                {
                    f.SetValue(target, Serializer.NewValue(type, 0));
                }
                else if (Serializer.IsSerializableClass(type))
                {
                    Serializer.FillNulls(value, 1);
                }
            }
        }

        static Type Concrete(Type type)
        {
            if (type == typeof(Texture))
            {
                return typeof(Texture2D);
            }
            if (type == typeof(Collider))
            {
                return typeof(BoxCollider);
            }
            if (type == typeof(Renderer))
            {
                return typeof(MeshRenderer);
            }
            return type.IsAbstract || type.IsInterface || type.ContainsGenericParameters ? null : type;
        }

        static Object MakePlaceholder(GameObject owner, string name, Type fieldType, List<Type> chain, int depth)
        {
            Type type = Concrete(fieldType);
            if (type == null)
            {
                return null;
            }
            bool descend = depth + 1 < MaxDepth && !chain.Contains(type);
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                if (owner == null)
                {
                    return null;
                }
                GameObject child = NewChild(owner, name);
                if (type == typeof(GameObject))
                {
                    return child;
                }
                if (type == typeof(Transform))
                {
                    return child.transform;
                }
                Component c = child.AddComponent(type);
                if (descend && Fillable(type))
                {
                    chain.Add(type);
                    Fill(c, child, chain, depth + 1);
                    chain.Remove(type);
                }
                return c;
            }
            Object blank = (Object)Activator.CreateInstance(type, true);
            blank.name = name;
            if (descend)
            {
                chain.Add(type);
                Fill(blank, null, chain, depth + 1);
                chain.Remove(type);
            }
            return blank;
        }

        /// <summary>
        /// A blank asset of the type (an asset GameObject for a GameObject or a component).
        /// </summary>
        internal static Object MakeBlank(Type type, string name)
        {
            type = Concrete(type);
            if (type == null)
            {
                return null;
            }
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = new GameObject(name, true);
                if (type == typeof(GameObject) || type == typeof(Transform))
                {
                    return type == typeof(GameObject) ? (Object)go : go.transform;
                }
                Component c = go.AddComponent(type);
                if (Fillable(type))
                {
                    List<Type> chain = new List<Type>();
                    chain.Add(type);
                    Fill(c, go, chain, 0);
                }
                return c;
            }
            List<Type> none = new List<Type>();
            return MakePlaceholder(null, name, type, none, 0);
        }
    }
}
