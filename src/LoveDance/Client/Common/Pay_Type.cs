/*
 * Payment modes with explicit values; MBbind is 4, after GlodCoin.
 */
namespace LoveDance.Client.Common
{
    public enum Pay_Type
    {
        None = 0,
        MB = 1,
        MBbindAndGlodCoinPencent = 2,
        GlodCoin = 3,

        MBbind=4
    }
}
