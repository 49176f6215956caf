/*
 * Team colours: NONE 0, RED 1, BLUE 2, MAX 3.
 */
namespace LoveDance.Client.Common
{
    public enum RoomTeamColor
    {
        NONE = 0,
        RED,
        BLUE,
        MAX
    }
}
