namespace LoveDance.Client.Data.ClothEffect
{
    /// <summary>
    /// The clothes (item types, 0: none) a preview wears to show a seven-colour colour.
    /// </summary>
    public class ClothEffectColorCloth
    {
        public uint m_ItemHair = 0;
        public uint m_ItemFace = 0;
        public uint m_ItemBody = 0;
        public uint m_ItemGloves = 0;
        public uint m_ItemLeg = 0;
        public uint m_ItemShoes = 0;
        public uint m_ItemSuit = 0;
        public uint m_ItemSkin = 0;
    }
}
