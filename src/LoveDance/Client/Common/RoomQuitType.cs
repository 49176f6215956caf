/*
 * Reasons a player left a room, explicit values 0 to 10.
 */
namespace LoveDance.Client.Common
{
    public enum RoomQuitType
    {
        /// <summary>
        /// None, value 0, names no reason.
        /// </summary>
        None=0,
        Active = 1,
        NoRoom = 2,
        HostKick = 3,
        //开始了，表演后强制T
        StartKick = 4,
        //结束了，结算后强制T
        EndKick =5,
        ProcKick=6,	//引导结束强制T下线

        Logout = 7,

        KickedByVIP = 8,   //被VIP踢出房间
        KickedByGM = 9,    //被GM踢出房间
        NoMusic =10,        //没有歌曲
    }
}
