namespace LoveDance.Client.Data.Studio
{
    /// <summary>
    /// The StudioTheme table's ids of the special themes, past the StudioType ones.
    /// </summary>
    public enum StudioThemeTableIndex
    {
        XuliangZhuanchang = 6,
    }
}
