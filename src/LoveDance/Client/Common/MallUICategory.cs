/*
 * Mall window categories with explicit values 0 to 16.
 */
namespace LoveDance.Client.Common
{
    /// <summary>
    /// 商城界面中的类型
    /// </summary>
    public enum MallUICategory
    {
        All = 0, //UI界面的category
        New = 1,
        Hot = 2,
        Rebate = 3,
        Gold = 4,
        Cloth = 5,
        Hair = 6,
        Coat = 7,
        Pant = 8,
        Shoes = 9,
        Decs = 10,
        Badge = 11,
        Other = 12,
        Wing = 13,
        WeddingRing = 14,
        Prop = 15,
        /// <summary>
        /// Precious 16 is the highest value, and no count member follows it.
        /// </summary>
        Precious = 16,
    }
}
