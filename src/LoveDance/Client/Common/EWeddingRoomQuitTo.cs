/*
 * Wedding room exit target; QuitTo_None is 0.
 */
namespace LoveDance.Client.Common
{
    public enum EWeddingRoomQuitTo
    {
        QuitTo_None,
        QuitTo_WeddingHall,
        QuitTo_LanternWorld,
    }
}
