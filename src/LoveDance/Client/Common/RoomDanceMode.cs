/*
 * Room dance modes: SINGLE 0, TEAM 1.
 */
namespace LoveDance.Client.Common
{
    public enum RoomDanceMode
    {
        SINGLE = 0,
        TEAM
    }
}
