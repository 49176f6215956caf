/// <summary>
/// The corner of its anchor toward which a hint bubble points.
/// </summary>
public enum BubblePos
{
    TL,
    TR,
    BL,
    BR,
}
