/*
 * Ownership marker: Other 0, Me 1.
 */
namespace LoveDance.Client.Common
{
    public enum PrivateType
    {
        Other,      //别人的
        Me          //我自己
    }
}
