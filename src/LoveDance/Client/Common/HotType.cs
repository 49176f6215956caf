namespace LoveDance.Client.Common
{
    /// <summary>
    /// None is 0 and the default; AllServer is 1, Room 2.
    /// </summary>
    public enum HotType
    {
        //无
        None,
        //全服热点
        AllServer,
        //房间热点
        Room
    }
}
