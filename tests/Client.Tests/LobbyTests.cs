using LoveDance.Client.Common;
using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Lantern;
using LoveDance.Client.Network.Room;
using UnityEngine;
using Xunit;
using static Journey;

/// <summary>
/// The lobby and the rooms from the world's hall, with a second role (Peer) at the same server.
/// </summary>
public class LobbyTests
{
    static uint CreateRoom(Peer peer, string name, string pwd)
    {
        peer.Send(new GameMsg_C2S_CreateRoom { m_strRoomName = name, m_strRoomPwd = pwd, m_nRoomType = (byte)CreateRoomType.Normal });
        return peer.Receive<GameMsg_S2C_CreateRoomSuc>(GameMsgType.MSG_S2C_CreateRoomSuc).m_RoomInfo.m_nRoomID;
    }

    /// <summary>
    /// A new role in the world closes its sign-in board and enters the lobby from the hall.
    /// </summary>
    internal static void EnterLobby(string roleName)
    {
        EnterWorld(roleName);
        CloseSignin();
        Do("press World OnHallClick");
        Assert.True(WaitFor("UI_Lobby/m_PageLabel"), Show());
    }

    /// <summary>
    /// Another role's room is in the lobby's list of all modes, not in another mode's; found by its number, the
    /// player enters it, and leaving it goes back to the lobby.
    /// </summary>
    [Fact]
    public void TheLobbyListsRoomsByModeAndFindsOneByItsNumber()
    {
        try
        {
            using (Peer host = new Peer("LobbyHost"))
            {
                uint roomID = CreateRoom(host, "Lobby room", string.Empty);
                EnterLobby("Lobbyist");
                Assert.True(WaitForText("m_LblRoomName  label \"Lobby room\""), Show("UI_Lobby"));
                Do("click UI_Lobby/Modes/Taiko");
                Assert.True(WaitForText("m_ModeLabel  label \"Taiko\""), Show("UI_Lobby"));
                Assert.True(EngineHost.RunUntil(delegate { return !Show("UI_Lobby").Contains("Lobby room"); }, 10f), Show("UI_Lobby"));

                Do("press UI_Lobby OnFindRoomBtnClick");
                Do("type UI_Lobby/FindRoom/m_InputRoomID " + roomID);
                Do("press UI_Lobby/FindRoom OnClickConfirmBtn");
                Assert.True(WaitForText("m_LblRoomName  label \"Lobby room\"") && WaitFor("UI_Room/m_StartArea/m_ReadyBtn"), Show());
                host.Receive(GameMsgType.MSG_S2C_EnterPlayer);

                Do("press UI_Room ClickLobbyBtn");
                Assert.True(WaitFor("UI_Lobby/m_PageLabel"), Show());
                Assert.Equal(0u, RoomData.RoomID);
            }
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// Two roles asking for a match of the same mode are put in a room that starts the song at once.
    /// </summary>
    [Fact]
    public void TheAutomaticMatchStartsASongWithAnotherRoleWaiting()
    {
        try
        {
            using (Peer other = new Peer("Matcher"))
            {
                EnterLobby("Applicant");
                Do("press UI_Lobby OnMatchBtnClick");
                Do("press UI_Lobby/MatchApply OnClickNextModeBtn");
                Assert.Contains("MatchApply/m_LblMode  label \"Taiko\"", Show("UI_Lobby"));
                for (int i = 0; i < 3; i++)
                {
                    Do("press UI_Lobby/MatchApply OnClickNextModeBtn");
                }
                Do("press UI_Lobby/MatchApply OnClickApplyBtn");
                Assert.Contains("MatchWait/m_LblMode  label \"Rhythm\"", Show("UI_Lobby"));

                other.Send(new GameMsg_C2S_ApplyMatch { m_nMode = (byte)SongMode.Rhythm });
                GameMsg_S2C_PrepareMatch prepare = other.Receive<GameMsg_S2C_PrepareMatch>(GameMsgType.MSG_S2C_PrepareMatch);
                Assert.Equal((byte)SongMode.Rhythm, prepare.m_nPlayMode);
                Assert.Equal(2, prepare.m_RoomInfo.m_ListDancer.Count);
                Assert.True(WaitFor("RhythmMatch(Clone)/MarkBoard/P1/Name"), Show());
                Assert.Contains("label \"Matcher\"", Show("RhythmMatch(Clone)/MarkBoard"));
            }
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// A room with a password: a second role with the wrong one is refused, with the right one it enters and gets
    /// ready; the host can't start before choosing a song, chooses one, and sends the guest out.
    /// </summary>
    [Fact]
    public void ARoomTakesTheRightPasswordAndItsHostChoosesTheSongAndKicks()
    {
        try
        {
            EnterLobby("Hostess");
            Do("press UI_Lobby OnCreateBtnClick");
            Do("type UI_Lobby/CreateRoom/m_RoomPwd 1234");
            Do("press UI_Lobby/CreateRoom OnConfirmClick");
            Assert.True(WaitFor("UI_Room/m_StartArea/m_StartBtn"), Show());
            Assert.Contains("m_SprLock/Label  label \"locked\"", Show("UI_Room"));
            using (Peer guest = new Peer("Guest"))
            {
                guest.Send(new GameMsg_C2S_TryEnterRoom { m_nRoomID = RoomData.RoomID });
                Assert.Equal(RoomData.RoomID, guest.Receive<GameMsg_S2C_RoomRequriePwd>(GameMsgType.MSG_S2C_RoomRequriePwd).m_nRoomID);
                guest.Send(new GameMsg_C2S_EnterRoom { m_nRoomID = RoomData.RoomID, m_strRoomPwd = "4321" });
                Assert.Equal("Room_WrongPwd", guest.Receive<GameMsg_S2C_EnterRoomFail>(GameMsgType.MSG_S2C_EnterRoomFail).m_strError);
                guest.Send(new GameMsg_C2S_EnterRoom { m_nRoomID = RoomData.RoomID, m_strRoomPwd = "1234" });
                Assert.False(guest.Receive<GameMsg_S2C_CreateRoomSuc>(GameMsgType.MSG_S2C_CreateRoomSuc).m_RoomInfo.m_bIsHost);
                Assert.True(EngineHost.RunUntil(delegate { return RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, 1) != null; }, 10f));

                guest.Send(new GameMsg_C2S_ChangeRoleRoomState { m_RoomType = (byte)CreateRoomType.Normal, m_nRoleRoomState = (byte)RoleRoomState.Ready });
                Assert.True(EngineHost.RunUntil(delegate { return RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, 1).RoleState == RoleRoomState.Ready; }, 10f));

                Do("press UI_Room/m_StartArea OnClickStartBtn");
                Assert.True(WaitForText("label \"Choose a song first.\""), Show());
                Do("press TipsBox/Box/BtnOK OnClick");
                Do("press UI_Room OnClickSetBtn");
                Assert.True(WaitForText("m_LblSongList  label \"1 First Step"), Show());
                Do("press UI_MusicChoose OnClickNextSong");
                Do("press UI_MusicChoose OnClickConfirmBtn");
                Assert.True(WaitForText("m_LblSongName  label \"Moonlight Walk\""), Show("UI_Room"));
                Assert.Equal(2, guest.Receive<GameMsg_S2C_ChangeMusicInfoSuc>(GameMsgType.MSG_S2C_ChangeMusicInfoSuc).m_nMusic);

                Do("click UI_Room/Seats/Dancer1");
                Assert.Contains("m_ActUI/m_LblName  label \"Guest\"", Show("UI_Room"));
                Do("press UI_Room/m_ActUI OnClickKickBtn");
                GameMsg_S2C_QuitRoomSuc kicked = guest.Receive<GameMsg_S2C_QuitRoomSuc>(GameMsgType.MSG_S2C_QuitRoomSuc);
                Assert.Equal((byte)RoomQuitType.HostKick, kicked.m_nQuitType);
                Assert.Equal(CommonLogicData.MainPlayerID, kicked.m_nRoleIDKicked);
                Assert.True(EngineHost.RunUntil(delegate { return RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, 1) == null; }, 10f));
            }
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// Seven rooms of other roles (hosts) make two pages; the player in the lobby turns to the second with a drag.
    /// </summary>
    static void TurnToTheSecondPage(string hostName, string roleName, System.Collections.Generic.List<Peer> hosts)
    {
        for (int i = 0; i < 7; i++)
        {
            hosts.Add(new Peer(hostName + i));
            CreateRoom(hosts[i], "Paged room " + i, string.Empty);
        }
        EnterLobby(roleName);
        Assert.True(WaitForText("m_PageLabel  label \"1/2\""), Show("UI_Lobby"));
        Do("drag UI_Lobby/m_RoomList/Grid -100 0");
        Assert.True(WaitForText("m_PageLabel  label \"2/2\"") && WaitForText("Page1/Room(Clone)/m_LblRoomName  label \"Paged room "), Show("UI_Lobby"));
    }

    /// <summary>
    /// A drag turns the lobby's page; the lobby opened again lists the rooms.
    /// </summary>
    [Fact]
    public void ADragTurnsTheLobbysPageAndTheLobbyOpenedAgainListsTheRooms()
    {
        System.Collections.Generic.List<Peer> hosts = new System.Collections.Generic.List<Peer>();
        try
        {
            TurnToTheSecondPage("PageHost", "PageTurner", hosts);
            Do("press UI_Lobby OnBackBtnClick");
            Assert.True(WaitFor("UI_World"), Show());
            Do("press World OnHallClick");
            Assert.True(WaitForText("label \"Paged room "), Show());
        }
        finally
        {
            hosts.ForEach(host => host.Dispose());
            End();
        }
    }

    /// <summary>
    /// On the second page, a mode with no rooms shows its one page, the first.
    /// </summary>
    [Fact]
    public void AModeWithFewerRoomsBringsThePageBackInRange()
    {
        System.Collections.Generic.List<Peer> hosts = new System.Collections.Generic.List<Peer>();
        try
        {
            TurnToTheSecondPage("Lobby29Host", "Lobby29Turner", hosts);
            Do("click UI_Lobby/Modes/Taiko");
            Assert.True(WaitForText("m_PageLabel  label \"1/1\""), Show("UI_Lobby"));
        }
        finally
        {
            hosts.ForEach(host => host.Dispose());
            End();
        }
    }
}
