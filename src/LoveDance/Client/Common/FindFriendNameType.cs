/*
 * Friend search fields 0 to 3, with Max 4 counting them.
 */
namespace LoveDance.Client.Common
{
    public enum FindFriendNameType
    {
        Level, 
        Sex, 
        Age, 
        Constellation, 
        Max
    }
}
