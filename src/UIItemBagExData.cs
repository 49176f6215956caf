using LoveDance.Client.Common;

/// <summary>
/// Passed as WndData.ExData when opening the item bag from another window: where it came from, and
/// the window that one was opened from.
/// </summary>
public class UIItemBagExData
{
    public UIFlag m_FromUIFlag = UIFlag.None;
    public UIFlag m_InitFlag = UIFlag.None;
}
