/*
 * Badge item subtypes numbered from 1.
 */
namespace LoveDance.Client.Common
{
    public enum ItemBadge_Type
    {
        ItemBadge_Type_WeddingRing = 1,// 婚戒
        ItemBadge_Type_SpecialRing,//情侣戒指
        ItemBadge_Type_VIPBadge,
        ItemBadge_Type_ShowEffect,
        ItemBadge_Type_ExpEffect,
        ItemBadge_Type_CardDesign,

        /// <summary>
        /// Max is 7, one past CardDesign at 6.
        /// </summary>
        Max
    }
}
