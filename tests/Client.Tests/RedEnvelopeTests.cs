/*
 * Plays the red envelope flow end to end: the main client enters the world and founds a group, a
 * Peer joins it, and the server's payment hook is called to put an envelope in the group. The
 * donor's connection lists and opens it and an outsider is refused, while the main client opens it
 * through scripted clicks in the activity centre and the envelope window. A second test checks the
 * server's answers to a role with no group. Journey's text helpers (EnterWorld, Do, WaitFor,
 * WaitForText, Show) drive and read the UI, and End runs whatever fails.
 */
using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.RedEnvelope;
using UnityEngine;
using Xunit;
using static Journey;

/// <summary>
/// The dance group's red envelopes: a member's paid recharge (only a test's own call pays) puts one in the
/// group, which another member opens from the activity centre and the chat window.
/// </summary>
public class RedEnvelopeTests
{
    [Fact]
    public void AMembersRechargeGivesTheGroupAnEnvelopeEachMemberOpensOnce()
    {
        try
        {
            EnterWorld("Lucky");
            uint groupID = DanceGroupJobTests.CreateGroup("Lanterns");
            using (Peer donor = new Peer("Donor"))
            {
                DanceGroupJobTests.AcceptApplicant(donor, groupID);
                // Both group windows are closed so that the world UI shows before the notice
                // building is entered.
                Do("press UI_MyDanceGroup OnClickCloseBtn");
                Do("press UI_DanceGroupHall OnClickBackBtn");
                Assert.True(WaitFor("UI_World"), Show());

                // Each payment uses a distinct order id, the donor's account plus a suffix; the
                // second one below uses _2.
                Assert.True(GameServer.Program.World.PaymentNotice(donor.Account + "_1", 100));
                Assert.Equal("Donor", donor.Receive<GameMsg_S2C_NewRedEnvelopeNotice>(GameMsgType.MSG_S2C_NewRedEnvelopeNotice).m_strSenderName);
                donor.Send(new GameMsg_C2S_GetRedEnvelopeList());
                uint envelopeID = donor.Receive<GameMsg_S2C_GetRedEnvelopeListResult>(GameMsgType.MSG_S2C_GetRedEnvelopeListResult).m_ListRedEnvelopeInfo[0].m_RedEnvelopeId;
                donor.Send(new GameMsg_C2S_OpenRedEnvelope { m_RedEnvelopeId = envelopeID });
                // Result 0 for the donor's own open; an outsider in no group gets 2 below, and the
                // loner test expects 1 for an id that doesn't exist.
                Assert.Equal(0u, donor.Receive<GameMsg_S2C_OpenRedEnvelopeResult>(GameMsgType.MSG_S2C_OpenRedEnvelopeResult).m_ResultType);
                using (Peer outsider = new Peer("Outsider"))
                {
                    outsider.Send(new GameMsg_C2S_OpenRedEnvelope { m_RedEnvelopeId = envelopeID });
                    Assert.Equal(2u, outsider.Receive<GameMsg_S2C_OpenRedEnvelopeResult>(GameMsgType.MSG_S2C_OpenRedEnvelopeResult).m_ResultType);
                }

                EnterNoticeBuilding();
                Do("press UI_Activity OnActivateGift");
                Assert.True(WaitFor("UI_ActivityCenter/List/Panel/Grid/Item(Clone)#12"), Show());
                Do("click UI_ActivityCenter/List/Panel/Grid/Item(Clone)#12");
                Assert.True(WaitForText("Envelope/m_CanOpen  label \"Red envelopes you can open: 1\""), Show("UI_ActivityCenter"));
                Do("click UI_ActivityCenter/Envelope/m_BtnOpen");
                Assert.True(WaitForText("Card1/New/Sender  label \"From Donor\""), Show());

                // Bound points are read before opening so the gain can be checked as exactly 2.
                uint bound = CommonLogicData.MainPlayer.RoleAttr.PtBind;
                Do("click UI_RedEnvelope/Cards/Card1");
                Assert.True(WaitForText("m_LabelGetMoney  label \"You got 2bound M.\""), Show("UI_RedEnvelope"));
                // RunUntil waits up to 10 seconds for the attribute update, which can land after
                // the label.
                Assert.True(EngineHost.RunUntil(delegate { return CommonLogicData.MainPlayer.RoleAttr.PtBind == bound + 2; }, 10f));
                Do("click UI_RedEnvelope/Cards/Card1/m_Detail");
                Assert.True(WaitForText("m_LabelFrom  label \"Donor\""), Show("UI_RedEnvelope"));
                string detail = Show("UI_RedEnvelope/Detail");
                Assert.Contains("m_LabelMoneyCount  label \"In all: 10", detail);
                // In the detail's text the donor is listed before Lucky.
                Assert.True(detail.IndexOf("Donor") < detail.IndexOf("Lucky"), detail);

                // Clicking the blocking layer and waiting a second closes the result so the card
                // can be clicked again; opening it a second time shows the already-opened text and
                // leaves the points unchanged.
                Do("click UI_RedEnvelope/Cards/Card1/m_Blocking");
                Do("wait 1");
                Do("click UI_RedEnvelope/Cards/Card1");
                Assert.True(WaitForText("label \"You opened it before.\""), Show("UI_RedEnvelope"));
                Assert.Equal(bound + 2, CommonLogicData.MainPlayer.RoleAttr.PtBind);

                // A new envelope while the window is open is dealt in beside the opened one.
                Do("click UI_RedEnvelope/Cards/Card1/m_Blocking");
                Do("wait 1");
                Assert.True(GameServer.Program.World.PaymentNotice(donor.Account + "_2", 100));
                Assert.True(WaitForText("Card2/Suc/Sender  label \"From Donor\""), Show("UI_RedEnvelope"));
                Assert.Contains("Card1/New/Sender  label \"From Donor\"", Show("UI_RedEnvelope"));
            }
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The server's rules for a role in no group: its recharge gives no envelope, an envelope it names is
    /// none (another group's is refused, above), and anonymity is switched on and off.
    /// </summary>
    [Fact]
    public void ARoleInNoGroupHasNoEnvelopesAndSwitchesAnonymity()
    {
        using (Peer loner = new Peer("Loner"))
        {
            // The payment itself succeeds; with no group no envelope is counted or listed.
            Assert.True(GameServer.Program.World.PaymentNotice(loner.Account + "_1", 100));
            loner.Send(new GameMsg_C2S_GetCanGetRedEnevlopeNum());
            Assert.Equal(0, loner.Receive<GameMsg_S2C_UpdateCanGetRedEnevlopeNum>(GameMsgType.MSG_S2C_UpdateRedEnvelopeNum).m_RedEnvelopeNum);
            loner.Send(new GameMsg_C2S_GetRedEnvelopeList());
            Assert.Empty(loner.Receive<GameMsg_S2C_GetRedEnvelopeListResult>(GameMsgType.MSG_S2C_GetRedEnvelopeListResult).m_ListRedEnvelopeInfo);
            loner.Send(new GameMsg_C2S_OpenRedEnvelope { m_RedEnvelopeId = 9999 });
            Assert.Equal(1u, loner.Receive<GameMsg_S2C_OpenRedEnvelopeResult>(GameMsgType.MSG_S2C_OpenRedEnvelopeResult).m_ResultType);
            loner.Send(new GameMsg_C2S_GetRedEnvelopeDetail { m_RedEnvelopeId = 9999 });
            Assert.Equal(1, loner.Receive<GameMsg_S2C_GetRedEnvelopeDetailFail>(GameMsgType.MSG_S2C_GetRedEnvelopeDetailFail).m_ErrorCode);

            // Each SetAnonymity flips the setting, so two calls bring it back to off.
            loner.Send(new GameMsg_C2S_SetAnonymity());
            Assert.True(loner.Receive<GameMsg_S2C_UpdateAnonymity>(GameMsgType.MSG_S2C_UpdateAnonymity).m_IsAnonymity);
            loner.Send(new GameMsg_C2S_SetAnonymity());
            Assert.False(loner.Receive<GameMsg_S2C_UpdateAnonymity>(GameMsgType.MSG_S2C_UpdateAnonymity).m_IsAnonymity);
        }
    }
}
