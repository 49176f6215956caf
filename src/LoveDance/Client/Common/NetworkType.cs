/*
 * Network kinds from None 0 up to MAX 5.
 */
namespace LoveDance.Client.Common
{
    public enum NetworkType
    {
        None,

        Wifi,

        Carry_2G,

        Carry_3G,

        Carry_4G,

        MAX
    }
}
