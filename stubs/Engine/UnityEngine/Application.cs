// Stand-in of the Unity engine: the running program, its platform, its data folders and the level loaded.
// The folders are settings: ENGINE_RES_DIR (read-only data, default the nearest res/ folder above the
// working or program folder) and ENGINE_DATA_DIR (writable, default .data/ beside that res/ folder).
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        static LogCallback s_LogCallback;
        static string s_ResDir;
        static string s_DataDir;

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        /// <summary>
        /// Set by Quit; the host ends its loop.
        /// </summary>
        public static bool HasQuit { get; private set; }

        /// <summary>
        /// The folder of the program's read-only data (res/).
        /// </summary>
        public static string dataPath
        {
            get
            {
                if (s_ResDir == null)
                {
                    s_ResDir = Environment.GetEnvironmentVariable("ENGINE_RES_DIR");
                    if (string.IsNullOrEmpty(s_ResDir))
                    {
                        s_ResDir = FindUp(Directory.GetCurrentDirectory()) ?? FindUp(AppContext.BaseDirectory) ?? Path.GetFullPath("res");
                    }
                    s_ResDir = Path.GetFullPath(s_ResDir).TrimEnd('/', '\\');
                }
                return s_ResDir;
            }
            set { s_ResDir = value; }
        }

        /// <summary>
        /// The writable folder of the program (settings, saved files, PlayerPrefs).
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                if (s_DataDir == null)
                {
                    s_DataDir = Environment.GetEnvironmentVariable("ENGINE_DATA_DIR");
                    if (string.IsNullOrEmpty(s_DataDir))
                    {
                        s_DataDir = Path.Combine(Path.GetDirectoryName(dataPath), ".data");
                    }
                    s_DataDir = Path.GetFullPath(s_DataDir).TrimEnd('/', '\\');
                    Directory.CreateDirectory(s_DataDir);
                }
                return s_DataDir;
            }
            set
            {
                s_DataDir = value;
                Directory.CreateDirectory(value);
            }
        }

        static string FindUp(string dir)
        {
            for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
            {
                string res = Path.Combine(d.FullName, "res");
                if (Directory.Exists(res))
                {
                    return res;
                }
            }
            return null;
        }

        public static void RegisterLogCallback(LogCallback handler)
        {
            s_LogCallback = handler;
        }

        internal static void OnLog(string condition, string stackTrace, LogType type)
        {
            if (s_LogCallback != null)
            {
                s_LogCallback(condition, stackTrace, type);
            }
        }

        /// <summary>
        /// The name of the last level loaded.
        /// </summary>
        public static string loadedLevelName { get; internal set; } = string.Empty;

        /// <summary>
        /// Loads the level at the end of the frame (see Levels.cs).
        /// </summary>
        public static void LoadLevel(string name)
        {
            Levels.Request(name);
        }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            return Levels.Request(levelName);
        }

        public static void Quit()
        {
            HasQuit = true;
        }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }
    }
}
