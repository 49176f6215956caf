using UnityEngine;

/// <summary>
/// The clip range (near, far) of a camera that shows a model in a window: each kind of window camera
/// sees its own depth range, so that models shown at once don't appear in each other's cameras.
/// </summary>
public class CameraLevel
{
    public static readonly Vector2 Default = new Vector2(0.3f, 1000f);
    public static readonly Vector2 UIPlayer = new Vector2(5f, 10f);
    public static readonly Vector2 UICross = new Vector2(6.5f, 8.5f);

    private Vector2 m_Level;

    public CameraLevel(Vector2 level)
    {
        m_Level = level;
    }

    public Vector2 Level
    {
        get { return m_Level; }
    }
}
