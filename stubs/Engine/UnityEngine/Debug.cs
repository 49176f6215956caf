// Stand-in of the Unity engine: the log, written to the console (standard error) and to the log callback.
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4,
    }

    public static class Debug
    {
        /// <summary>
        /// When cleared, nothing is written to the console (the callback still runs).
        /// </summary>
        public static bool ToConsole = true;

        static void Write(LogType type, string text, string stackTrace)
        {
            if (ToConsole)
            {
                Console.Error.WriteLine("[" + type + "] " + text + (Environment.GetEnvironmentVariable("ENGINE_TRACE") == "1" ? "\n" + stackTrace : ""));
            }
            Application.OnLog(text, stackTrace, type);
        }

        public static void Log(object message)
        {
            Write(LogType.Log, message == null ? "Null" : message.ToString(), string.Empty);
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, message == null ? "Null" : message.ToString(), string.Empty);
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, message == null ? "Null" : message.ToString(), string.Empty);
        }

        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? string.Empty);
        }
    }
}
