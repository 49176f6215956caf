namespace LoveDance.Client.Data.ClothEffect
{
    /// <summary>
    /// A seven-colour colour (a row of res/Data/ClothEffectColor.txt) and the preview clothes of
    /// each sex.
    /// </summary>
    public class ClothEffectColorInfo
    {
        public uint m_Color = 0;
        public ClothEffectColorCloth m_BoyCloth = new ClothEffectColorCloth();
        public ClothEffectColorCloth m_GirlCloth = new ClothEffectColorCloth();
    }
}
