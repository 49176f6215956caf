/*
 * Studio room states; Begin is 4, numbered after End 3.
 */
namespace LoveDance.Client.Common
{
    /// <summary>
    /// 摄影棚创建房间的状态
    /// </summary>
    public enum StudioState
    {
        None = 0,
        Free = 1,
		Ready = 2,
        End = 3,
        Begin = 4,
    }
}
