/*
 * Room exit targets with explicit values; Unknown 0.
 */
namespace LoveDance.Client.Common
{
    public enum RoomQuitToOther
    {
        Unknown = 0,
        World = 1,      //主界面
        AmusementHall = 2,  //游乐场主界面
        ConstellationHall = 3,  //星座界面
        Lantern = 4,
    }
}
