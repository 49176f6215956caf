/*
 * Mall top-level goods tabs, from ALL 0 to BADGE 4.
 */
namespace LoveDance.Client.Common
{
    public enum MALL_GOODS_TOTAL_TYPE
    {
        /// <summary>
        /// BEGIN is -1; MAX is 5.
        /// </summary>
        GOODS_TYPE_BEGIN = 0 - 1,
        GOODS_TYPE_ALL = 0,
        GOODS_TYPE_HOT,
        GOODS_TYPE_CLOTH,
        GOODS_TYPE_EXPENDABLE,
        GOODS_TYPE_BADGE,
        GOODS_TYPE_MAX,
    }
}
