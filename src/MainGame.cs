using UnityEngine;

/// <summary>
/// The game's root object of the first scene: it lives for the whole run and runs coroutines
/// that must outlive any window or scene.
/// </summary>
public class MainGame : MonoBehaviour
{
    private static MainGame s_MainGame = null;

    public static MainGame maingame
    {
        get { return s_MainGame; }
    }

    /// <summary>
    /// Set while the application is paused (sent to the background); the disconnect handler clears it.
    /// </summary>
    public bool ApplicationPause { get; set; }

    private void Awake()
    {
        s_MainGame = this;
        DontDestroyOnLoad(gameObject);
    }

    private void OnApplicationPause(bool pause)
    {
        ApplicationPause = pause;
    }

    private void OnDestroy()
    {
        if (s_MainGame == this)
        {
            s_MainGame = null;
        }
    }
}
