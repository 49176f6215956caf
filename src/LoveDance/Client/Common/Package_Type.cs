/*
 * Package kinds: Invalid 0, New 1, All 2.
 */
namespace LoveDance.Client.Common
{
    public enum Package_Type
    {
        Invalid = 0,
        New = 1,
        All = 2
    }
}
