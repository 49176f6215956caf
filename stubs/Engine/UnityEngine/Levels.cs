// Stand-in of the Unity engine: loading levels. A level is the view res/Levels/<name>.view; the children of its
// root are the scene's root objects (its root only names the level). A load takes place at the end of the
// frame: every scene root not marked DontDestroyOnLoad is destroyed, then the level's roots are copied into
// the scene (keeping their names) and run their messages. A level without a file gives an empty scene.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    internal static class Levels
    {
        static string s_Pending;
        static readonly List<AsyncOperation> s_Operations = new List<AsyncOperation>();

        internal static AsyncOperation Request(string name)
        {
            s_Pending = name;
            AsyncOperation op = new AsyncOperation();
            s_Operations.Add(op);
            return op;
        }

        /// <summary>
        /// Loads the level asked for during the frame; called by the frame loop at its end.
        /// </summary>
        internal static void Process()
        {
            if (s_Pending == null)
            {
                return;
            }
            string name = s_Pending;
            s_Pending = null;
            AsyncOperation[] operations = s_Operations.ToArray();
            s_Operations.Clear();
            foreach (GameObject root in EngineHost.Roots())
            {
                if (!root.m_DontDestroyOnLoad)
                {
                    EngineHost.DestroyNow(root);
                }
            }
            string path = Path.Combine(Application.dataPath, "Levels", name + ".view");
            string text = File.Exists(path) ? File.ReadAllText(path) : null;
            Application.loadedLevelName = name;
            if (Views.IsView(text))
            {
                GameObject level = Views.Build(text, name);
                if (level.m_Components.Count > 1)
                {
                    Debug.LogWarning("Level " + name + ": the components of its root are not loaded; put them on a child");
                }
                Cloner.CloneLevel(level);
                EngineHost.DestroyNow(level);
            }
            else
            {
                Debug.LogWarning("Level " + name + ": no view " + path + "; the scene is empty");
            }
            foreach (AsyncOperation op in operations)
            {
                op.m_IsDone = true;
            }
        }

        internal static void Reset()
        {
            s_Pending = null;
            s_Operations.Clear();
        }
    }
}
