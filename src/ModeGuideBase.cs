using LoveDance.Client.Common;

/// <summary>
/// The teaching of a song mode: the window that teaches it, whether it plays the guide's song and
/// whether a teacher (the NPC) dances beside the player.
/// </summary>
public class ModeGuideBase
{
    private readonly SongMode m_Mode;
    private readonly UIFlag m_GuideWnd;
    private readonly bool m_bNeedNPC;

    public ModeGuideBase(SongMode mode, UIFlag guideWnd, bool needNPC)
    {
        m_Mode = mode;
        m_GuideWnd = guideWnd;
        m_bNeedNPC = needNPC;
    }

    public SongMode Mode
    {
        get { return m_Mode; }
    }

    public UIFlag GuideWnd
    {
        get { return m_GuideWnd; }
    }

    /// <summary>
    /// Every teaching plays its own song, so the background songs stop.
    /// </summary>
    public bool NeedLoadGuideMusic()
    {
        return true;
    }

    public bool NeedLoadNPCGuide()
    {
        return m_bNeedNPC;
    }
}
