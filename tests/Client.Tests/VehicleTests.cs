/*
 * Plays the park's vehicles as the main player with a Peer as the other guest. ShareMyRoom first
 * brings the peer into the player's room. Then one test buys and rides a vehicle and takes the
 * peer along. The other has the peer ride and invite the player, who refuses or lets the
 * invitation run out. The peer is disposed before End runs in finally.
 */
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Amusement;
using LoveDance.Client.Network.Mall;
using LoveDance.Client.Network.SignIn;
using LoveDance.Client.Network.Vehicle;
using UnityEngine;
using Xunit;
using static Journey;

/// <summary>
/// Vehicles in the amusement park.
/// </summary>
public partial class CoupleTests
{
    /// <summary>
    /// The player's room in the park with the peer come in at its invitation.
    /// </summary>
    static void ShareMyRoom(Peer peer)
    {
        Do("press World OnAmusementClick");
        Assert.True(WaitFor("UI_AmusementHall/Grid/Scene1"), Show());
        Do("click UI_AmusementHall/Grid/Scene1");
        Assert.True(WaitFor("UI_AmusementRoom/Vehicle/CallBtn"), Show());
        // The invitation is sent as a message, not through a window, and the peer must get its
        // notice before the tip is closed.
        NetworkMgr.SendMsg(new GameMsg_C2S_InviteAmusementPlayer { mInviteList = { peer.RoleID } });
        peer.Receive(GameMsgType.MSG_S2C_AmusementInviteNotice);
        Assert.True(WaitForText("The invitation is sent."), Show());
        Do("click TipsBox/Box/BtnOK");
        // The peer accepts with the room ID the client holds, and the wait ends when the client's
        // room data lists the peer.
        peer.Send(new GameMsg_C2S_AmusementInviteResponse { m_bAccept = true, m_nRoomID = AmusementData.m_RoomId });
        Assert.True(EngineHost.RunUntil(delegate { return AmusementData.GetAmusementPlayerById(peer.RoleID) != null; }, 10f), Show());
    }

    /// <summary>
    /// The vehicles list the mall's two; the scooter bought is ridden, and the other guest invited comes
    /// along, until the player gets off and takes it off too.
    /// </summary>
    [Fact]
    public void AVehicleBoughtIsRiddenAndAnotherGuestRidesAlong()
    {
        try
        {
            LoadTable("Vehicle.txt", VehicleMgr.ParseVehicleData);
            EnterWorld("Driver");
            PetJobTests.SignIn();
            using (Peer hitcher = new Peer("Hitcher"))
            {
                ShareMyRoom(hitcher);
                Do("click UI_AmusementRoom/Vehicle/CallBtn");
                // The list shows both vehicles; the first cell is bought through the mall cart,
                // with its payment confirmed in a yes or no tip.
                Assert.True(WaitForText("m_NameLabel  label \"Cloud Bike\""), Show());
                Assert.Contains("m_NameLabel  label \"Pink Scooter\"", Show("UI_Vehicle"));
                Do("click UI_Vehicle/List/Grid/Cell0/Vehicle(Clone)");
                Do("click UI_Vehicle/BuyBtn");
                Assert.True(WaitFor("UI_MallCart"), Show());
                Do("press UI_MallCart OnClickPay");
                Do("press TipsBox/Box/BtnYes OnClick");
                Assert.True(WaitForText("Bought. The goods are in your bag."), Show());
                Do("click TipsBox/Box/BtnOK");
                // The bought vehicle brings up the Call button, matched by its own line in the
                // window text.
                Assert.True(WaitForText("UI_Vehicle/CallBtn  button\n"), Show("UI_Vehicle"));
                Do("click UI_Vehicle/CallBtn");
                // The peer, in the same room, is told that the main player now rides vehicle 1.
                GameMsg_S2C_SyncPlayerVehicleState rides = hitcher.Receive<GameMsg_S2C_SyncPlayerVehicleState>(GameMsgType.MSG_S2C_SyncPlayerVehicleState);
                Assert.Equal(CommonLogicData.MainPlayerID, rides.m_nOwnerID);
                Assert.Equal(1u, rides.m_nVehicleID);

                Assert.True(WaitFor("UI_AmusementRoom/Vehicle/InviteBtn"), Show());
                Do("click UI_AmusementRoom/Vehicle/InviteBtn");
                Assert.True(WaitForText("Invitee(Clone)/m_LabelName  label \"Hitcher\""), Show());
                Do("click UI_VehicleInvite/List/Grid/Invitee(Clone)");
                Do("click UI_VehicleInvite/InviteBtn");
                GameMsg_S2C_ReceiveCarpoolVehicle invited = hitcher.Receive<GameMsg_S2C_ReceiveCarpoolVehicle>(GameMsgType.MSG_S2C_ReceiveCarpoolVehicle);
                // The peer sends back the inviter, vehicle and scene from the invitation, and
                // error type 0 passes. The wait ends when the client shows the peer riding with
                // the player as owner.
                hitcher.Send(new GameMsg_C2S_ReplyCarpoolVehicle { m_bAccept = true, m_nInviterID = invited.m_nInviterID, m_nVehicleID = invited.m_nVehicleID, m_nSceneID = invited.m_nSceneID });
                Assert.Equal(0, hitcher.Receive<GameMsg_S2C_ReplyCarpoolVehicleRes>(GameMsgType.MSG_S2C_ReplyCarpoolVehicle).m_nErrorType);
                Assert.True(EngineHost.RunUntil(delegate { return AmusementData.GetAmusementGuestById(hitcher.RoleID).m_nCurVehicleOwnerID == CommonLogicData.MainPlayerID; }, 10f));

                Do("click UI_AmusementRoom/Vehicle/CancelBtn");
                // Getting off clears both: the player is off the vehicle and the peer's owner ID
                // goes back to 0.
                Assert.True(EngineHost.RunUntil(delegate { return !VehicleData.IsOnVehicle && AmusementData.GetAmusementGuestById(hitcher.RoleID).m_nCurVehicleOwnerID == 0; }, 10f));
            }
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The other guest rides its own scooter and invites the player, who refuses from the message box:
    /// the owner is told.
    /// </summary>
    [Fact]
    public void AnInvitationToRideAlongIsRefused()
    {
        try
        {
            LoadTable("Vehicle.txt", VehicleMgr.ParseVehicleData);
            EnterTheWorld("Walker");
            using (Peer owner = new Peer("Scooterist"))
            {
                // The peer sends the day 1 check and buys item 50001 with pay type 3 before
                // joining; the use request names the same item and must get error type 0.
                owner.Send(new GameMsg_C2S_Check { m_nDayId = 1 });
                GameMsg_C2S_MallBuy buy = new GameMsg_C2S_MallBuy();
                buy.AddGood(new PeddleGood { m_nType = 50001, m_nPayType = 3 });
                owner.Send(buy);
                ShareMyRoom(owner);
                owner.Send(new GameMsg_C2S_RequestUseVehicle { m_nVehicleItemID = 50001, m_nSceneID = 1 });
                Assert.Equal(0, owner.Receive<GameMsg_S2C_RequestUseVehicleRes>(GameMsgType.MSG_S2C_RequestUseVehicleRes).m_nErrorType);
                owner.Send(new GameMsg_C2S_InviteCarpoolVehicle { m_ListRoleID = { CommonLogicData.MainPlayerID }, m_nSceneID = 1 });

                OpenNotice("Scooterist invites you to ride along");
                // The invitation, opened from the message box, names the peer's vehicle.
                Assert.True(WaitForText("m_LabelVehicleName  label \"invites you onto the Pink Scooter.\""), Show());
                Do("press UI_VehicleReceive OnClickCancelBtn");
                // Cancel refuses: the peer gets error type 3 and the player stays off.
                Assert.Equal(3, owner.Receive<GameMsg_S2C_ReplyCarpoolVehicleRes>(GameMsgType.MSG_S2C_ReplyCarpoolVehicle).m_nErrorType);
                Assert.False(VehicleData.IsOnVehicle);

                // An invitation left to run out is refused too, and its window goes.
                owner.Send(new GameMsg_C2S_InviteCarpoolVehicle { m_ListRoleID = { CommonLogicData.MainPlayerID }, m_nSceneID = 1 });
                OpenNotice("Scooterist invites you to ride along");
                Assert.True(WaitFor("UI_VehicleReceive"), Show());
                // The wait outlasts the invitation: its window closes on its own and the peer gets
                // the same error type 3.
                Do("wait 33");
                Assert.DoesNotContain("UI_VehicleReceive", Show());
                Assert.Equal(3, owner.Receive<GameMsg_S2C_ReplyCarpoolVehicleRes>(GameMsgType.MSG_S2C_ReplyCarpoolVehicle).m_nErrorType);
            }
        }
        finally
        {
            End();
        }
    }
}
