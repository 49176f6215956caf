using System.IO;
using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using LoveDance.Client.Logic.TimeEgg;
using LoveDance.Client.Network.Amusement;
using LoveDance.Client.Network.Couple;
using LoveDance.Client.Network.Divorce;
using LoveDance.Client.Network.Room;
using LoveDance.Client.Network.Wedding;
using LoveDance.Client.Common;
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
        OpenNotice("invites you into a room");
        Do("press UI_AmusementInvite OnClickAcceptBtn");
        Assert.True(WaitFor("UI_AmusementRoom"), Show());
        bob.Receive(GameMsgType.MSG_S2C_EnterAmusementPlayer);
    }

    /// <summary>
    /// On the swing of the peer's room the player asks the peer to be a couple, and the peer agrees.
    /// </summary>
    static void BecomeCouple(Peer peer, string playerName)
    {
        EnterBobsRoom(peer);
        peer.Send(new LoveDance.Client.Network.Amusement.GameMsg_C2S_DoAmusementAction() { m_ActionType = 1, m_Param = new AmusementActionParam_UseItem() { m_ItemIndex = 1 } });
        Do("click Park/Swing");
        Assert.True(EngineHost.RunUntil(delegate { return AmusementData.m_MeItemIndex == 1; }, 10f), Show());
        Assert.True(WaitForText("UI_AmusementRoom/m_RequestCoupleBtn  button\n"), Show("UI_AmusementRoom"));

        Do("click UI_AmusementRoom/m_RequestCoupleBtn");
        Assert.True(WaitForText("to be your couple?"), Show());
        Do("press UI_Couple_Apply OnClickOKBtn");
        GameMsg_S2C_GetCoupleApply apply = peer.Receive<GameMsg_S2C_GetCoupleApply>(GameMsgType.MSG_S2C_GetCoupleApply);
        Assert.Equal(playerName, apply.m_RoleName);
        peer.Send(new GameMsg_C2S_AcceptCoupleApply() { m_RoleId = apply.m_RoleId });
        Assert.Equal(playerName, peer.Receive<GameMsg_S2C_AcceptCoupleRequestSuc>(GameMsgType.MSG_S2C_AcceptCoupleRequestSuc).m_RoleName);
        Assert.True(EngineHost.RunUntil(delegate { return CoupleData.m_HasCouple; }, 10f), Show());
    }

    /// <summary>
    /// Two peers made a couple at the server, the second agreeing to the first.
    /// </summary>
    static void PeersBecomeCouple(Peer first, Peer second)
    {
        first.Send(new GameMsg_C2S_SendCoupleApply() { m_RoleId = second.RoleID });
        second.Receive(GameMsgType.MSG_S2C_GetCoupleApply);
        second.Send(new GameMsg_C2S_AcceptCoupleApply() { m_RoleId = first.RoleID });
        second.Receive(GameMsgType.MSG_S2C_AcceptCoupleRequestSuc);
    }

    /// <summary>
    /// The peer asks the player to be a couple and the player agrees from the message box.
    /// </summary>
    static void AgreeToPeersApply(Peer peer)
    {
        peer.Send(new GameMsg_C2S_SendCoupleApply() { m_RoleId = CommonLogicData.MainPlayer.RoleAttr.RoleID });
        OpenNotice(": to be a couple");
        Do("press UI_Couple_Accept OnClickAgreeBtn");
        Assert.True(WaitForText(" are a couple now."), Show());
        Do("click TipsBox/Box/BtnOK");
    }

    /// <summary>
    /// The peer asks the player to be a couple (the player agrees from the message box), both come into
    /// their wedding room from the hall and the peer starts the wedding; the player ends in the world.
    /// </summary>
    static void MarryPeer(Peer peer)
    {
        AgreeToPeersApply(peer);
        peer.Receive(GameMsgType.MSG_S2C_GetCoupleReply);
        Do("press World OnWeddingClick");
        Assert.True(WaitFor("UI_WeddingHall"), Show());
        Do("press UI_WeddingHall OnClickMyWeddingBtn");
        Assert.True(WaitFor("UI_WeddingRoom"), Show());
        peer.Send(new GameMsg_C2S_EnterWeddingRoom());
        peer.Receive(GameMsgType.MSG_S2C_EnterWeddingRoomSuc);
        peer.Send(new GameMsg_C2S_RequestStartWedding());
        Assert.True(WaitFor("UI_WeddingStart"), Show());
        Do("press UI_WeddingStart OnClickBackBtn");
        Assert.True(WaitFor("UI_WeddingHall"), Show());
        Do("press UI_WeddingHall OnClickCloseBtn");
        Assert.True(WaitFor("World"), Show());
    }

    /// <summary>
    /// The world with its sign-in board closed.
    /// </summary>
    static void EnterTheWorld(string roleName)
    {
        EnterWorld(roleName);
        CloseSignin();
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
                BecomeCouple(bob, "Ann");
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

    /// <summary>
    /// A role whose connection ends in a park room has left it: at its next login the hall makes it a room.
    /// </summary>
    [Fact]
    public void ARoleOffLineInAParkRoomMakesARoomAtItsNextLogin()
    {
        try
        {
            Peer park = new Peer("Park29", 2);
            park.Send(new GameMsg_C2S_RequestCreateAmusementRoom() { m_SceneID = 1, m_RoomName = "Park29's" });
            park.Receive(GameMsgType.MSG_S2C_RequestCreateAmusementRoomSuc);
            park.Dispose();
            LogIn(park.Account, "Park29");
            CloseSignin();
            Do("press World OnAmusementClick");
            Assert.True(WaitFor("UI_AmusementHall/Grid/Scene1"), Show());
            Do("click UI_AmusementHall/Grid/Scene1");
            Assert.True(WaitForText("m_GuestCount  label \"1/8\""), Show());
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The couple's wedding: from the world's wedding building the player (the bride) makes the
    /// couple's room, the groom comes in, the player starts the wedding, and they are married in the
    /// chapel; the way back leads to the hall.
    /// </summary>
    [Fact]
    public void TheCoupleMakesItsWeddingRoomAndMarries()
    {
        try
        {
            EnterTheWorld("Wen");
            using (Peer ned = new Peer("Ned"))
            {
                BecomeCouple(ned, "Wen");
                Do("press UI_AmusementRoom OnClickBackBtn");
                Do("click TipsBox/Box/BtnYes");
                Assert.True(WaitFor("UI_AmusementHall/Grid/Scene1"), Show());
                Do("press UI_AmusementHall OnClickCloseBtn");
                Assert.True(WaitFor("World"), Show());
                Do("press World OnWeddingClick");
                Assert.True(WaitForText("You and Ned: your wedding room waits for you."), Show());

                Do("press UI_WeddingHall OnClickMyWeddingBtn");
                Assert.True(WaitForText("m_RoomName  label \"Wen & Ned\""), Show());
                ned.Send(new GameMsg_C2S_EnterWeddingRoom());
                Assert.True(ned.Receive<GameMsg_S2C_EnterWeddingRoomSuc>(GameMsgType.MSG_S2C_EnterWeddingRoomSuc).m_RoomInfo.m_bIsHost);
                Assert.True(EngineHost.RunUntil(delegate { return MyWeddingRoomData.IsGroomInRoom(); }, 10f), Show());

                Do("press UI_WeddingRoom OnClickWeddingBtn");
                Do("click TipsBox/Box/BtnYes");
                Assert.True(WaitForText("The wedding of Ned and Wen"), Show());
                Assert.True(CoupleData.m_MyCoupleInfo.m_HasMarried);
                Assert.Contains("Bride Wen", Show("Chapel"));

                Do("press UI_WeddingStart OnClickBackBtn");
                Assert.True(WaitForText("You and Ned are married."), Show());
            }
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// A guest's way into another couple's room: none without a couple of one's own, none by a wrong
    /// password; in, the couple gives the guest a part, and red envelopes want the points to pay them; the
    /// room's clock counts down from its making.
    /// </summary>
    [Fact]
    public void AGuestComesInByThePasswordAndTakesAPart()
    {
        try
        {
            EnterTheWorld("Gia");
            using (Peer kit = new Peer("Kit"))
            using (Peer lou = new Peer("Lou"))
            {
                PeersBecomeCouple(kit, lou);
                kit.Send(new GameMsg_C2S_EnterWeddingRoom());
                uint roomId = kit.Receive<GameMsg_S2C_EnterWeddingRoomSuc>(GameMsgType.MSG_S2C_EnterWeddingRoomSuc).m_RoomInfo.m_nRoomID;
                kit.Send(new GameMsg_C2S_ChangeWeddingRoomPwd() { m_NewPwd = "rose" });
                kit.Receive(GameMsgType.MSG_S2C_ChangeWeddingRoomPwdSuc);

                Do("press World OnWeddingClick");
                Assert.True(WaitFor("UI_WeddingHall"), Show());
                Do("press UI_WeddingHall OnClickMyWeddingBtn");
                Assert.True(WaitForText("A wedding needs a couple."), Show());
                Do("click TipsBox/Box/BtnOK");
                Do("wait 1");
                Do("type UI_WeddingHall/m_InputRoomId " + roomId);
                Do("type UI_WeddingHall/m_InputPwd ros");
                Do("press UI_WeddingHall OnClickEnterBtn");
                Assert.True(WaitForText("That is not the room's password."), Show());
                Do("click TipsBox/Box/BtnOK");
                Do("wait 1");
                // the typing goes on where it stopped
                Do("type UI_WeddingHall/m_InputPwd e");
                Do("press UI_WeddingHall OnClickEnterBtn");
                Assert.True(WaitForText("m_GuestCount  label \"1/8\""), Show());
                Assert.Equal("Gia", kit.Receive<GameMsg_S2C_EnterWeddingPlayer>(GameMsgType.MSG_S2C_EnterWeddingPlayer).m_PlayerInfo.m_RoleName);

                kit.Send(new GameMsg_C2S_SetWeddingPlayerType() { m_RoleId = CommonLogicData.MainPlayer.RoleAttr.RoleID, m_PlayerType = (byte)WeddingPlayerType.BridesMaid });
                Assert.True(EngineHost.RunUntil(delegate { return MyWeddingRoomData.m_MeInfo.m_PlayerType == (byte)WeddingPlayerType.BridesMaid; }, 10f), Show());

                Do("press UI_WeddingRoom OnClickSendRedEnvelope");
                Do("type UI_SendRedEnvelope/m_input 2");
                Do("press UI_SendRedEnvelope OnClickSend");
                Do("click TipsBox/Box/BtnYes");
                Assert.True(WaitForText("You have not enough M."), Show());
                lou.Send(new GameMsg_C2S_EnterWeddingRoom());
                Assert.InRange(lou.Receive<GameMsg_S2C_EnterWeddingRoomSuc>(GameMsgType.MSG_S2C_EnterWeddingRoomSuc).m_RoomInfo.m_nWeddingTimeRemain, 3000u, 3599u);
            }
        }
        finally
        {
            End();
        }
    }
    /// <summary>
    /// The personal board's wedding info shows the couple and the rings; from there the player asks for a
    /// divorce with a fingerprint; the partner agrees, and both are single again.
    /// </summary>
    [Fact]
    public void ThePlayerAsksForADivorceAndThePartnerAgrees()
    {
        try
        {
            EnterTheWorld("Dia");
            StringWriter errors = LogErrors();
            using (Peer rex = new Peer("Rex"))
            {
                MarryPeer(rex);
                Do("press UI_World/PersonalBoard/m_BoardControl OnClickShowBtn");
                Assert.Contains("Tabs/WeddingInfo  button", Show("UI_World/PersonalBoard"));
                Do("click UI_World/PersonalBoard/m_BoardControl/Tabs/WeddingInfo");
                Assert.True(WaitForText("m_LabelLeftName  label \"Dia\""), Show("UI_World/PersonalBoard"));
                Do("press UI_World/PersonalBoard/m_BoardControl/m_WeddingInfo/m_RingControl OnShowRingList");
                Assert.True(WaitForText("m_LabelRingName  label \"Gold Ring\""), Show("UI_World/PersonalBoard"));
                Do("press UI_World/PersonalBoard/m_BoardControl/m_WeddingInfo OnClickSeparateBtn");
                Assert.True(WaitFor("UI_Divorce/Fingerprint"), Show());
                Assert.True(WaitForText("m_BubbleTips/m_BubbleText  label \"Press your thumb here.\""), Show("UI_Divorce/Fingerprint"));
                Do("press UI_Divorce/Fingerprint OnPressedFingerprint");
                Assert.True(WaitForText("Ask for a divorce?"), Show());
                Assert.DoesNotContain("m_BubbleText", Show("UI_Divorce/Fingerprint"));
                Do("click TipsBox/Box/BtnYes");
                Assert.True(WaitForText("Dia asked Rex for a divorce."), Show("UI_Divorce"));
                Assert.Equal(MediaInvitationOpType.MIOT_Divorce, (MediaInvitationOpType)rex.Receive<GameMsg_S2C_ReciveDivorceAction>(GameMsgType.MSG_S2C_ReciveDivorceAction).m_ActInfo.m_ActionType);

                rex.Send(new GameMsg_C2S_AgreeDivorce());
                rex.Receive(GameMsgType.MSG_S2C_AgreeDivorceSuc);
                rex.Receive(GameMsgType.MSG_S2C_NotifyBeSeparated);
                Assert.True(EngineHost.RunUntil(delegate { return !CoupleData.m_HasCouple; }, 10f), Show());
                Assert.True(WaitForText("Rex agreed to the divorce."), Show("UI_Divorce"));
                Assert.DoesNotContain("[Exception]", errors.ToString());
            }
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The partner's divorce shows as the badge: the player opens it and writes words; the partner
    /// calls the divorce off, asks again and forces it, which leaves the player single; what is not
    /// the player's to do is refused.
    /// </summary>
    [Fact]
    public void ThePartnersDivorceIsCalledOffThenForced()
    {
        try
        {
            EnterTheWorld("Ivy");
            using (Peer jon = new Peer("Jon"))
            {
                MarryPeer(jon);
                jon.Send(new GameMsg_C2S_RequestDivorce() { m_TargetId = CommonLogicData.MainPlayer.RoleAttr.RoleID });
                jon.Receive(GameMsgType.MSG_S2C_RequestDivorceSuc);
                Assert.True(EngineHost.RunUntil(delegate { return DivorceData.m_DivorceState == 1; }, 10f), Show());
                Do("press DivorceNotice OnClickDivorceBtn");
                Assert.True(WaitForText("Jon asked Ivy for a divorce."), Show("UI_Divorce"));
                Do("press UI_Divorce OnClickOpenBtn");
                Do("type UI_Divorce/m_DivorceChatInput not yet");
                Do("press UI_Divorce OnClickSendChatBtn");
                Assert.True(WaitForText("Ivy: not yet"), Show("UI_Divorce"));
                Do("press UI_Divorce OnClickRemarryBtn");
                Do("click TipsBox/Box/BtnYes");
                Assert.True(WaitForText("Only the one who asked can call the divorce off."), Show());
                Do("click TipsBox/Box/BtnOK");

                jon.Send(new GameMsg_C2S_RequestCancelDivorce());
                jon.Receive(GameMsgType.MSG_S2C_RequestCancelDivorceSuc);
                Assert.True(EngineHost.RunUntil(delegate { return DivorceData.m_DivorceState == 0; }, 10f), Show());
                Assert.True(CoupleData.m_HasCouple);

                jon.Send(new GameMsg_C2S_RequestDivorce() { m_TargetId = CommonLogicData.MainPlayer.RoleAttr.RoleID });
                jon.Send(new GameMsg_C2S_RequestCompulsoryDivorce());
                jon.Receive(GameMsgType.MSG_S2C_RequestCompulsoryDivorceSuc);
                Assert.True(EngineHost.RunUntil(delegate { return !CoupleData.m_HasCouple; }, 10f), Show());
                Assert.Equal((byte)DivorceState.DS_Compalsory, DivorceData.m_DivorceState);
            }
        }
        finally
        {
            End();
        }
    }
    static void DoAction(Peer peer, AmusementActionParam param)
    {
        peer.Send(new LoveDance.Client.Network.Amusement.GameMsg_C2S_DoAmusementAction() { m_ActionType = param.ActionType, m_Param = param });
    }

    /// <summary>
    /// The next action of that type the peer is told of.
    /// </summary>
    static AmusementActionParam ReceiveAction(Peer peer, byte actionType)
    {
        while (true)
        {
            GameMsg_S2C_DoAmusementActionSuc action = peer.Receive<GameMsg_S2C_DoAmusementActionSuc>(GameMsgType.MSG_S2C_DoAmusementActionSuc);
            if (action.m_ActionType == actionType)
            {
                return action.m_Param;
            }
        }
    }

    /// <summary>
    /// Invited onto the egg tree, the player puts a message in an egg with the inviter, who makes it;
    /// when its time has run, both on the tree again open it: the player reads the inviter's message
    /// and gets the egg's money.
    /// </summary>
    [Fact]
    public void AnEggMadeOnTheTreeIsOpenedTogetherWhenItsTimeHasRun()
    {
        try
        {
            EnterTheWorld("Ena");
            using (Peer tom = new Peer("Tom"))
            {
                EnterBobsRoom(tom);
                DoAction(tom, new AmusementActionParam_UseItem() { m_ItemIndex = 2 });
                DoAction(tom, new AmusementActionParam_Invite() { m_RoleID = CommonLogicData.MainPlayer.RoleAttr.RoleID });
                OpenNotice("invites you onto a ride");
                Do("press UI_AmusementInviteDevice OnClickAcceptBtn");
                Assert.True(WaitFor("UI_TimeEggSetting/m_InputMsg"), Show());
                Do("press UI_TimeEggSetting OnClickConfirmBtn");
                Assert.True(WaitForText("Write a message for the egg."), Show());
                Do("click TipsBox/Box/BtnOK");
                Do("wait 1");
                Do("type UI_TimeEggSetting/m_InputMsg see you");
                Do("press UI_TimeEggSetting OnClickConfirmBtn");
                Assert.Equal(CommonLogicData.MainPlayer.RoleAttr.RoleID, ((AmusementActionParam_CommitTimeEggInfo)ReceiveAction(tom, 9)).m_nRoleID);
                DoAction(tom, new AmusementActionParam_CommitTimeEggInfo() { m_strWords = "hello Ena" });
                DoAction(tom, new AmusementActionParam_CreateEgg());
                Assert.True(EngineHost.RunUntil(delegate { return TimeEggData.GetTimeEggByID(1) != null && !UIMgr.IsUIShowing(UIFlag.UI_TimeEggSetting); }, 10f), Show());
                Assert.Equal("Tom", TimeEggData.GetTimeEggByID(1).m_CoupleRoleName);
                DoAction(tom, new AmusementActionParam_StopUseItem());

                uint gold = CommonLogicData.MainPlayer.RoleAttr.Money;
                Assert.True(EngineHost.RunUntil(delegate { return TimeEggData.GetTimeEggByID(1).m_EndTime <= 0 && AmusementData.m_MeItemIndex == 0; }, 15f), Show());
                DoAction(tom, new AmusementActionParam_UseItem() { m_ItemIndex = 2 });
                Do("click Park/EggTree");
                Assert.True(WaitForText("hello Ena"), Show());
                Assert.True(WaitForText("You opened the egg with Tom."), Show());
                Assert.Equal(gold + 150, CommonLogicData.MainPlayer.RoleAttr.Money);
                Assert.Null(TimeEggData.GetTimeEggByID(1));
            }
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The player refuses Bob's couple request with a reason, which Bob is told.
    /// </summary>
    [Fact]
    public void ThePlayerRefusesBobsRequestWithAReason()
    {
        try
        {
            EnterTheWorld("Roz");
            using (Peer bob = new Peer("Bobby"))
            {
                bob.Send(new GameMsg_C2S_SendCoupleApply() { m_RoleId = CommonLogicData.MainPlayer.RoleAttr.RoleID });
                OpenNotice(": to be a couple");
                Do("press UI_Couple_Accept OnClickRefuseBtn");
                Do("type UI_Couple_Accept/Refuse/m_InputReason busy");
                Do("press UI_Couple_Accept/Refuse OnClickSendBtn");
                Assert.Equal("busy", bob.Receive<GameMsg_S2C_GetCoupleReply>(GameMsgType.MSG_S2C_GetCoupleReply).m_Reason);
            }
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The personal board of a role with a couple shows the partner as the server tells it (its loading ends).
    /// </summary>
    [Fact]
    public void ThePersonalBoardShowsThePartner()
    {
        try
        {
            EnterTheWorld("Pia");
            using (Peer peer = new Peer("Partner"))
            {
                AgreeToPeersApply(peer);
                Do("click UI_World/PersonalBoard/m_GoSmallBoard/m_BtnShowBoard");
                Assert.True(WaitFor("UI_World/PersonalBoard/m_ShowControl/m_SpriteLoading"), Show("UI_World/PersonalBoard"));
                Assert.True(EngineHost.RunUntil(delegate { return TextScreen.Find("UI_World/PersonalBoard/m_ShowControl/m_SpriteLoading") == null; }, 10f), Show("UI_World/PersonalBoard"));
            }
        }
        finally
        {
            End();
        }
    }
}
