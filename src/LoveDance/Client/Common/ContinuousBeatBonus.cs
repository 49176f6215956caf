namespace LoveDance.Client.Common
{
    /// <summary>
    /// Bonus levels for a run of good beats, ordered so that a higher level compares greater.
    /// </summary>
    public enum ContinuousBeatBonus
    {
        None = 0,
        Lv1 = 1,
        Lv2 = 2,
        Lv3 = 3,
        Lv4 = 4,
        Lv5 = 5,
        Bonus50percents = Lv3,
        Bonus75percents = Lv4,
    }
}
