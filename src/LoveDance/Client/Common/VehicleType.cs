namespace LoveDance.Client.Common
{
    /// <summary>
    /// None 0 is the default; Land 1 and Air 2 are explicit.
    /// </summary>
    public enum VehicleType
    {
        None = 0,//无
        Land = 1,   //陆行
        Air = 2,    //飞行
    }
}
