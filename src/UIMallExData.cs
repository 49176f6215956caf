using LoveDance.Client.Common;

/// <summary>
/// What the mall is opened with: the window it came from, the window to go back to, and the
/// category to show first.
/// </summary>
public class UIMallExData
{
	public UIFlag m_FromUIFlag = UIFlag.None;
	public UIFlag m_InitUIFlag = UIFlag.None;
	public MallUICategory m_Category = MallUICategory.All;
}
