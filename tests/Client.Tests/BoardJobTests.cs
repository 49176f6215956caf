using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Mail;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Mail;
using LoveDance.Client.Network.Mall;
using UnityEngine;
using Xunit;
using static Journey;

/// <summary>
/// The personal board from the start: its name change, buffs and photo; the mail and the message box.
/// </summary>
public class BoardJobTests
{
    const string Board = "UI_World/PersonalBoard/m_BoardControl";
    const string Person = Board + "/m_PersonInfo";

    /// <summary>
    /// A patron with the festival's 100 gold gives the player the goods (their first option each).
    /// </summary>
    static void GiveGoods(string patronName, params uint[] goods)
    {
        using (Peer patron = new Peer(patronName))
        {
            patron.Send(new GameMsg_C2S_GetFestivalGift { m_Index = 1 });
            patron.Receive<GameMsg_S2C_RefreshMoney>(GameMsgType.MSG_S2C_RefreshMoney);
            GameMSG_C2S_MALL_BEASKED_SEND send = new GameMSG_C2S_MALL_BEASKED_SEND { nDestRoleID = CommonLogicData.MainPlayer.RoleAttr.RoleID };
            foreach (uint type in goods)
            {
                send.AddGood(new PeddleGood { m_nType = type });
            }
            patron.Send(send);
            Assert.Equal(0, patron.Receive<GameMSG_S2C_MALL_BEASKED_SENDRESULT>(GameMsgType.MSG_S2C_MALL_BEASKED_SENDRESULT).nResult);
        }
    }

    /// <summary>
    /// The board opened from its small board; its player's tab is listed as a button.
    /// </summary>
    static void OpenBoard()
    {
        Do("click UI_World/PersonalBoard/m_GoSmallBoard/m_BtnShowBoard");
        Assert.True(WaitFor(Person + "/NameBtn"), Show("UI_World/PersonalBoard"));
        Assert.Contains("Tabs/PersonInfo  button", Show("UI_World/PersonalBoard"));
    }

    static void Answer(string tips)
    {
        Assert.True(WaitForText("label \"" + tips + "\""), Show("TipsBox"));
        Do("press TipsBox/Box/BtnOK OnClick");
    }

    /// <summary>
    /// The board closed while its avatar still loads shows the avatar at its next opening, and nothing throws.
    /// </summary>
    [Fact]
    public void TheBoardClosedWhileItsAvatarLoadsShowsItAtTheNextOpening()
    {
        try
        {
            EnterWorld("Hasty");
            CloseSignin();
            System.IO.StringWriter errors = LogErrors();
            string loading = "UI_World/PersonalBoard/m_ShowControl/m_SpriteLoading";
            OpenBoard();
            Assert.NotNull(TextScreen.Find(loading));
            Do("press " + Board + " OnClickBackBtn");
            Assert.True(WaitFor("UI_World/PersonalBoard/m_GoSmallBoard/m_BtnShowBoard"), Show());
            OpenBoard();
            Assert.True(EngineHost.RunUntil(delegate { return TextScreen.Find(loading) == null; }, 10f), Show("UI_World/PersonalBoard"));
            Assert.NotNull(TextScreen.Find("UI_World/PersonalBoard/m_ShowControl/m_ScrutinizeControlPlayer").GetComponent<PlayerScrutinizeControl>().TargetPlayer);
            Assert.DoesNotContain("[Exception]", errors.ToString());
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// With a name card (the name refused while empty) the board renames the role; a Sparkle Card used from
    /// the bag gives the buff the board and the buff window show; the camera's photo is uploaded and shown.
    /// </summary>
    [Fact]
    public void TheBoardRenamesShowsTheBuffAndUploadsThePhoto()
    {
        try
        {
            EnterWorld("Boarder");
            GiveGoods("BoardPatron", 31003, 32102);
            CloseSignin();
            OpenBoard();
            Do("press " + Person + " OnClickNameBtn");
            Do("press " + Person + "/m_ChangeName OnClickConfirmBtn");
            Answer("Please enter a name for your role.");
            Do("type " + Person + "/m_ChangeName/m_InputName Boarded");
            Do("press " + Person + "/m_ChangeName OnClickConfirmBtn");
            Answer("Your name has been changed.");
            Assert.Contains("m_PersonInfo/m_LabelName  label \"Boarded\"", Show(Person));

            Do("press " + Board + " OnClickBagBtn");
            Assert.True(WaitFor("UI_ItemBag/Bag/List/Grid/Cell0/Item(Clone)"), Show());
            Do("press UI_ItemBag OnClickSearch");
            Do("type UI_ItemBag/Search/m_inputText Sparkle");
            Do("press UI_ItemBag/Search OnConfirmClick");
            Assert.True(WaitForText("m_ItemName  label \"Sparkle Card\""), Show("UI_ItemBag"));
            Do("press UI_ItemBag/Bag/List/Grid/Cell0/Item(Clone) OnClickItem");
            Assert.True(WaitFor("TipsBox/Box/BtnYes"), Show("TipsBox"));
            Do("press TipsBox/Box/BtnYes OnClick");
            Assert.True(EngineHost.RunUntil(delegate { return CommonLogicData.MainPlayer.RoleGene.AllGene.ContainsKey(3); }, 10f));
            Do("press UI_ItemBag OnClickReturn");
            Assert.True(WaitFor("UI_World/PersonalBoard/m_GoSmallBoard/m_BtnShowBoard"), Show());
            OpenBoard();
            Assert.Contains("m_SpriteBuff2  sprite buff_special", Show(Person));
            Do("press " + Person + " OnClickBuffBtn");
            Assert.True(WaitForText("m_LabelBuffs  label \"Special clothes: level 1\""), Show("UI_PlayerBuff"));
            Do("press UI_PlayerBuff OnClickCloseBtn");

            Do("press " + Person + " OnClickChangePhoto");
            Assert.True(WaitFor("UI_PhotoUpload/m_BtnChoose"), Show());
            Do("press UI_PhotoUpload OnClickChooseBtn");
            Answer("Your photo has been uploaded.");
            Do("press UI_PhotoUpload OnClickCloseBtn");
            OpenBoard();
            Assert.True(WaitFor(Person + "/m_TexturePhoto"), Show(Person));
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// A birthday of 15 August picked in the change window shows Leo's sign there (xingzuo_8); the board shows
    /// the same sign at the next login.
    /// </summary>
    [Fact]
    public void TheBoardShowsTheSignTheChangeWindowShowed()
    {
        try
        {
            System.Environment.SetEnvironmentVariable("ENGINE_BIRTHDAY", "2000-08-15");
            string account = EnterWorld("Star29");
            CloseSignin();
            OpenBoard();
            Do("press " + Person + " OnClickConstellationBtn");
            Assert.True(WaitFor("UI_ChangeConstellation/m_IconCons"), Show());
            Do("press UI_ChangeConstellation OnChangeConstellation");
            Assert.True(WaitForText("m_IconCons  sprite xingzuo_8"), Show("UI_ChangeConstellation"));
            Do("press UI_ChangeConstellation OnSecondChangeConstellation");
            Do("press TipsBox/Box/BtnYes OnClick");
            Answer("Your constellation has been changed.");
            LogIn(account, "Star29");
            CloseSignin();
            OpenBoard();
            Assert.Contains("m_SpriteConstellation  sprite xingzuo_8", Show(Person));
        }
        finally
        {
            System.Environment.SetEnvironmentVariable("ENGINE_BIRTHDAY", null);
            End();
        }
    }

    /// <summary>
    /// Goods wished in the mall are listed at the board's first opening; a wish deleted leaves the list. The wish
    /// left shows its buttons only once tapped, and its buy hides them.
    /// </summary>
    [Fact]
    public void WishesFromTheMallAreListedAndADeletedOneLeavesTheList()
    {
        try
        {
            EnterWorld("Wish29");
            CloseSignin();
            Do("press World OnShopClick");
            Assert.True(WaitFor("UI_Mall/Goods/Cell0/Item(Clone)#2"), Show());
            Do("press UI_Mall/Goods/Cell0/Item(Clone) OnClickDesire");
            Answer("Added to your wishes.");
            Do("press UI_Mall/Goods/Cell0/Item(Clone)#2 OnClickDesire");
            Answer("Added to your wishes.");
            Do("press UI_Mall OnClick_Return");
            Assert.True(WaitFor("UI_World/PersonalBoard/m_GoSmallBoard/m_BtnShowBoard"), Show());
            OpenBoard();
            Do("press " + Person + "/m_WishControl OnClickWishBlocking");
            Assert.True(WaitForText("m_LabelItemName  label \"Lace Top\""), Show(Person));
            string wish = Person + "/m_WishControl/List/Grid/Cell0/Items/Wish(Clone)#2";
            Do("press " + wish + " OnClickItem");
            Do("press " + wish + " OnClickDeleteBtn");
            Do("press TipsBox/Box/BtnYes OnClick");
            Assert.True(EngineHost.RunUntil(delegate { return !Show(Person).Contains("Lace Top"); }, 10f), Show(Person));
            Assert.Contains("m_LabelItemName  label \"Curly Hair\"", Show(Person));
            // the item shown anew has its buttons hidden; a tap shows them, and its buy hides them
            GameObject left = TextScreen.Find(Person + "/m_WishControl/List/Grid/Cell0/Items/Wish(Clone)");
            Assert.False(left.transform.Find("Buttons").gameObject.activeSelf, Show(Person));
            Do("press " + Person + "/m_WishControl/List/Grid/Cell0/Items/Wish(Clone) OnClickItem");
            Assert.True(left.transform.Find("Buttons").gameObject.activeSelf, Show(Person));
            Do("press " + Person + "/m_WishControl/List/Grid/Cell0/Items/Wish(Clone) OnClickBuyBtn");
            Assert.False(left.transform.Find("Buttons").gameObject.activeSelf, Show(Person));
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// From the board's mail button: a mail without a receiver is refused, one to another role reaches its
    /// box; that role's answer is listed, read and deleted.
    /// </summary>
    [Fact]
    public void AMailIsWrittenToAnotherRoleAndItsAnswerReadAndDeleted()
    {
        try
        {
            EnterWorld("Mailer");
            using (Peer peer = new Peer("MailFriend"))
            {
                Assert.Equal(0, peer.Receive<GameMsg_S2C_UnReadMail>(GameMsgType.MSG_S2C_UnReadMail).m_nMailCount);
                CloseSignin();
                Do("press " + Board + " OnClickMailBtn");
                Assert.True(WaitFor("UI_Mail/WriteBtn"), Show());
                Do("press UI_Mail OnClickWriteBtn");
                Assert.True(WaitFor("UI_MailWriter/SendBtn"), Show());
                Do("press UI_MailWriter OnClickSendBtn");
                Answer("Type the name of the role to mail.");
                Do("type UI_MailWriter/m_InputReceiver MailFriend");
                Do("type UI_MailWriter/m_InputTitle Hello");
                Do("type UI_MailWriter/m_InputContent See you at the dance.");
                Do("press UI_MailWriter OnClickSendBtn");
                Answer("Your mail has been sent.");
                Assert.Equal(1, peer.Receive<GameMsg_S2C_UnReadMail>(GameMsgType.MSG_S2C_UnReadMail).m_nMailCount);

                peer.Send(new GameMsg_C2S_SendMail { m_strReceiverName = "Mailer", m_strTitle = "Re: Hello", m_strContent = "Yes, at eight." });
                Assert.Equal(string.Empty, peer.Receive<GameMsg_S2C_SendMailResult>(GameMsgType.MSG_S2C_SendMailResult).m_strError);
            }
            Assert.True(EngineHost.RunUntil(delegate { return MailData.HasUnReadMail(); }, 10f));
            Do("press UI_Mail OnClickCloseBtn");
            Do("press " + Board + " OnClickMailBtn");
            Assert.True(WaitForText("m_LabelTitle  label \"Re: Hello\""), Show("UI_Mail"));
            Assert.Contains("m_LabelSender  label \"MailFriend\"", Show("UI_Mail/List"));
            Do("click UI_Mail/List/Panel/Grid/Item(Clone)");
            Assert.True(WaitForText("Read/m_LabelContent  label \"Yes, at eight.\""), Show("UI_Mail"));
            Do("press UI_Mail OnClickDeleteBtn");
            Assert.True(EngineHost.RunUntil(delegate { return TextScreen.Find("UI_Mail/List/Panel/Grid/Item(Clone)") == null; }, 10f), Show("UI_Mail"));
            Assert.False(MailData.HasUnReadMail());
        }
        finally
        {
            End();
        }
    }
}
