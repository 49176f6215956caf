using LoveDance.Client.Common;
using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Chat;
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
}
