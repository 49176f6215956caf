/*
 * Mall purchase sources, from the cart at 0 to QUICKBILLANDUSED 3.
 */
namespace LoveDance.Client.Common
{
    public enum MALL_GOODS_BUYFROM_TYPE
    {

        /// <summary>
        /// BEGIN is -1 and MAX is 4.
        /// </summary>
        GOODS_BUYFROM_TYPE_BEGIN = 0 - 1,
        GOODS_BUYFROM_TYPE_SHOPCART = 0,
        GOODS_BUYFROM_TYPE_SAVEMOULD,
        GOODS_BUYFROM_TYPE_QUICKBILL,
        GOODS_BUYFROM_TYPE_QUICKBILLANDUSED,
        GOODS_BUYFROM_TYPE_MAX,
    }
}
