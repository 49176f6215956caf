namespace LoveDance.Client.Common
{
    /// <summary>
    /// A dancer's grade at the end of a song, from the server as a byte; None 0 means not graded.
    /// </summary>
    public enum RoomDanceGrade
    {
        None = 0,
        D,
        C,
        B,
        A,
        S,
        SS,
    }
}
