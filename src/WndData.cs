/// <summary>
/// What a window is shown with: UIMgr hands it to UIWnd.OnShowWnd; ExData is the caller's
/// parameter (null when none was given).
/// </summary>
public class WndData
{
    private object m_ExData = null;

    public WndData(object exData)
    {
        m_ExData = exData;
    }

    public object ExData
    {
        get { return m_ExData; }
    }
}
