/// <summary>
/// Where a window that hands out VIP rewards was opened from (VipWndParam.m_nGetRewardFrom,
/// VIPData's reward-from list).
/// </summary>
public static class WndPostion
{
    public const byte POS_LEVEL_UP = 1;
}
