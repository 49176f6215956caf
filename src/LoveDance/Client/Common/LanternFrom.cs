namespace LoveDance.Client.Common
{
    /// <summary>
    /// Which lantern story is told, as the server numbers it: the star dust letter, a zone's
    /// opening, a stage's opening (after which the stage starts) and a stage's ending.
    /// </summary>
    public enum LanternFrom
    {
        None = 0,
        StarDustLetter = 1,
        EnterZone = 2,
        NewZoneWalk = 3,
        EndStory = 4,
    }
}
