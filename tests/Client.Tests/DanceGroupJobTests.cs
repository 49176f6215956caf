/*
 * Drives the dance-group features end to end through the client's UI commands, while a Peer
 * connection plays a second role by sending and receiving raw game messages. CreateGroup and
 * AcceptApplicant are shared steps: a test enters the world, CreateGroup founds a group and
 * returns its id, and AcceptApplicant uses that id so the peer can apply and be accepted from the
 * leader's management tab. Each test gives its own role and group names, because the tests share
 * one server. Every test calls End in a finally block, so it runs whether the assertions pass or
 * throw.
 */
using UnityEngine;
using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.DanceGroup;
using LoveDance.Client.Network.DanceGroupCeremony;
using Xunit;
using static Journey;

/// <summary>
/// The dance group jobs as a user goes them, from the world's firm building against the server stand-in; a
/// second role (Peer) applies to the group.
/// </summary>
public class DanceGroupJobTests
{
    /// <summary>
    /// The role signs in for gold, opens the hall and creates its group (tests share the server: each names its own), buying the group card the create
    /// panel asks for; returns the group's id.
    /// </summary>
    internal static uint CreateGroup(string name)
    {
        PetJobTests.SignIn();
        Do("press World OnFirmClick");
        // The hall counts as opened once its daily application counter is shown. Show() is passed
        // as the assertion message, so a failure prints the screen's text rather than just false.
        Assert.True(WaitForText("m_ApplyCountRemind  label \"Applications left today: 5\""), Show());
        Do("press UI_DanceGroupHall/m_CreateBtn OnClick");
        // Create is pressed before any name is typed, which checks that an empty name is refused;
        // that prompt is closed with OK before the name is typed.
        Do("press UI_DanceGroupHall/Create/CreateBtn OnClick");
        Assert.Contains("label \"Please enter the group's name.\"", Show("TipsBox"));
        Do("press TipsBox/Box/BtnOK OnClick");
        Do("type UI_DanceGroupHall/Create/m_DanceGroupName " + name);
        // With a name but no group card, create is refused with an offer to buy one, and Yes leads
        // into the mall cart.
        Do("press UI_DanceGroupHall/Create/CreateBtn OnClick");
        Assert.Contains("label \"Creating a group takes a group card. Buy one?\"", Show("TipsBox"));
        Do("press TipsBox/Box/BtnYes OnClick");
        Assert.True(WaitFor("UI_MallCart"), Show());
        // Paying asks for a confirmation (Yes) and then reports the outcome (OK). Each WaitFor
        // keeps a button from being pressed before its box is shown.
        Do("press UI_MallCart OnClickPay");
        Assert.True(WaitFor("TipsBox/Box/BtnYes"), Show());
        Do("press TipsBox/Box/BtnYes OnClick");
        Assert.True(WaitFor("TipsBox/Box/BtnOK"), Show());
        Do("press TipsBox/Box/BtnOK OnClick");
        // Create is pressed again once the card is bought, because the earlier refused press made
        // no group.
        Do("press UI_DanceGroupHall/Create/CreateBtn OnClick");
        Assert.True(WaitForText("label \"Your dance group is created.\""), Show());
        Do("press TipsBox/Box/BtnOK OnClick");
        // The plate shows the group name and then the title, for example "Stars Leader", which
        // confirms that the role leads the new group.
        Assert.True(WaitForText("m_LabelDanceGroup  label \"" + name + " Leader\""), Show("MainPlayer"));
        // The id is read from the client's own group data only after the plate shows the group, so
        // callers can address the group in the peer's messages.
        return MyDanceGroupData.m_MyGroupInfo.m_nGroupID;
    }

    /// <summary>
    /// The peer applies; the leader accepts it from the group's applications.
    /// </summary>
    internal static void AcceptApplicant(Peer peer, uint groupID)
    {
        // The peer applies by message rather than through the UI. A result of 0 is the success
        // this test expects.
        peer.Send(new GameMsg_C2S_RequestEnterDanceGroup { m_nGroupID = groupID });
        Assert.Equal(0, peer.Receive<GameMsg_S2C_RequestEnterDanceGroupResult>(GameMsgType.MSG_S2C_RequestEnterDanceGroupResult).m_nResult);
        // The leader's group window has to show its manage tab before the tabs are clicked;
        // applications are listed under Manage, then Application.
        Assert.True(WaitFor("UI_MyDanceGroup/Tabs/ManageTab"), Show());
        Do("click UI_MyDanceGroup/Tabs/ManageTab");
        Do("click UI_MyDanceGroup/Manage/Tabs/ApplicationTab");
        // The accept press must not come before the peer's application has reached the list, so
        // the test first waits for the peer's role id to appear. The accept button is then pressed
        // on the Item(Clone) row, which here holds this peer's only application.
        Assert.True(WaitForText("m_LabelRoleID  label \"" + peer.RoleID + "\""), Show("UI_MyDanceGroup"));
        Do("press UI_MyDanceGroup/Manage/Application/Grid/Item(Clone)/AcceptBtn OnClick");
        Assert.True(WaitForText("label \"Done.\""), Show());
        Do("press TipsBox/Box/BtnOK OnClick");
        // The peer's own success message, carrying the same group id, shows that the membership
        // took effect on the server and not only in the leader's window.
        Assert.Equal(groupID, peer.Receive<GameMsg_S2C_EnterDanceGroupSuccess>(GameMsgType.MSG_S2C_RequestEnterDanceGroupSuccess).m_nGroupID);
    }

    /// <summary>
    /// A second role looks the group up by its id and sees the names the founder gave it; once the
    /// founder accepts that role, the group's member list shows it.
    /// </summary>
    [Fact]
    public void AGroupCreatedInTheHallIsListedAndItsLeaderAcceptsWhoApplies()
    {
        try
        {
            EnterWorld("Founder");
            uint groupID = CreateGroup("Stars");
            using (Peer peer = new Peer("Joiner"))
            {
                // The lookup goes by id instead of through the hall's list, and the simple info it
                // returns carries both the group name and the leader's role name.
                peer.Send(new GameMsg_C2S_GetDanceGroupInfo { m_nGroupID = groupID });
                GameMsg_S2C_SendSimpleDanceGroupInfo found = peer.Receive<GameMsg_S2C_SendSimpleDanceGroupInfo>(GameMsgType.MSG_S2C_SendSimpleDanceGroupInfo);
                Assert.Equal("Stars", found.m_GroupInfo.m_strGroupName);
                Assert.Equal("Founder", found.m_GroupInfo.m_strLeaderRoleName);
                AcceptApplicant(peer, groupID);
                // The members view is checked for the joiner's row, which carries the title
                // Member.
                Do("click UI_MyDanceGroup/Tabs/MemberTab");
                Assert.True(WaitForText("Joiner Member 0"), Show("UI_MyDanceGroup/Members"));
            }
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// At a new login the plates of the leader and of a member still carry the group, and the member's board
    /// shows its dance group tab.
    /// </summary>
    [Fact]
    public void ANewLoginKeepsTheGroupOnThePlateAndTheBoard()
    {
        try
        {
            // EnterWorld's returned account is kept so the same leader can log in again after the
            // peer is gone.
            string account = EnterWorld("Grp29Lead");
            uint groupID = CreateGroup("Grp29Band");
            string member;
            // The member's account is read while the peer is still in scope, so the client can
            // later log in as that member.
            using (Peer peer = new Peer("Grp29Member"))
            {
                AcceptApplicant(peer, groupID);
                member = peer.Account;
            }
            // The plate is checked right after a fresh login, so the group and title it shows must
            // come from what that login delivers.
            LogIn(account, "Grp29Lead");
            Assert.True(WaitForText("m_LabelDanceGroup  label \"Grp29Band Leader\""), Show("MainPlayer"));
            // The same client then logs in to the member's account, whose plate must carry the
            // group with the title Member instead of Leader.
            LogIn(member, "Grp29Member");
            Assert.True(WaitForText("m_LabelDanceGroup  label \"Grp29Band Member\""), Show("MainPlayer"));
            // The sign-in window is closed before the personal board is opened and searched for
            // its dance group tab.
            CloseSignin();
            Do("click UI_World/PersonalBoard/m_GoSmallBoard/m_BtnShowBoard");
            Assert.True(WaitForText("m_BoardControl/Tabs/DanceGroup  button"), Show("UI_World/PersonalBoard"));
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The leader raises the new member's title, sets the announcement, is refused a contribution it has no
    /// resources for, passes the lead and leaves; its name no longer carries the group.
    /// </summary>
    [Fact]
    public void TheLeaderManagesItsMembersPassesTheLeadAndLeaves()
    {
        try
        {
            EnterWorld("Boss");
            uint groupID = CreateGroup("Moons");
            using (Peer peer = new Peer("Helper"))
            {
                AcceptApplicant(peer, groupID);
                // NextBtn is pressed once before RaiseBtn so the raise falls on Helper; the check
                // that follows shows Helper's title is now Elite.
                Do("click UI_MyDanceGroup/Manage/Tabs/MemberTab");
                Do("press UI_MyDanceGroup/Manage/MemberControl/NextBtn OnClick");
                Do("press UI_MyDanceGroup/Manage/MemberControl/RaiseBtn OnClick");
                Assert.True(WaitForText("> Helper Elite"), Show("UI_MyDanceGroup/Manage"));
                Do("press TipsBox/Box/BtnOK OnClick");

                Do("click UI_MyDanceGroup/Manage/Tabs/BriefingTab");
                Do("type UI_MyDanceGroup/Manage/Briefing/m_InputBriefing Practice at eight");
                Do("press UI_MyDanceGroup/Manage/Briefing/SaveBtn OnClick");
                Assert.True(WaitForText("label \"The announcement is saved.\""), Show());
                Do("press TipsBox/Box/BtnOK OnClick");
                // The saved announcement is pushed to the peer with the same text, and the info
                // tab then shows it as the group's brief.
                Assert.Equal("Practice at eight", peer.Receive<GameMsg_S2C_UpdateDanceGroupAnnounce>(GameMsgType.MSG_S2C_UpdateDanceGroupAnnouncementSuccess).m_NewAnnounce);

                Do("click UI_MyDanceGroup/Tabs/InfoTab");
                Assert.Contains("m_DanceGroupBrief  label \"Practice at eight\"", Show("UI_MyDanceGroup/Info"));
                // One unit of ResA is offered, and the refusal confirms that a contribution fails
                // when the role holds less than it offers.
                Do("press UI_MyDanceGroup/Info/ContributeBtn OnClick");
                Do("type UI_MyDanceGroup/Contribute/ResA 1");
                Do("press UI_MyDanceGroup/Contribute/ConfirmBtn OnClick");
                Assert.True(WaitForText("label \"You don't have that many resources.\""), Show());
                Do("press TipsBox/Box/BtnOK OnClick");

                Do("click UI_MyDanceGroup/Tabs/ManageTab");
                Do("click UI_MyDanceGroup/Manage/Tabs/LeaderTab");
                // The lead is passed by typing the peer's role name. Afterwards the old leader's
                // plate reads "Moons Member", so it stays in the group and can then leave it.
                Do("type UI_MyDanceGroup/Manage/ChangeLeader/m_InputRoleName Helper");
                Do("press UI_MyDanceGroup/Manage/ChangeLeader/ConfirmBtn OnClick");
                Assert.True(WaitForText("label \"The lead is passed on.\""), Show());
                Do("press TipsBox/Box/BtnOK OnClick");
                Assert.True(WaitForText("m_LabelDanceGroup  label \"Moons Member\""), Show("MainPlayer"));

                // Quitting needs a Yes confirmation. Afterwards the plate has no group label at
                // all, and the peer is told the leaver's role id through the remove-member
                // message.
                Do("press UI_MyDanceGroup/Info/QuitBtn OnClick");
                Do("press TipsBox/Box/BtnYes OnClick");
                Assert.True(WaitForText("label \"You left the dance group.\""), Show());
                Do("press TipsBox/Box/BtnOK OnClick");
                Assert.DoesNotContain("m_LabelDanceGroup", Show("MainPlayer"));
                Assert.Equal(CommonLogicData.MainPlayer.RoleAttr.RoleID, peer.Receive<GameMsg_S2C_RemoveDanceGroupMember>(GameMsgType.MSG_S2C_KickOutDanceGroupMember).m_nRoleID);
            }
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The challenge from the group's window: its stages listed, the first one's target; a match of it (the first
    /// ball tapped on its beat, 500) clears it for the group: the score window, then its rewards taken into the
    /// bag, once.
    /// </summary>
    [Fact]
    public void AChallengeStageDancedAsAMatchClearsItAndItsRewardsAreTaken()
    {
        try
        {
            EnterWorld("Challenger");
            CreateGroup("Climbers");
            // The id CreateGroup returns isn't needed here; the test waits for the group window's
            // challenge button, which shows once the group exists.
            Assert.True(WaitFor("UI_MyDanceGroup/Info/ChallengeBtn"), Show());
            Do("press UI_MyDanceGroup/Info/ChallengeBtn OnClick");
            // The stage list counts as filled once an item with index label 3 shows. The first
            // item of Cell0 is then pressed, which selects the stage whose target is checked next.
            Assert.True(WaitForText("Items/Item(Clone)/m_LabelIndex  label \"3\""), Show("UI_DanceGroupChallenge"));
            Do("press UI_DanceGroupChallenge/Storey/List/Grid/Cell0/Items/Item(Clone) OnClick");
            Assert.True(WaitForText("m_LabelTarget  label \"Reach a group score of 400.\""), Show("UI_DanceGroupChallenge"));
            // The progress label reads score/target (ratio); with no match played yet it is 0/400
            // (0.00).
            Assert.Contains("m_LabelTargetScore  label \"0/400 (0.00)\"", Show("UI_DanceGroupChallenge/Info"));

            Do("click UI_DanceGroupChallenge/Info/ChallengeBtn");
            Assert.True(EngineHost.RunUntil(() => CMatchBase.Current != null && CMatchBase.Current.IsStart, 20f), Show());
            // A tap at 2.97 s on the match clock is the timing that RhythmScoresATapOnItsBeat
            // uses, where the same tap scores a perfect 500.
            Assert.True(EngineHost.RunUntil(() => CMatchBase.Current.CurrentTime >= 2.97f, 20f), Show());
            Do("click RhythmMatch(Clone)/Touch");
            Assert.True(WaitForText("UI_DanceGroupChallengeScore/m_LabelScore  label \"500\"", 30f), Show());
            // The score window shows the target line without the ratio, and it still reads 0/400.
            Assert.Contains("m_LabelTargetScore  label \"0/400\"", Show("UI_DanceGroupChallengeScore"));
            Do("press UI_DanceGroupChallengeScore/CloseBtn OnClick");

            // After the score window closes, the stage list is awaited again and the stage is
            // selected anew. Its progress now reads 500/400, and 500 divided by 400 gives the
            // ratio 1.25.
            Assert.True(WaitForText("Items/Item(Clone)/m_LabelIndex  label \"3\"", 30f), Show());
            Do("press UI_DanceGroupChallenge/Storey/List/Grid/Cell0/Items/Item(Clone) OnClick");
            Assert.True(WaitForText("m_LabelTargetScore  label \"500/400 (1.25)\""), Show("UI_DanceGroupChallenge"));
            Do("press UI_DanceGroupChallenge/RewardBtn OnClick");
            Assert.True(WaitForText("GetReward/List/Panel/Grid/Item(Clone)/m_LabelStorey  label \"Stage 1\""), Show("UI_DanceGroupChallenge"));
            Do("press UI_DanceGroupChallenge/GetReward/List/Panel/Grid/Item(Clone)/TakeBtn OnClick");
            // Taking the Stage 1 reward must bring the bag's total of item 31012 to 2. Its row
            // then leaves the list, so the reward cannot be taken twice.
            Assert.True(EngineHost.RunUntil(() => CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(31012) == 2, 10f), Show());
            Assert.True(EngineHost.RunUntil(() => !Show("UI_DanceGroupChallenge/GetReward").Contains("m_LabelStorey"), 10f), Show());
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The leader opens the ceremony room from the group's window and holds a ceremony (free the first time); a
    /// new member enters it and the leader, its start refused without a rookie, picks the member as one, sees it in
    /// the record and starts the ceremony, whose hall shows the rookie's praises; back in the world, the room has no
    /// ceremony, and at the next login the price of the next is known.
    /// </summary>
    [Fact]
    public void TheLeaderHoldsACeremonyWhoseRookieIsANewMember()
    {
        try
        {
            // The account is kept for the login at the end, which reads the price of the next
            // ceremony.
            string account = EnterWorld("Celebrant");
            uint group = CreateGroup("Revelers");
            using (Peer peer = new Peer("Newcomer"))
            {
                AcceptApplicant(peer, group);
                Do("click UI_MyDanceGroup/Tabs/InfoTab");
                Do("press UI_MyDanceGroup/Info/CeremonyBtn OnClick");
                Assert.True(WaitForText("m_LabelCeremonyTips  label \"No ceremony is arranged. The leader or a vice leader can hold one.\""), Show());
                Do("press UI_DanceGroupCeremonyRoom/ApplyBtn OnClick");
                // The first ceremony is offered for free, so holding it needs only a Yes and no
                // payment.
                Assert.Contains("label \"Hold a ceremony for free?\"", Show("TipsBox"));
                Do("press TipsBox/Box/BtnYes OnClick");
                Assert.True(WaitForText("label \"The ceremony is on: guests may enter.\""), Show());
                Do("press TipsBox/Box/BtnOK OnClick");
                // The peer enters the ceremony by message, and an error type of 0 means it got in.
                peer.Send(new GameMsg_C2S_RequestEnterCeremony());
                Assert.Equal(0, peer.Receive<GameMsg_S2C_EnterCeremonyRes>(GameMsgType.MSG_S2C_EnterCeremonyRes).m_nErrorType);
                // The first start is expected to fail with "Pick a rookie first.", because no
                // rookie is set yet.
                Do("press UI_DanceGroupCeremonyRoom/StartBtn OnClick");
                Do("press TipsBox/Box/BtnYes OnClick");
                Assert.True(WaitForText("label \"Pick a rookie first.\""), Show());
                Do("press TipsBox/Box/BtnOK OnClick");
                Do("press UI_DanceGroupCeremonyRoom/GuestBtn OnClick");
                Assert.True(WaitForText("label \"Newcomer\""), Show("UI_DanceGroupCeremonyRoom"));
                // The guest's row is selected before the set-rookie option is pressed, and
                // ConfirmBtn then applies the choice to that guest.
                Do("click UI_DanceGroupCeremonyRoom/Guests/Grid/Item(Clone)");
                Do("press UI_DanceGroupCeremonyRoom/Options/m_BtnSetRookie OnClick");
                Do("press UI_DanceGroupCeremonyRoom/SetRookie/ConfirmBtn OnClick");
                Assert.True(WaitForText("label \"The rookie is set.\""), Show());
                Do("press TipsBox/Box/BtnOK OnClick");
                // The peer is told that it is now the rookie, and the guest count reads 1/8,
                // counting the peer alone.
                Assert.True(peer.Receive<GameMsg_S2C_SyncCeremonyRookie>(GameMsgType.MSG_S2C_SyncCeremonyRookie).m_bIsRookie);
                Assert.True(WaitForText("m_LabelGuestCount  label \"1/8\""), Show("UI_DanceGroupCeremonyRoom"));
                Do("press UI_DanceGroupCeremonyRoom/RecordBtn OnClick");
                Assert.True(WaitForText("UI_DanceGroupCeremonyRecord/m_LabelRecord  label \"1. Newcomer\""), Show());
                Do("press UI_DanceGroupCeremonyRecord/CloseBtn OnClick");
                Do("press UI_DanceGroupCeremonyRoom/StartBtn OnClick");
                Do("press TipsBox/Box/BtnYes OnClick");
                // With the rookie set, the start goes through, and the peer's start result lists
                // exactly one rookie.
                Assert.Equal(1, peer.Receive<GameMsg_S2C_StartCeremonyRes>(GameMsgType.MSG_S2C_StartCeremonyRes).m_ListRookieInfos.Count);
                Assert.True(WaitForText("m_LabelPraiseList  label \"Newcomer: 0 praises\"", 20f), Show());
                Do("press UI_DanceGroupCeremony/LeaveBtn OnClick");
                // After leaving the ceremony the World must return within 20 seconds. The hall and
                // group window are then reopened to see the room has no ceremony left.
                Assert.True(WaitFor("World", 20f), Show());
                Do("wait 3");
                Do("press World OnFirmClick");
                Assert.True(WaitFor("UI_DanceGroupHall/m_MyGroupBtn"), Show());
                Do("press UI_DanceGroupHall/m_MyGroupBtn OnClick");
                Assert.True(WaitFor("UI_MyDanceGroup/Info/CeremonyBtn"), Show());
                Do("press UI_MyDanceGroup/Info/CeremonyBtn OnClick");
                Assert.True(WaitForText("m_LabelCeremonyTips  label \"No ceremony is arranged."), Show());
            }
            // a new start of the program knows no price until the server tells it at login
            DanceGroupCeremonyData.m_nCeremonyMoneyCount = 0;
            LogIn(account, "Celebrant");
            // The clearing happens after the peer is gone, so the 100 checked here is the value
            // this LogIn set.
            Assert.Equal(100u, DanceGroupCeremonyData.m_nCeremonyMoneyCount);
        }
        finally
        {
            End();
        }
    }
}
