/// <summary>
/// The world camera's state kept across scenes for the role.
/// </summary>
public static class WorldCameraControl
{
    /// <summary>
    /// Forgets the role's camera state when its data is destroyed; the camera keeps nothing yet.
    /// </summary>
    public static void ClearCache()
    {
    }
}
