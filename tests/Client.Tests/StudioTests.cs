/*
 * Drives the studio from the world as a user would, with a Peer playing the second role over the
 * loopback server. Each test loads the studio tables, enters the world, then opens a Peer in a
 * using block, so the peer's connection is disposed before End() in finally resets the shared
 * state. In the first test the main player hosts and invites the peer; in the second the peer
 * hosts and invites the main player.
 */
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Studio;
using UnityEngine;
using Xunit;
using static Journey;

/// <summary>
/// The studio and its photos.
/// </summary>
public partial class CoupleTests
{
    /// <summary>
    /// Fills StudioInfoMgr from the theme, background and group action files; both tests call it
    /// before entering the world, so the interior window has the theme's actions for its action
    /// grid.
    /// </summary>
    static void LoadStudioTables()
    {
        LoadTable("StudioTheme.txt", StudioInfoMgr.ParseStudioThemeData);
        LoadTable("StudioBG.txt", StudioInfoMgr.ParseStudioBGData);
        LoadTable("StudioGroupAction.txt", StudioInfoMgr.ParseStudioGroupActionData);
    }

    /// <summary>
    /// The player opens a group studio from the world and invites its friend, who comes in; the group photo
    /// waits for the friend to be ready, then takes the theme's first action; the photo taken is shared, and
    /// the first share gives its reward.
    /// </summary>
    [Fact]
    public void AGroupStudioInvitesAFriendPosesTogetherAndSharesThePhoto()
    {
        try
        {
            LoadStudioTables();
            EnterTheWorld("Shutter");
            using (Peer model = new Peer("Model"))
            {
                // Made a friend before the studio opens, so the invite window has the peer to send
                // to.
                BefriendPeer(model);

                Do("press World OnStudioClick");
                Assert.True(WaitFor("UI_Studio_Create/Multiple"), Show());
                Do("click UI_Studio_Create/Multiple");
                Assert.True(WaitForText("m_StudioNameLabel  label \"Shutter\""), Show());
                Do("press UI_Studio_Interior OnInviteClickEvent");
                Do("press UI_Studio_Interior/Invite OnClickInviteBtn");
                Assert.True(WaitForText("Your invitation was sent."), Show());
                Do("click TipsBox/Box/BtnOK");
                // The peer's accept must carry the room id from this notice to join the host's
                // room.
                GameMsg_S2C_InviteeStudioNotice notice = model.Receive<GameMsg_S2C_InviteeStudioNotice>(GameMsgType.MSG_S2C_InviteeStudioNotice);
                model.Send(new GameMsg_C2S_InviteeStudioResponse { m_bAccept = true, m_nRoomID = notice.m_nRoomID });
                // Two guests: the host and the peer who just came in.
                Assert.Equal(2, model.Receive<GameMsg_S2C_EnterStudioSuc>(GameMsgType.MSG_S2C_EnterStudioSuc).m_StudioMsgInfo.m_GuestList.Count);
                Assert.True(WaitForText("m_LabelPlayers  label \"Model\""), Show("UI_Studio_Interior"));

                Do("press UI_Studio_Interior OnBeginClickEvent");
                // Beginning while a guest is not ready is refused with a tip, which must be closed
                // before the next press.
                Assert.True(WaitForText("Not everyone is ready."), Show());
                Do("click TipsBox/Box/BtnOK");
                model.Send(new GameMsg_C2S_StudioChangePlayerState { m_State = 1 });
                // Waits until the client's own studio data shows the peer in state 1, the state
                // the peer just sent; pressing begin before that would be refused again.
                Assert.True(EngineHost.RunUntil(delegate { return StudioData.GetStudioPlayer(model.RoleID).m_State == 1; }, 10f));
                Do("press UI_Studio_Interior OnBeginClickEvent");
                Assert.Equal(4, model.Receive<GameMsg_S2C_NotifyChangeStudioState>(GameMsgType.MSG_S2C_NotifyChangeStudioState).m_StudioState);
                Do("press UI_Studio_Interior/Actions/Grid/Action(Clone) OnActionClickEvent");
                // The first action in the grid reaches the peer as movement 1.
                Assert.Equal(1, model.Receive<GameMsg_S2C_NotifyChangeMovement>(GameMsgType.MSG_S2C_NotifyChangeMovement).m_bMovementID);

                Do("press PhotoCapture OnClickPhotoBtn");
                Assert.True(WaitFor("UI_CommunitySharing/m_BtnWeChat"), Show());
                Do("click UI_CommunitySharing/m_BtnWeChat");
                Assert.True(WaitForText("m_OtherLabel  label \"x10\""), Show());
            }
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// Another role's invitation comes to the message box; the player comes in as a guest, gets ready, and
    /// is sent out by the host back to the studio's entry.
    /// </summary>
    [Fact]
    public void AnInvitedGuestGetsReadyAndIsSentOut()
    {
        try
        {
            LoadStudioTables();
            EnterTheWorld("Sitter");
            using (Peer host = new Peer("Lens"))
            {
                // The studio must exist, confirmed by EnterStudioSuc, before the peer can invite
                // anyone into it.
                host.Send(new GameMsg_C2S_CreateStudio { m_nStudioType = 2 });
                host.Receive(GameMsgType.MSG_S2C_EnterStudioSuc);
                host.Send(new GameMsg_C2S_InviteStudioPlayer { mInviteList = { CommonLogicData.MainPlayerID } });
                OpenNotice("Lens invites you into the studio");
                Do("press UI_Studio_Invitee OnClickAcceptBtn");
                Assert.True(WaitForText("m_LabelPlayers  label \"Lens (host)\""), Show());

                // For a guest the same begin button sends its ready state: the host is told state
                // 1 and the label turns to Cancel.
                Do("press UI_Studio_Interior OnBeginClickEvent");
                GameMsg_S2C_NotifyStudioPlayerState ready = host.Receive<GameMsg_S2C_NotifyStudioPlayerState>(GameMsgType.MSG_S2C_NotifyStudioPlayerState);
                Assert.Equal(1, ready.m_nRoleState);
                Assert.True(WaitForText("m_BeginLabel  label \"Cancel\""), Show("UI_Studio_Interior"));

                host.Send(new GameMsg_C2S_StudioKickOutPlayer { m_PlayerRoleId = CommonLogicData.MainPlayerID });
                // The kick's tip must be closed before the create window shows again.
                Assert.True(WaitForText("Lens sent you out of the studio."), Show());
                Do("click TipsBox/Box/BtnOK");
                Assert.True(WaitFor("UI_Studio_Create/Single"), Show());
            }
        }
        finally
        {
            // In finally, so a failed assert still resets the static scene, network and tables for
            // the next test.
            End();
        }
    }
}
