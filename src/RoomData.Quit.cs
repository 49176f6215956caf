using System.Collections;
using LoveDance.Client.Common;

/// <summary>
/// Leaving the room: during a match the match ends first and then says why; otherwise the room
/// is gone at once and the player goes where the server says, told why when it was sent out.
/// </summary>
public static partial class RoomData
{
    public static IEnumerator QuitRoom(RoomQuitType quitType, RoomQuitTo quitTo, uint kickerID)
    {
        while (IsCreatingRoom)
        {
            yield return null;
        }
        SetQuit(quitType);
        if (HasInMatch)
        {
            yield break;
        }
        BackToWorldData data = new BackToWorldData();
        data.m_strTips = QuitTips();
        if (quitType == RoomQuitType.KickedByVIP)
        {
            RoomPlayerData kicker = GetDataByID(kickerID);
            if (kicker != null)
            {
                data.m_nRoleID = kicker.mRoomPlayer.RoleID;
                data.m_strRoleName = kicker.mRoomPlayer.RoleName;
                data.m_bIsVIP = kicker.mRoomPlayer.IsVIP;
                data.m_nVIPLevel = kicker.mRoomPlayer.VIPLevel;
            }
        }
        DestroyRoom();
        if (quitTo == RoomQuitTo.Lantern)
        {
            MainLogic.RequestGoToLantern();
            yield break;
        }
        UIFlag backTo = UIFlag.UI_Lobby;
        if (quitTo == RoomQuitTo.World)
        {
            backTo = UIFlag.UI_World;
        }
        else if (quitTo == RoomQuitTo.LiveLobby)
        {
            backTo = UIFlag.UI_LiveLobby;
        }
        IEnumerator itor = MainLogic.BackToWorld(backTo, data);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }
}
