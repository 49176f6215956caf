/*
 * Magic array reward grades, Lev_A 0 to Lev_D 3.
 */
namespace LoveDance.Client.Common
{
    public enum MagicArrayRewardLevel
    {
        Lev_A = 0,
        Lev_B = 1,
        Lev_C = 2,
        Lev_D = 3,
    }
}
