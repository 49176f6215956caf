using System.Collections;

public static partial class UIMgr
{
    /// <summary>
    /// Opens the window that teaches the guide's mode, with exData for it.
    /// </summary>
    public static IEnumerator LoadGuide(ModeGuideBase modeGuide, object exData)
    {
        IEnumerator itor = ShowUIAsync(modeGuide.GuideWnd, exData);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }
}
