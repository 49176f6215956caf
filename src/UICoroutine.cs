using UnityEngine;

/// <summary>
/// The object that runs the coroutines of the windows (showing and switching windows), so that a
/// window may start one that outlives its own hiding.
/// </summary>
public class UICoroutine : MonoBehaviour
{
    private static UICoroutine s_UICoroutine = null;

    /// <summary>
    /// Null until InitUICoroutine has run.
    /// </summary>
    public static UICoroutine uiCoroutine
    {
        get { return s_UICoroutine; }
    }

    /// <summary>
    /// Creates the runner once; it is kept across level loads.
    /// </summary>
    public static void InitUICoroutine()
    {
        if (s_UICoroutine == null)
        {
            GameObject go = new GameObject("UICoroutine");
            DontDestroyOnLoad(go);
            s_UICoroutine = go.AddComponent<UICoroutine>();
        }
    }

    private void OnDestroy()
    {
        if (s_UICoroutine == this)
        {
            s_UICoroutine = null;
        }
    }
}
