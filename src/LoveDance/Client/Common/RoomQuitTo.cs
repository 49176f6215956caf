namespace LoveDance.Client.Common
{
    /// <summary>
    /// Lobby 0 is the default; Lantern is 3 here but 4 in RoomQuitToOther.
    /// </summary>
    public enum RoomQuitTo
    {
        Lobby,  //大厅
        World,  //主界面
        LiveLobby,
        Lantern,    //灯笼界面
    }
}
