using LoveDance.Client.Common;

/// <summary>
/// The teaching of each song mode that has one (null for the others); only Osu is taught beside the
/// teacher (GuideOsuMatch).
/// </summary>
public static class ModeGuideFactory
{
    public static ModeGuideBase Create(SongMode mode)
    {
        switch (mode)
        {
            case SongMode.Osu:
                return new ModeGuideBase(mode, UIFlag.UI_GuideOsu, true);
            case SongMode.Rhythm:
                return new ModeGuideBase(mode, UIFlag.UI_GuideRhythm, false);
            case SongMode.Audition:
                return new ModeGuideBase(mode, UIFlag.UI_GuideAudition, false);
            case SongMode.Rainbow:
                return new ModeGuideBase(mode, UIFlag.UI_GuideRainbow, false);
            case SongMode.SuperOsu:
                return new ModeGuideBase(mode, UIFlag.UI_GuideSuperOsu, false);
            default:
                return null;
        }
    }
}
