namespace LoveDance.Client.Common
{
    /// <summary>
    /// Values follow position, Idle 0 to End 5; append new states after End.
    /// </summary>
    public enum LiveRoomStatus
    {
        Idle,   //等待开始状态
        Preparing,//准备时间
        Waiting,//准备就绪
        Playing,//游戏过程
        Ending, //结束时间
        End,    //游戏结束状态
    }
}
