/*
 * Room role kinds; Null is an alias of None 0.
 */
namespace LoveDance.Client.Common
{
    public enum RoleRoomType
    {
        None = 0,
        Null = None,
        Dancer = 1,     //舞者
        Audience = 2,   //观众
        Operator = 3,    //操作人员
        Max = 4
    }
}
