/// <summary>
/// The function a queued reward window belongs to (ShowRewardsManage).
/// </summary>
public enum FunctionType
{
    VIP = 1,
}
