/*
 * Scroll announcement sources; None -1, Default 0.
 */
namespace LoveDance.Client.Common
{
    public enum ScrollAnType
    {
        None=0-1,
        Default=0,
        Admin,
        Player,
    }
}
