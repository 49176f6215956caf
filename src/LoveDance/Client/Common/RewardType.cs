/*
 * Reward tier: NoneVip 0, Vip 1.
 */
namespace LoveDance.Client.Common
{
    public enum RewardType
    {
        NoneVip = 0,
        Vip = 1
    }
}
