namespace LoveDance.Client.Common
{
    /// <summary>
    /// None 0 is the default; states follow position, Wait 1 to End 7.
    /// </summary>
    public enum RoleRoomState
    {
        None = 0,
        Wait,   //等待
        NoReady = Wait, // a dancer taking back its ready waits again
        Prepare = Wait, // the live room's name of the same
        Equip,    //组装
        Ready,     //准备
        ToStart,    //开始
        Start,
        ToEnd,      //结束
        End     
    }
}
