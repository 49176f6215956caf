/// <summary>
/// The traditional-mode sounds as the heart-beat mode plays them.
/// </summary>
public class CHeartBeatSound : CTranditionalSound
{
}
