using UnityEngine;

/// <summary>
/// The object that runs the coroutines of the main logic (loads, scene changes, network follow-ups),
/// so that they outlive the windows and scenes that start them.
/// </summary>
public class MainCoroutine : MonoBehaviour
{
    private static MainCoroutine s_MainCoroutine = null;

    /// <summary>
    /// Null until InitMainCoroutine has run.
    /// </summary>
    public static MainCoroutine mainCoroutine
    {
        get { return s_MainCoroutine; }
    }

    /// <summary>
    /// Creates the runner once; it is kept across level loads.
    /// </summary>
    public static void InitMainCoroutine()
    {
        if (s_MainCoroutine == null)
        {
            GameObject go = new GameObject("MainCoroutine");
            DontDestroyOnLoad(go);
            s_MainCoroutine = go.AddComponent<MainCoroutine>();
        }
    }

    private void OnDestroy()
    {
        if (s_MainCoroutine == this)
        {
            s_MainCoroutine = null;
        }
    }
}
