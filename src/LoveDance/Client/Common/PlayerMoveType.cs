namespace LoveDance.Client.Common
{
    /// <summary>
    /// None 0 is the default, so an unset value counts as stopped.
    /// </summary>
    public enum PlayerMoveType
    {
        None,      //停止移动
        Walk,      //正常行走  
        Fly,       //以飞行器飞行
        SelfControl, //the start value of a saved move type (UIMallControl)
    }
}
