using LoveDance.Client.Common;

/// <summary>
/// How the cloth effect window opens: the zone to show, the cloth chosen and the window it came from.
/// </summary>
public class ClothEffectUIParam
{
    public enum Zone
    {
        Pick,
        Replace,
        LevelUp,
    }

    public Zone m_Zone = Zone.Replace;
    public uint m_itemType = 0;
    public UIFlag m_FromUIFlag = UIFlag.None;
}
