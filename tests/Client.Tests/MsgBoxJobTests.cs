/*
 * Drives the running client end to end through the statically imported Journey helpers. Each test
 * enters the world as a named role, acts on UI objects by path with Do commands, and waits on or
 * reads the text dump of the hierarchy that Show returns. Every assertion passes a Show dump as
 * its failure message, so a failure prints the screen it saw. Each test calls End in finally, so
 * the session is ended even when an assertion throws.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using static Journey;

/// <summary>
/// The message box's news and social messages, the announcements and the toasts, from the start.
/// </summary>
public class MsgBoxJobTests
{
    /// <summary>
    /// The news page lists the server's news, the newest first and marked new until seen; the social
    /// messages' page lists theirs; a row's link opens.
    /// </summary>
    [Fact]
    public void TheMessageBoxListsTheNewsAndSocialMessagesOfTheServer()
    {
        try
        {
            EnterWorld("Newsreader");
            // The sign-in panel is closed before the world's buttons are used; the storage test
            // below signs a day first and only closes the panel afterwards.
            CloseSignin();
            Do("click UI_World/m_MsgBoxDock/MsgBoxBtn");
            Assert.True(WaitFor("UI_MsgBox"), Show());
            Do("press UI_MsgBox OnClick_News");
            Assert.True(WaitForText("News(Clone)/m_txtTitle  label \"Dance contest\""), Show("UI_MsgBox"));
            string news = Show("UI_MsgBox/m_News");
            // The dump lists rows in display order, so a smaller IndexOf means a higher row; "New
            // songs this week" must come before "Dance contest".
            Assert.True(news.IndexOf("New songs this week") < news.IndexOf("Dance contest"), news);
            Assert.Contains("m_PicNew  sprite msg_new", news);

            Do("press UI_MsgBox OnClick_Sns");
            Assert.True(WaitForText("Sns(Clone)/m_txtData  label \"The studio's best photos of April are up.\""), Show("UI_MsgBox"));
            // Switching to the social page must remove the news page from the dump, not just cover
            // it.
            Assert.DoesNotContain("UI_MsgBox/m_News", Show("UI_MsgBox"));

            Do("press UI_MsgBox OnClick_News");
            Assert.True(WaitForText("News(Clone)/m_txtTitle  label \"Dance contest\""), Show("UI_MsgBox"));
            // Reopening the news page after it has been viewed must leave no msg_new sprite on any
            // row.
            Assert.DoesNotContain("msg_new", Show("UI_MsgBox/m_News"));
            // The #1 suffix tells apart rows that share the name News(Clone); no assertion
            // follows, so the test only needs the link click to go through.
            Do("click UI_MsgBox/m_News/m_NewsList/m_Grid/Page0/News(Clone)#1/m_BtnLink");
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// A brief of the notice building opens its announcement among the others, whose rows show theirs; the
    /// return button closes them.
    /// </summary>
    [Fact]
    public void AnAnnouncementOpensFromItsBriefAndCloses()
    {
        try
        {
            EnterWorld("Herald");
            CloseSignin();
            Do("press UI_World OnActivateGift");
            Assert.True(WaitForText("Brief(Clone)/m_Title  label \"New lines open\""), Show());
            Do("click UI_Activity/Briefs/Grid/Brief(Clone)#2");
            // The brief opens its own announcement first, and that announcement shows no MallBtn.
            Assert.Contains("Announcements/m_Title  label \"New lines open\"", Show("UI_Activity/Announcements"));
            Assert.DoesNotContain("MallBtn", Show("UI_Activity/Announcements"));
            // Picking another row replaces the content and brings MallBtn up, so the button
            // follows the selected announcement.
            Do("click UI_Activity/Announcements/List/Grid/Item(Clone)#1/Button");
            Assert.Contains("Announcements/m_Content  label \"Dance in any room this weekend", Show("UI_Activity/Announcements"));
            Assert.Contains("Announcements/MallBtn  button", Show("UI_Activity/Announcements"));
            Do("click UI_Activity/Announcements/ReturnBtn");
            // The return button must remove the whole Announcements node from the dump.
            Assert.DoesNotContain("UI_Activity/Announcements", Show());
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// Room bought for the storage is told by a toast.
    /// </summary>
    [Fact]
    public void BuyingStorageRoomShowsAToast()
    {
        try
        {
            EnterWorld("Storer");
            // Errors are collected from here on, so the last check can catch an exception logged
            // anywhere in the flow even when every screen looked right.
            StringWriter errors = LogErrors();
            // The sign-in reward must be shown and claimed, and its tip box confirmed, before the
            // panel is closed and the bag is used.
            Assert.True(WaitForText("m_OtherLabel  label \"x100\""), Show());
            Do("press UI_Signin/m_ItemList/m_ItemsGrid/m_Preb(Clone) OnClickDay");
            Assert.True(WaitFor("TipsBox/Box/BtnOK"), Show());
            Do("press TipsBox/Box/BtnOK OnClick");
            CloseSignin();
            Do("press UI_World/PersonalBoard/m_BoardControl OnClickBagBtn");
            Assert.True(WaitFor("UI_ItemBag"), Show());
            Do("press UI_ItemBag OnClickSwitch");
            // Traced: the store reads 0/10 before the purchase and 0/15 after it, so the bought
            // room adds five places while the stored count stays at zero.
            Assert.True(WaitForText("m_LabelStoreCount  label \"0/10\""), Show("UI_ItemBag/Store"));
            Do("press UI_ItemBag/Store/Grid DragNext");
            Assert.True(WaitForText("mLabelPage  label \"2/2\""), Show("UI_ItemBag/Store"));
            // This cell on page 2 is the one whose click asks to buy room for 100 Gold.
            Do("click UI_ItemBag/Store/Grid/Cell1/StoreItem(Clone)#2");
            Assert.True(WaitForText("Add storage room for 100 Gold?"), Show());
            Do("press TipsBox/Box/BtnYes OnClick");
            Assert.True(WaitForText("ToastTips/m_LblTips  label \"The storage has more room now.\""), Show());
            Assert.True(WaitForText("m_LabelStoreCount  label \"0/15\""), Show("UI_ItemBag/Store"));
            // The toast has to vanish by itself within 3 seconds of engine time, which shows as an
            // empty ToastTips dump.
            Assert.True(EngineHost.RunUntil(delegate { return Show("ToastTips").Length == 0; }, 3f), Show("ToastTips"));
            Assert.DoesNotContain("[Exception]", errors.ToString());
        }
        finally
        {
            End();
        }
    }
}
