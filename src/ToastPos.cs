/// <summary>
/// Where a toast shows: one of the nine anchors of the screen, or the toast prefab's default place.
/// </summary>
public enum ToastPos
{
    Default = 0,
    TopLeft,
    Top,
    TopRight,
    Left,
    Center,
    Right,
    BottomLeft,
    Bottom,
    BottomRight,
}
