/// <summary>
/// The cloth effect success window's data (UIFlag.UI_ClothEffectSuc): what happened, to which cloth
/// and the effect it has now.
/// </summary>
public class ClothEffectSucWndParm
{
    public ClothEffectSucType m_SucType = ClothEffectSucType.Replace;
    public uint m_ItemType = 0;
    public uint m_EffectId = 0;
}
