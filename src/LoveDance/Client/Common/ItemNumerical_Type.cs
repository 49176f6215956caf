/*
 * Numeric item kinds with explicit values 0 to 8.
 */
namespace LoveDance.Client.Common
{
    public enum ItemNumerical_Type
    {
        None = 0,
        Money = 1,
        MCoin = 2,
        MBCoin = 3,
        EXP = 4,
        Honor = 5, //贡献点
        Contribution = 6, //贡献度
        VipValue = 7,
        Intimacy = 8,

        /// <summary>
        /// Max is 9.
        /// </summary>
        Max,
    }
}
