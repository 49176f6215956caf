/*
 * Studio member states; NotReady aliases Free 0.
 */
namespace LoveDance.Client.Common
{
    /// <summary>
    ///  摄影棚中建好房间中的人员状态
    /// </summary>
    public enum StudioPlayerState
    {
        Free = 0,
        Ready,
        NotReady = Free,
    }
}
