namespace LoveDance.Client.Common
{
    /// <summary>
    /// Song difficulty: None 0 to Hard 3, Max 4.
    /// </summary>
    public enum SongLevel
    {
        None = 0,
        Easy = 1,
        Normal = 2,
        Hard = 3,
        Max = 4,
    }
}
