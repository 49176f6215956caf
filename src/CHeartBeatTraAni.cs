/// <summary>
/// The traditional-mode effects as the heart-beat mode shows them.
/// </summary>
public class CHeartBeatTraAni : CTranditionalAnimation
{
}
