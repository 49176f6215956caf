/// <summary>
/// Ids of the platform SDK builds.
/// </summary>
public enum PID
{
    Internal = 0,
    VTCINDONESIA = 1,
}
