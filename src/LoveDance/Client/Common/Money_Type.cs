/*
 * Currency kinds: None 0, MB 1, GoldCoin 2, MBbind 3.
 */
namespace LoveDance.Client.Common
{
    public enum Money_Type
    {
        None = 0,
        MB = 1,
        GoldCoin = 2,

        MBbind = 3,
        
    }
}
