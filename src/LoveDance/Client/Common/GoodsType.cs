/*
 * Mall goods categories indexed from 0, with COUNT as their total.
 */
namespace LoveDance.Client.Common
{
    public enum GoodsType
    {
        /// <summary>
        /// 0 - 1 is -1, so NONE lies below HOT.
        /// </summary>
        NONE = 0 - 1,
        HOT = 0,
        REBATE,
        NEW,
        RECOMMEND,
        //衣服
        HAIRSTYLE,
        JACKET,
        TROUSERS,
        SHOES,
        PROPS,
        BADGE,
        //套装+移动
        HANDWING,
        OTHER,
        //宝物
        PRECIOUS,
        //结婚戒指
        WEDDINGRING,
        //宠物蛋
        PET_EGG,
        //宠物道具
        PET_ITEM,
        //载具
        VEHICLE,
        /// <summary>
        /// COUNT is 17, one past VEHICLE at 16.
        /// </summary>
        COUNT
    }
}
