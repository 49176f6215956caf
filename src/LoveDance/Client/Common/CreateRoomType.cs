namespace LoveDance.Client.Common
{
    /// <summary>
    /// The kind of a room, sent to the server as a byte; Normal is 1, the kind the room screen starts.
    /// </summary>
    public enum CreateRoomType
    {
        None = 0,
        Normal = 1,     //普通房间
        ProcGuide = 2,  //新手引导
        Challenge = 3,  //舞团挑战
        Lantern = 4,    //灯笼关卡
        Randy = 5,      //随机匹配
    }
}
