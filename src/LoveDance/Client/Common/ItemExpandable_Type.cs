namespace LoveDance.Client.Common
{
    /// <summary>
    /// Kinds of expendable items (CItemInfo.m_anType[1] of an ItemClassType_Expendable item).
    /// </summary>
    public enum ItemExpandable_Type
    {
        Normal = 0,
        Initiative,
        Packet,
        Box,
        DynamicBox,
        PetEgg,
        PetItem,
        EffectSeal,
        Transform,
    }
}
