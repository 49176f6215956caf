using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Writes the engine's log to a file once MainLogic redirects it (SystemSetting IsLogFile).
/// </summary>
public static class XQDebug
{
    private static string s_LogPath = null;

    /// <summary>
    /// Starts a new log file at the path.
    /// </summary>
    public static void InitLogFile(string path)
    {
        s_LogPath = path;
        string dir = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);
        }
        File.WriteAllText(path, "--- log started " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " ---" + Environment.NewLine);
    }

    /// <summary>
    /// The engine's log callback: one line per message, with the stack trace of errors and
    /// exceptions.
    /// </summary>
    public static void HandleLog(string condition, string stackTrace, LogType type)
    {
        if (s_LogPath == null)
        {
            return;
        }
        string line = DateTime.Now.ToString("HH:mm:ss") + " [" + type + "] " + condition + Environment.NewLine;
        if ((type == LogType.Error || type == LogType.Exception) && !string.IsNullOrEmpty(stackTrace))
        {
            line += stackTrace + Environment.NewLine;
        }
        File.AppendAllText(s_LogPath, line);
    }
}
