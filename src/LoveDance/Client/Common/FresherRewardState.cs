namespace LoveDance.Client.Common
{
/// <summary>
/// InValid is 0, so an unassigned state reads as invalid, not received.
/// </summary>
public enum FresherRewardState
    {
        InValid, ///< 无效的BUFF
        Received, ///< 已经领取
        UnReceived, ///< 还没领取
        CannotReceive, ///< 没有资格,资格不足
        ReceiveAgain, ///< 重复领取
    }
}
