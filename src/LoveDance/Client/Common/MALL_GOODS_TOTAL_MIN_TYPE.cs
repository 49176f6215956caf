/*
 * Mall sub-type indices 0 to 3.
 */
namespace LoveDance.Client.Common
{
    public enum MALL_GOODS_TOTAL_MIN_TYPE
    {
        /// <summary>
        /// BEGIN -1 and MAX 4 bound that range.
        /// </summary>
        GOODS_MIN_TYPE_BEGIN = -1,
        GOODS_MIN_TYPE_0 = 0,
        GOODS_MIN_TYPE_1,
        GOODS_MIN_TYPE_2,
        GOODS_MIN_TYPE_3,
        GOODS_MIN_TYPE_MAX
    }
}
