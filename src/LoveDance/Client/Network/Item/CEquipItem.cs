namespace LoveDance.Client.Network.Item
{
    /// <summary>
    /// A cloth, badge, ring or vehicle; a cloth may carry a cloth effect (0: none).
    /// </summary>
    public class CEquipItem : CItemBase
    {
        public uint m_EffectId = 0;

        /// <summary>
        /// The slot (an ItemCloth_Type value).
        /// </summary>
        public int GetClothPos()
        {
            return m_ItemInfo != null ? m_ItemInfo.GetClothPos() : 0;
        }
    }
}
