namespace LoveDance.Client.Data.ClothEffect
{
    /// <summary>
    /// A cloth effect (a row of res/Data/ClothEffect.txt): its level, the cloth slot it is made for
    /// (an ItemCloth_Type), its suit, the cloth item shown with it in the library and the effect it
    /// levels up to (0: the top level).
    /// </summary>
    public class ClothEffectInfo
    {
        public uint m_EffectID = 0;
        public ushort m_Level = 0;
        public byte m_ItemClothType = 0;
        public uint m_SuitID = 0;
        public uint m_RelatedItemId = 0;
        public uint m_NextLevelEffectId = 0;
    }
}
