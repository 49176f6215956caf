/*
 * Magic array draw counts: 0 single, 1 ten draws.
 */
namespace LoveDance.Client.Common
{
    public enum MagicArrayCallType
    {
        CallOnce = 0,
        CallTenTimes = 1,
    }
}
