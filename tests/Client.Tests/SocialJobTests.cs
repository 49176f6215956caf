using System.IO;
using LoveDance.Client.Common;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Friend;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Chat;
using LoveDance.Client.Network.Friend;
using LoveDance.Client.Network.Medal;
using LoveDance.Client.Network.Player;
using LoveDance.Client.Network.VIP;
using UnityEngine;
using Xunit;
using static Journey;

/// <summary>
/// The social jobs from the start, with a second role (Peer) at the same server: chat, friends, the info
/// card, the personal board, mail and the message box.
/// </summary>
public class SocialJobTests
{
    static GameMsg_C2S_Chat Line(ChatChannel channel, uint receiver, string text)
    {
        GameMsg_C2S_Chat line = new GameMsg_C2S_Chat();
        line.SetInfo(ref line, 1, receiver, 0, (byte)channel, text, false, 0);
        return line;
    }

    /// <summary>
    /// The sign-in board that the world opens is closed, then the world's screen chat is tapped.
    /// </summary>
    static void OpenChat()
    {
        Assert.True(WaitForText("m_OtherLabel  label \"x100\""), Show());
        Do("press UI_Signin OnClickCloseBtn");
        Assert.True(EngineHost.RunUntil(delegate { return TextScreen.Find("UI_Signin") == null; }, 10f), Show());
        Do("click UI_World/chatUI_HSCtrl");
    }

    /// <summary>
    /// The sign-in board closed, the personal board's social button opens the friend window, whose search
    /// by name finds the role.
    /// </summary>
    static void FindByName(string name)
    {
        Assert.True(WaitForText("m_OtherLabel  label \"x100\""), Show());
        Do("press UI_Signin OnClickCloseBtn");
        Do("press UI_World/PersonalBoard/m_BoardControl OnClickSocialBtn");
        Assert.True(WaitFor("UI_Friend/Tabs/findCheckBox"), Show());
        Do("click UI_Friend/Tabs/findCheckBox");
        Do("press UI_Friend/m_FindPlayerControl/FindWay/m_Grid/Name OnChangeClickEvent");
        Do("type UI_Friend/m_FindPlayerControl/m_FindPlayerText " + name);
        Do("press UI_Friend OnClickFindPlayer");
        Assert.True(WaitForText("resultUI_Ctrl/m_PlayerList/m_Grid/Role(Clone)/m_Name  label \"" + name + "\""), Show("UI_Friend"));
        Do("click UI_Friend/resultUI_Ctrl/m_PlayerList/m_Grid/Role(Clone)");
    }

    /// <summary>
    /// A role found by name is asked to be a friend; the other accepts, and the friend list shows it online
    /// until it is removed.
    /// </summary>
    [Fact]
    public void ARoleFoundByNameBecomesAFriendAndIsRemoved()
    {
        try
        {
            EnterWorld("Seeker");
            using (Peer peer = new Peer("Friendly"))
            {
                FindByName("Friendly");
                Do("press UI_Friend/friendUI_OptionList OnClickAddFriend");
                Assert.True(WaitFor("UI_Friend_Apply"), Show());
                Do("press UI_Friend_Apply OnClickSend");
                GameMsg_S2C_FriendApplication asked = peer.Receive<GameMsg_S2C_FriendApplication>(GameMsgType.MSG_S2C_FriendApplication);
                Assert.Equal("Seeker", asked.m_FriendInfo.m_strName);
                peer.Send(new GameMsg_C2S_AcceptApplication { m_nRoleID = asked.m_FriendInfo.m_nRoleID });
                Assert.True(EngineHost.RunUntil(delegate { return FriendData.IsInFriendList(peer.RoleID); }, 10f));

                Do("click UI_Friend/Tabs/myFriendCheckBox");
                Assert.True(WaitForText("m_FriendList/m_Grid/Role(Clone)/m_Online  label \"online\""), Show("UI_Friend"));
                Assert.Contains("m_FriendList/m_Grid/Role(Clone)/m_Name  label \"Friendly\"", Show("UI_Friend"));
                Do("click UI_Friend/m_FriendListDragPanel/m_FriendList/m_Grid/Role(Clone)");
                Do("press UI_Friend/friendUI_OptionList OnClickRemove");
                Assert.Equal(asked.m_FriendInfo.m_nRoleID, peer.Receive<GameMsg_S2C_HasBeenRemovedFriend>(GameMsgType.MSG_S2C_DelFriendNotifyOnline).m_nRoleId);
                Assert.True(EngineHost.RunUntil(delegate { return !Show("UI_Friend/m_FriendListDragPanel").Contains("Friendly"); }, 10f), Show("UI_Friend"));
            }
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// A found role's card shows what the server sends of it; its chat button opens a whisper to it and its
    /// add-friend button the friend application.
    /// </summary>
    [Fact]
    public void AFoundRolesCardShowsItAndItsButtonsAct()
    {
        try
        {
            EnterWorld("Viewer");
            StringWriter errors = LogErrors();
            using (Peer peer = new Peer("Shown"))
            {
                peer.Send(new GameMsg_C2S_GetFestivalGift { m_Index = 1 });
                peer.Send(new GameMsg_C2S_RequestBuyVip { m_nVipCardID = 31005 });
                peer.Send(new GameMsg_C2S_Medal_GetConditionReward { m_nMedalID = 4 });
                peer.Send(new GameMsg_C2S_Medal_Exchange { m_nMedalID = 4 });
                peer.Receive(GameMsgType.MSG_S2C_Medal_Exchange);
                peer.Send(new GameMsg_C2S_ChangeSignature { m_strChangeSignature = "hello world" });
                peer.Send(new GameMsg_C2S_ChangeConstellation { m_szYear = "2000", m_szMonth = "8", m_szDay = "1" });
                peer.Receive(GameMsgType.MSG_S2C_ChangeConstellationRes);
                FindByName("Shown");
                Do("press UI_Friend/friendUI_OptionList OnClickViewCard");
                Assert.True(WaitForText("UI_InfoCard/m_PlayerName  label \"Shown\""), Show());
                Assert.Contains("m_PlayerLev  label \"Lv 1\"", Show("UI_InfoCard"));
                Assert.Contains("m_PlayerConstellation  label \"Leo\"", Show("UI_InfoCard"));
                Assert.Contains("m_PlayerSign  label \"hello world\"", Show("UI_InfoCard"));
                Assert.Contains("m_spriteVIPLevel  sprite vip_1", Show("UI_InfoCard"));
                Assert.True(WaitForText("Shown/Medal0/m_Icon  sprite medal_new"), Show("UI_InfoCard"));
                Do("press UI_InfoCard/m_InfomationControl OnShowImageClickEvent");
                Assert.True(WaitFor("UI_PhotoScan/m_GoNoPhoto"), Show());
                Do("press UI_PhotoScan OnClickCloseBtn");
                Do("press UI_InfoCard OnClickAddFriendBtn");
                Assert.True(WaitForText("UI_Friend_Apply/m_LabelName  label \"Shown\""), Show());
                Do("press UI_Friend_Apply OnClickClose");
                Do("press UI_InfoCard OnClickChatBtn");
                Assert.True(WaitForText("m_PrivateNameLabel  label \"Shown:\""), Show("UI_Chat"));
                Do("press UI_InfoCard OnClickMedalBtn");
                Do("wait 1");
                Assert.DoesNotContain("[Exception]", errors.ToString());
                Assert.DoesNotContain("couldn't be started", errors.ToString());
            }
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// A role put on the black list (after the tips box asks) is listed there; its lines no longer reach
    /// the player, and it can no longer ask the player to be a friend.
    /// </summary>
    [Fact]
    public void ABlackListedRoleIsListedUnheardAndRefused()
    {
        try
        {
            EnterWorld("Blocker");
            using (Peer peer = new Peer("Pest"))
            {
                FindByName("Pest");
                Do("press UI_Friend/friendUI_OptionList OnClickAddBlack");
                Assert.True(WaitForText("label \"Put Pest on your black list?\""), Show());
                Do("click TipsBox/Box/BtnYes");
                Do("click UI_Friend/Tabs/blackFriendCheckBox");
                Assert.True(WaitForText("m_FriendList/m_Grid/Role(Clone)/m_Name  label \"Pest\""), Show("UI_Friend"));

                peer.Send(Line(ChatChannel.Current, 0, "spam"));
                peer.Send(Line(ChatChannel.Current, 0, "spam"));
                peer.Receive(GameMsgType.MSG_S2C_Chat);
                peer.Send(new GameMsg_C2S_SendFriendApply { m_nRoleID = CommonLogicData.MainPlayerID });
                Assert.Equal("Fri_BlockedBy", peer.Receive<GameMsg_S2C_SendFriendApplyFail>(GameMsgType.MSG_S2C_SendFriendApplyFail).m_strError);
                Assert.DoesNotContain("spam", Show());
            }
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The world's screen chat opens the chat window; a line said there reaches the other role with its
    /// denied word masked, and the other role's whisper shows in the window.
    /// </summary>
    [Fact]
    public void ALineSaidInTheChatWindowReachesTheOtherRole()
    {
        try
        {
            EnterWorld("Talker");
            using (Peer peer = new Peer("Hearer"))
            {
                OpenChat();
                Assert.True(WaitFor("UI_Chat/m_TxtInput"), Show());
                Do("type UI_Chat/m_TxtInput hello shit");
                Do("press UI_Chat OnSendBtnSubmit");
                GameMsg_S2C_Chat heard = peer.Receive<GameMsg_S2C_Chat>(GameMsgType.MSG_S2C_Chat);
                Assert.Equal("hello ****", heard.m_strText);
                Assert.Equal("Talker", heard.m_strSenderName);

                peer.Send(Line(ChatChannel.Private, CommonLogicData.MainPlayerID, "psst"));
                Assert.True(WaitForText("m_Text  label \"psst\""), Show("UI_Chat"));
                Assert.Contains("m_Sender  label \"Hearer\"", Show("UI_Chat"));
            }
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// An empty line is refused with a hint; a horn line uses up a horn, and with none left the window
    /// offers to buy one instead of sending.
    /// </summary>
    [Fact]
    public void AnEmptyLineIsRefusedAndHornsAreUsedUp()
    {
        try
        {
            EnterWorld("Crier");
            OpenChat();
            Assert.True(WaitFor("UI_Chat/m_TxtInput"), Show());
            Do("press UI_Chat OnSendBtnSubmit");
            Assert.True(WaitForText("label \"You cannot send an empty line.\""), Show("UI_Chat"));
            Do("press UI_Chat OnSendBigHornChannel");
            for (int i = 1; i <= 2; i++)
            {
                Do("type UI_Chat/m_TxtInput news " + i);
                Do("press UI_Chat OnSendBtnSubmit");
                Assert.True(WaitForText("m_Text  label \"news " + i + "\""), Show("UI_Chat"));
            }
            Assert.True(EngineHost.RunUntil(delegate { return CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(32002) == 0; }, 10f));
            Do("type UI_Chat/m_TxtInput news 3");
            Do("press UI_Chat OnSendBtnSubmit");
            Assert.True(WaitForText("label \"You have no big horn. Buy one now?\""), Show());
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The black list tab clicked after the role went on the black list lists it, and takes it off.
    /// </summary>
    [Fact]
    public void TheBlackListTabListsARoleBlackListedBefore()
    {
        try
        {
            EnterWorld("Shunner");
            using (Peer peer = new Peer("Shunned"))
            {
                FindByName("Shunned");
                Do("press UI_Friend/friendUI_OptionList OnClickAddBlack");
                Do("click TipsBox/Box/BtnYes");
                Assert.True(EngineHost.RunUntil(delegate { return FriendData.IsInBlackList(peer.RoleID); }, 10f));
                Do("click UI_Friend/Tabs/blackFriendCheckBox");
                Assert.True(WaitForText("m_FriendList/m_Grid/Role(Clone)/m_Name  label \"Shunned\""), Show("UI_Friend"));
                Do("click UI_Friend/m_FriendListDragPanel/m_FriendList/m_Grid/Role(Clone)");
                Do("press UI_Friend/friendUI_OptionList OnClickRemove");
                Assert.True(EngineHost.RunUntil(delegate { return !Show("UI_Friend/m_FriendListDragPanel").Contains("Shunned"); }, 10f), Show("UI_Friend"));
            }
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// An application to a role that is off line waits for it: at its next login its message box holds it.
    /// </summary>
    [Fact]
    public void AnApplicationToARoleOffLineReachesItsMessageBoxAtItsLogin()
    {
        try
        {
            string account = EnterWorld("Away");
            uint away = CommonLogicData.MainPlayerID;
            End();
            using (Peer peer = new Peer("Knocker"))
            {
                peer.Send(new GameMsg_C2S_SendFriendApply { m_nRoleID = away });
                peer.Receive(GameMsgType.MSG_S2C_SENDFRIENDAPPLYSUC);
                LogIn(account, "Away");
                Assert.True(EngineHost.RunUntil(delegate { return MsgBoxData.GetMsgBoxList().Exists(m => m.m_strTxt == "Knocker"); }, 30f), Show());
            }
        }
        finally
        {
            End();
        }
    }
}
