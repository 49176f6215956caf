/*
 * Goods coin filter: None 0, ALL 1, MB 2, GlodCoin 3.
 */
namespace LoveDance.Client.Common
{
    public enum GoodsCoinCategory
    {
        None,
        ALL,
        MB,
        GlodCoin,
    }
}
