using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Receives the platform SDK's messages: the SDK sends "OnThirdMessage" to the object named
/// PT_ThirdNoticer with "key|data", and the callback registered under key gets data.
/// </summary>
public class PT_ThirdNoticer : MonoBehaviour
{
    public const string OBJECT_NAME = "PT_ThirdNoticer";

    private static readonly Dictionary<string, PCallback<string>> s_Callbacks = new Dictionary<string, PCallback<string>>();
    private static PT_ThirdNoticer s_Instance = null;

    public static void InitThirdNoticer()
    {
        if (s_Instance == null)
        {
            GameObject go = new GameObject(OBJECT_NAME);
            Object.DontDestroyOnLoad(go);
            s_Instance = go.AddComponent<PT_ThirdNoticer>();
        }
    }

    /// <summary>
    /// A second callback under the same key replaces the first.
    /// </summary>
    public static void RegisterMessageCallback(string key, PCallback<string> cb)
    {
        if (!string.IsNullOrEmpty(key) && cb != null)
        {
            s_Callbacks[key] = cb;
        }
    }

    public static void RemoveAllMessageCallback()
    {
        s_Callbacks.Clear();
    }

    private void OnDestroy()
    {
        if (s_Instance == this)
        {
            s_Instance = null;
        }
    }

    private void OnThirdMessage(string message)
    {
        if (message == null)
        {
            return;
        }
        int split = message.IndexOf('|');
        string key = split < 0 ? message : message.Substring(0, split);
        string data = split < 0 ? string.Empty : message.Substring(split + 1);

        PCallback<string> cb;
        if (s_Callbacks.TryGetValue(key, out cb))
        {
            cb(data);
        }
        else
        {
            Debug.LogWarning("PT_ThirdNoticer: no callback of key " + key);
        }
    }
}
