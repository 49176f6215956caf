using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Amusement;
using LoveDance.Client.Network.Couple;
using LoveDance.Client.Network.Room;
using UnityEngine;
using Xunit;
using static Journey;

/// <summary>
/// Couples, weddings and divorce, the studio, the amusement park, time eggs and vehicles, between the
/// player and a second role (Peer) at the same server stand-in.
/// </summary>
public partial class CoupleTests
{
    /// <summary>
    /// Bob's room in the park: the player takes the invitation from the message box and comes in.
    /// </summary>
    static void EnterBobsRoom(Peer bob)
    {
        bob.Send(new LoveDance.Client.Network.Amusement.GameMsg_C2S_RequestCreateAmusementRoom() { m_SceneID = 1, m_RoomName = "Bob's" });
        bob.Receive(GameMsgType.MSG_S2C_RequestCreateAmusementRoomSuc);
        bob.Send(new GameMsg_C2S_InviteAmusementPlayer() { mInviteList = { CommonLogicData.MainPlayer.RoleAttr.RoleID } });
        OpenNotice("Bob invites you into a room");
        Do("press UI_AmusementInvite OnClickAcceptBtn");
        Assert.True(WaitFor("UI_AmusementRoom"), Show());
        bob.Receive(GameMsgType.MSG_S2C_EnterAmusementPlayer);
    }

    /// <summary>
    /// The world with its sign-in board closed.
    /// </summary>
    static void EnterTheWorld(string roleName)
    {
        EnterWorld(roleName);
        Assert.True(WaitFor("UI_Signin"), Show());
        Do("wait 1");
        Do("press UI_Signin OnClickCloseBtn");
        Assert.True(WaitFor("UI_World/m_MsgBoxDock/MsgBoxBtn"), Show());
    }

    /// <summary>
    /// Opens the newest notice of the message box that says the text.
    /// </summary>
    static void OpenNotice(string text)
    {
        Assert.True(EngineHost.RunUntil(delegate { return MsgBoxData.GetUnreadCount() > 0; }, 20f), Show());
        Do("click MsgBoxBtn");
        Assert.True(WaitForText(text), Show("UI_MsgBox"));
        Do("click UI_MsgBox/m_Normal/m_MsgBoxList/m_ItemGrid/Notice(Clone)");
        Do("click UI_MsgBox/m_Normal/m_MsgOptionListObj/m_OptionOpenObj");
    }

    [Fact]
    public void OnTheSwingThePlayerAsksBobToBeACoupleAndBobAgrees()
    {
        try
        {
            EnterTheWorld("Ann");
            using (Peer bob = new Peer("Bob"))
            {
                EnterBobsRoom(bob);
                bob.Send(new LoveDance.Client.Network.Amusement.GameMsg_C2S_DoAmusementAction() { m_ActionType = 1, m_Param = new AmusementActionParam_UseItem() { m_ItemIndex = 1 } });
                Do("click Park/Swing");
                Assert.True(EngineHost.RunUntil(delegate { return AmusementData.m_MeItemIndex == 1; }, 10f), Show());

                Do("press UI_AmusementRoom OnClickCoupleBtn");
                Assert.True(WaitForText("Ask Bob to be your couple?"), Show());
                Do("press UI_Couple_Apply OnClickOKBtn");
                GameMsg_S2C_GetCoupleApply apply = bob.Receive<GameMsg_S2C_GetCoupleApply>(GameMsgType.MSG_S2C_GetCoupleApply);
                Assert.Equal("Ann", apply.m_RoleName);
                bob.Send(new GameMsg_C2S_AcceptCoupleApply() { m_RoleId = apply.m_RoleId });
                Assert.Equal("Ann", bob.Receive<GameMsg_S2C_AcceptCoupleRequestSuc>(GameMsgType.MSG_S2C_AcceptCoupleRequestSuc).m_RoleName);

                Assert.True(EngineHost.RunUntil(delegate { return CoupleData.m_HasCouple; }, 10f), Show());
                Assert.Equal("Bob", CoupleData.m_MyCoupleInfo.m_CoupleName);
            }
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The hall lists the park's scenes; a room made on the beach has the player as its one guest,
    /// who strikes the first pose of the table and leaves back to the hall.
    /// </summary>
    [Fact]
    public void TheHallMakesARoomWhereThePlayerPosesAndLeaves()
    {
        try
        {
            EnterTheWorld("Cal");
            Do("press World OnAmusementClick");
            Assert.True(WaitFor("UI_AmusementHall/Grid/Scene2/Icon"), Show());
            Assert.Contains("sprite amuse_park", Show("UI_AmusementHall"));
            Do("click UI_AmusementHall/Grid/Scene2");
            Assert.True(WaitForText("m_GuestCount  label \"1/8\""), Show());
            Assert.NotNull(TextScreen.Find("Beach/Swing"));

            Do("press UI_AmusementRoom OnClickGuestBtn");
            Assert.Contains("label \"Cal\"", Show("UI_AmusementRoom/Guests"));
            Do("press UI_AmusementRoom OnClickActionBtn");
            Assert.True(EngineHost.RunUntil(delegate { return AmusementData.m_MePoseID == 1; }, 10f), Show());

            Do("press UI_AmusementRoom OnClickBackBtn");
            Do("click TipsBox/Box/BtnYes");
            Assert.True(WaitFor("UI_AmusementHall/Grid/Scene1"), Show());
            Assert.Equal(0u, AmusementData.m_RoomId);
        }
        finally
        {
            End();
        }
    }
}
