using System.Collections.Generic;
using System.IO;
using LoveDance.Client.Common;
using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Handbook;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Network.Mall;
using UnityEngine;
using Xunit;
using static Journey;

/// <summary>
/// The mall and its cart, the item bag they lead to, and asking another role to buy, from the start against
/// the game server stand-in (its goods: res/Data/MallGoods.txt).
/// </summary>
public class MallTests
{
    /// <summary>
    /// From the sign-in board's 100 gold into the mall: an Exp Potion (five of them) and Curly Hair through
    /// the cart, paid with the gold the server keeps; the Lace Top is then too dear.
    /// </summary>
    static void SignInAndBuy()
    {
        SignInFirstDay();
        Do("press World OnShopClick");
        Assert.True(WaitForText("m_labelTitle  label \"Curly Hair\""), Show("UI_Mall"));
        Do("press UI_Mall OnActivateProp");
        Do("press UI_Mall/Goods/Cell0/Item(Clone) OnClickBuy");
        Do("press UI_Mall OnActivateHair");
        Do("press UI_Mall/Goods/Cell0/Item(Clone) OnClickBuy");
        Do("press UI_Mall OnClick_UICart");
        Assert.True(WaitFor("UI_MallCart/Goods/Grid/Unit(Clone)/Price1/Check"), Show("UI_MallCart"));
        Do("click UI_MallCart/Goods/Grid/Unit(Clone)/Price1/Check");
        Assert.Contains("totalActPrice  label \"90 ", Show("UI_MallCart"));
        Do("press UI_MallCart OnClickPay");
        Do("press TipsBox/Box/BtnYes OnClick");
        Assert.True(WaitForText("label \"Bought. The goods are in your bag.\""), Show("TipsBox"));
        Do("press TipsBox/Box/BtnOK OnClick");
    }

    [Fact]
    public void TheCartBuysWithTheServersGoldAndTooLittleIsRefused()
    {
        try
        {
            EnterWorld("Shopper");
            SignInAndBuy();
            Assert.True(WaitForText("m_lblGValue  label \"10\""), Show("UI_Mall"));
            PlayerBase player = CommonLogicData.MainPlayer;
            Assert.Equal(10u, player.RoleAttr.Money);
            Assert.Equal(5u, player.RoleItem.GetAllItemTotalCount(32101));
            Assert.NotNull(player.RoleItem.GetItemByType(20002));

            Do("press UI_Mall OnActivateCoat");
            Assert.Contains("label \"Lace Top\"", Show("UI_Mall/Goods/Cell0/Item(Clone)"));
            Do("press UI_Mall/Goods/Cell0/Item(Clone) OnClickBuy");
            Do("press UI_Mall OnClick_UICart");
            Assert.True(WaitForText("goodsName  label \"Lace Top\""), Show("UI_MallCart"));
            Do("press UI_MallCart OnClickPay");
            Do("press TipsBox/Box/BtnYes OnClick");
            Assert.True(WaitForText("label \"Not enough M. Recharge now?\""), Show("TipsBox"));
            Do("press TipsBox/Box/BtnNo OnClick");
            Assert.Equal(10u, player.RoleAttr.Money);
            Assert.Null(player.RoleItem.GetItemByType(20203));
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// A patron (a second role, with the festival's gift of gold) pays for five Exp Potions and the Curly
    /// Hair for the role; the bag opened from the mall: two of the potions used at once, the seal refused,
    /// the hair tried on and saved: the role wears it.
    /// </summary>
    [Fact]
    public void TheBagUsesSeveralItemsAndWearsWhatIsTriedOn()
    {
        try
        {
            OpenBagGiven("Dresser", "Patron", 1);
            Do("press UI_ItemBag OnClickSearch");
            Do("type UI_ItemBag/Search/m_inputText Potion");
            Do("press UI_ItemBag/Search OnConfirmClick");
            Assert.DoesNotContain("Curly Hair", Show("UI_ItemBag/Bag"));
            Do("press UI_ItemBag/Bag/List/Grid/Cell0/Item(Clone) OnClickItem");
            Assert.Contains("m_Title  label \"You have 5 Exp Potion. How many to use?\"", Show("UI_ItemBag/MutipleUse"));
            Do("click UI_ItemBag/MutipleUse/m_addBtn");
            Do("press UI_ItemBag/MutipleUse OnConfirmClick");
            Do("press TipsBox/Box/BtnYes OnClick");
            Assert.True(WaitForText("label \"Used 2 Exp Potion."), Show("TipsBox"));
            Do("press TipsBox/Box/BtnOK OnClick");
            PlayerBase player = CommonLogicData.MainPlayer;
            Assert.Equal(3u, player.RoleItem.GetAllItemTotalCount(32101));
            Assert.True(WaitForText("m_ValidTime  label \"3 "), Show("UI_ItemBag/Bag"));

            Do("press UI_ItemBag OnClickProps");
            Assert.Contains("label \"Starlight Seal\"", Show("UI_ItemBag/Bag/List/Grid/Cell0/Item(Clone)"));
            Do("press UI_ItemBag/Bag/List/Grid/Cell0/Item(Clone) OnClickItem");
            Assert.Contains("label \"This item can't be used here.\"", Show("TipsBox"));
            Do("press TipsBox/Box/BtnOK OnClick");

            Do("press UI_ItemBag OnClickHairstyle");
            Assert.Contains("label \"Curly Hair\"", Show("UI_ItemBag/Bag/List/Grid/Cell0/Item(Clone)"));
            Do("press UI_ItemBag/Bag/List/Grid/Cell0/Item(Clone) OnClickItem");
            Do("wait 1");
            Do("press UI_ItemBag OnClickSave");
            Assert.True(EngineHost.RunUntil(delegate
            {
                CEquipItem hair = player.RoleItem.GetCurrentEquip(ItemCloth_Type.ItemCloth_Type_Hair);
                return hair != null && hair.ItemInfo.m_nType == 20002;
            }, 10f), Show("UI_ItemBag"));
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The bag lists clothes first, by their place (the hair before the blouse given at creation), then
    /// the other items; a cloth tried on and saved in the first outfit group is put on when the group is
    /// chosen again after the second.
    /// </summary>
    [Fact]
    public void TheBagSortsClothesFirstAndAnOutfitGroupPutsItsClothesOn()
    {
        try
        {
            OpenBagGiven("Outfitter", "Tailor", 0);
            string bag = Show("UI_ItemBag/Bag");
            int[] at = System.Array.ConvertAll(new string[] { "Curly Hair", "Star Blouse", "Starlight Seal", "Exp Potion" }, n => bag.IndexOf("m_ItemName  label \"" + n + "\""));
            Assert.True(at[0] >= 0 && at[0] < at[1] && at[1] < at[2] && at[2] < at[3], bag);

            Do("press UI_ItemBag OnClickHairstyle");
            Do("press UI_ItemBag/Bag/List/Grid/Cell0/Item(Clone) OnClickItem");
            Do("wait 1");
            Do("press UI_ItemBag/ClothGroup OnClickSaveClothGroupBtn");
            Do("press UI_ItemBag/ClothGroup OnClickClothGroupBtn");
            Assert.True(WaitFor("UI_ItemBag/ClothGroup/List/Grid/ClothGroupItem(Clone)#3"), Show("UI_ItemBag/ClothGroup"));
            Do("press UI_ItemBag/ClothGroup/List/Grid/ClothGroupItem(Clone)#2 OnSelectClothGroup");
            Assert.True(WaitForText("m_CurrentGroupID  label \"2\""), Show("UI_ItemBag/ClothGroup"));
            PlayerBase player = CommonLogicData.MainPlayer;
            System.Func<bool> curly = delegate
            {
                CEquipItem hair = player.RoleItem.GetCurrentEquip(ItemCloth_Type.ItemCloth_Type_Hair);
                return hair != null && hair.ItemInfo.m_nType == 20002;
            };
            Assert.False(curly());
            Do("press UI_ItemBag/ClothGroup/List/Grid/ClothGroupItem(Clone)#1 OnSelectClothGroup");
            Assert.True(EngineHost.RunUntil(delegate { return curly(); }, 10f), Show("UI_ItemBag"));
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The cart's goods asked of another role (a second client with the festival's gold), which pays for
    /// them: they come into the asker's bag.
    /// </summary>
    [Fact]
    public void AnotherRoleAskedForTheGoodsPaysForThem()
    {
        try
        {
            EnterWorld("Buyer");
            using (Peer friend = Patron("Giver"))
            {
                CloseSignin();
                Do("press World OnShopClick");
                Assert.True(WaitForText("m_labelTitle  label \"Curly Hair\""), Show("UI_Mall"));
                Do("press UI_Mall OnActivateHair");
                Do("press UI_Mall/Goods/Cell0/Item(Clone) OnClickBuy");
                Do("press UI_Mall OnClick_UICart");
                Assert.True(WaitFor("UI_MallCart/Goods/Grid/Unit(Clone)"), Show("UI_MallCart"));
                Do("press UI_MallCart OnClickAskFor");
                Do("press UI_MallCart OnClickAskForSend");
                Assert.Contains("label \"Type the name of the role to ask.\"", Show("TipsBox"));
                Do("press TipsBox/Box/BtnOK OnClick");
                Do("type UI_MallCart/AskFor/m_RoleName Giver");
                Do("press UI_MallCart OnClickAskForSend");
                Assert.True(WaitForText("label \"Your request was sent.\""), Show("TipsBox"));

                GameMsg_S2C_MallMallBeAskedFor asked = friend.Receive<GameMsg_S2C_MallMallBeAskedFor>(GameMsgType.MSG_S2C_MallMallBeAskedFor);
                Assert.Equal("Buyer", asked.strAskForRoleName);
                GameMSG_C2S_MALL_BEASKED_SEND send = new GameMSG_C2S_MALL_BEASKED_SEND { nDestRoleID = asked.nAskForRoleID };
                send.AddGood(new PeddleGood { m_nType = 20002, m_nIndexInMap = asked.dSelIndices[20002] });
                friend.Send(send);
                Assert.Equal(0, friend.Receive<GameMSG_S2C_MALL_BEASKED_SENDRESULT>(GameMsgType.MSG_S2C_MALL_BEASKED_SENDRESULT).nResult);
                Assert.Equal(50u, friend.Receive<GameMsg_S2C_RefreshMoney>(GameMsgType.MSG_S2C_RefreshMoney).nMoney);
                Assert.True(EngineHost.RunUntil(delegate { return CommonLogicData.MainPlayer.RoleItem.GetItemByType(20002) != null; }, 10f));
            }
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The festival's wish without a wish card offers to buy one: the mall's cart on the card, paid with
    /// the festival gift's gold, and the wish then made.
    /// </summary>
    [Fact]
    public void AWishCardBoughtInTheMallMakesAFestivalWish()
    {
        try
        {
            EnterWorld("Wisher");
            CloseSignin();
            Do("press World OnXuliangClick");
            Assert.True(WaitForText("label \"Wishes left: 3\""), Show());
            Do("click UI_ActivityXuliang/Gifts/Gift1");
            Assert.True(EngineHost.RunUntil(delegate { return CommonLogicData.MainPlayer.RoleAttr.Money == 100; }, 10f));
            Do("click UI_ActivityXuliang/m_WishButton");
            Do("press TipsBox/Box/BtnYes OnClick");
            Assert.True(WaitForText("label \"You have no wish card left.\""), Show("TipsBox"));
            Do("press TipsBox/Box/BtnYes OnClick");
            Assert.True(WaitForText("goodsName  label \"Wish Card\""), Show("UI_MallCart"));
            Do("press UI_MallCart OnClickPay");
            Do("press TipsBox/Box/BtnYes OnClick");
            Assert.True(WaitForText("label \"Bought. The goods are in your bag.\""), Show("TipsBox"));
            Do("press TipsBox/Box/BtnOK OnClick");
            Do("click UI_ActivityXuliang/m_WishButton");
            Do("press TipsBox/Box/BtnYes OnClick");
            Assert.True(WaitForText("label \"Wishes left: 2\""), Show("UI_ActivityXuliang"));
            Assert.Equal(0u, CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(31024));
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// A role's like of a costume counts once however often it is sent; taking it back takes its one.
    /// </summary>
    [Fact]
    public void AHandbookLikeCountsOnceARole()
    {
        using (Peer fan = new Peer("Fan"))
        {
            uint costume = 900000 + fan.RoleID;
            for (int i = 0; i < 2; ++i)
            {
                fan.Send(new GameMsg_C2S_RequestSetCostumeState { mHandbookId = costume, mType = 1, mState = true });
                fan.Receive(GameMsgType.MSG_S2C_RequestSetCostumeState);
            }
            Assert.Equal(1, Likes(fan, costume));
            fan.Send(new GameMsg_C2S_RequestSetCostumeState { mHandbookId = costume, mType = 1, mState = false });
            fan.Receive(GameMsgType.MSG_S2C_RequestSetCostumeState);
            Assert.Equal(0, Likes(fan, costume));
        }
    }

    /// <summary>
    /// Asked by another role for the Curly Hair, the player opens the request from the message box and pays
    /// for it from the sign-in's gold: it goes into the asker's bag.
    /// </summary>
    [Fact]
    public void TheAskedPlayerPaysFromTheMessageBox()
    {
        try
        {
            EnterWorld("Payer");
            SignInFirstDay();
            using (Peer asker = new Peer("Asker"))
            {
                GameMsg_C2S_MallAskFor ask = new GameMsg_C2S_MallAskFor { strDestRoleName = "Payer", strInfo = "for me?" };
                ask.m_listGoods.Add(new PeddleGood { m_nType = 20002 });
                asker.Send(ask);
                Assert.True(EngineHost.RunUntil(delegate { return MsgBoxData.GetUnreadCount() > 0; }, 20f), Show());
                Do("click MsgBoxBtn");
                Assert.True(WaitForText("Asker asks you to buy goods for them."), Show("UI_MsgBox"));
                Do("click UI_MsgBox/m_Normal/m_MsgBoxList/m_ItemGrid/Notice(Clone)");
                Do("click UI_MsgBox/m_Normal/m_MsgOptionListObj/m_OptionOpenObj");
                Assert.True(WaitForText("m_GoodsList  label \"Curly Hair\""), Show());
                Do("press UI_AskForBy OnClickSend");
                GameMsg_S2C_BatchRefreshItem given = asker.Receive<GameMsg_S2C_BatchRefreshItem>(GameMsgType.MSG_S2C_BatchRefreshItem);
                Assert.Equal(20002u, given.m_ListRefreshItemInfo[0].m_ItemBase.m_ItemInfo.m_nType);
                Assert.True(EngineHost.RunUntil(delegate { return CommonLogicData.MainPlayer.RoleAttr.Money == 50; }, 10f));
            }
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The bag opened from the personal board: the cool-downs' answer comes before its page's items, and
    /// nothing throws.
    /// </summary>
    [Fact]
    public void TheBagOpensAlthoughTheCoolDownsComeFirst()
    {
        try
        {
            EnterWorld("Opener");
            Assert.True(WaitForText("m_OtherLabel  label \"x100\""), Show());
            StringWriter errors = LogErrors();
            Do("press UI_Signin OnClickCloseBtn");
            Do("press UI_World/PersonalBoard/m_BoardControl OnClickBagBtn");
            Assert.True(WaitFor("UI_ItemBag"), Show());
            // the answer is in before the next frame, as from a server near by
            System.Threading.Thread.Sleep(500);
            Assert.True(WaitForText("m_ItemName  label \"Star Blouse\""), Show("UI_ItemBag"));
            Assert.DoesNotContain("[Exception]", errors.ToString());
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The goods bought count in the activity centre's medal package, whose panel has its title and time; its
    /// first stage taken is told, and the stage shows taken.
    /// </summary>
    [Fact]
    public void GoodsBoughtCountTowardsTheMedalPackage()
    {
        try
        {
            EnterWorld("Collector");
            SignInAndBuy();
            Do("press UI_Mall OnClick_Return");
            EnterNoticeBuilding();
            Do("press UI_Activity OnActivateGift");
            Assert.True(WaitFor("UI_ActivityCenter/List/Panel/Grid/Item(Clone)#6"), Show());
            Do("click UI_ActivityCenter/List/Panel/Grid/Item(Clone)#6");
            Assert.True(WaitForText("MedalBuy/m_Title  label \"Medals for buying\""), Show("UI_ActivityCenter"));
            Assert.Contains("m_Condition  label \"2/1\"", Show("UI_ActivityCenter/MedalBuy"));
            Assert.Contains("MedalBuy/m_Time  label \"From ", Show("UI_ActivityCenter"));
            Do("click UI_ActivityCenter/MedalBuy/Panel/Grid/Stage(Clone)#1/m_BtnGet");
            Assert.True(WaitForText("label \"You took the medal for buying.\""), Show("TipsBox"));
            Assert.DoesNotContain("Stage(Clone)#1/m_BtnGet", Show("UI_ActivityCenter/MedalBuy"));
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// A goods that is no cloth (the Exp Potion) tapped in the mall keeps its card's goods.
    /// </summary>
    [Fact]
    public void AGoodsThatIsNoClothIsTapped()
    {
        try
        {
            EnterWorld("Taster");
            Assert.True(WaitForText("m_OtherLabel  label \"x100\""), Show());
            Do("press UI_Signin OnClickCloseBtn");
            Do("press World OnShopClick");
            Assert.True(WaitFor("UI_Mall/Goods/Cell0/Item(Clone)"), Show());
            Do("press UI_Mall OnActivateProp");
            Assert.True(WaitForText("m_labelTitle  label \"Exp Potion\""), Show("UI_Mall"));
            StringWriter errors = LogErrors();
            Do("press UI_Mall/Goods/Cell0/Item(Clone)#1 OnClickGoods");
            Assert.DoesNotContain("[Exception]", errors.ToString());
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// Cards and cells used again show only their own goods: no card of the props the Lace Top's original price
    /// (200); the cart's row places its price's coin (no error); the bag's cell of the VIP card found by a search
    /// none of the Star Blouse's effect marks.
    /// </summary>
    [Fact]
    public void ReusedCardsAndCellsShowOnlyTheirOwnGoods()
    {
        try
        {
            EnterWorld("Cell29Shopper");
            SignInFirstDay();
            Do("press World OnShopClick");
            Assert.True(WaitForText("m_labelTitle  label \"Lace Top\""), Show("UI_Mall"));
            Do("press UI_Mall OnActivateProp");
            Assert.True(WaitForText("m_labelTitle  label \"VIP Card (7 days)\""), Show("UI_Mall"));
            Assert.DoesNotContain("label \"200\"", Show("UI_Mall/Goods"));

            StringWriter errors = LogErrors();
            Do("press UI_Mall/Goods/Cell0/Item(Clone)#4 OnClickBuy");
            Do("press UI_Mall OnClick_UICart");
            Assert.True(WaitForText("goodsName  label \"VIP Card (7 days)\""), Show("UI_MallCart"));
            Assert.DoesNotContain("ParseText error", errors.ToString());
            Do("press UI_MallCart OnClickPay");
            Do("press TipsBox/Box/BtnYes OnClick");
            Assert.True(WaitForText("label \"Bought. The goods are in your bag.\""), Show("TipsBox"));
            Do("press TipsBox/Box/BtnOK OnClick");

            Do("press UI_Mall OnClick_ItemBag");
            Assert.True(WaitForText("m_ItemName  label \"VIP Card (7 days)\""), Show("UI_ItemBag"));
            Do("press UI_ItemBag OnClickSearch");
            Do("type UI_ItemBag/Search/m_inputText VIP");
            Do("press UI_ItemBag/Search OnConfirmClick");
            string bag = Show("UI_ItemBag/Bag");
            Assert.DoesNotContain("Star Blouse", bag);
            Assert.DoesNotContain("sprite fys_", bag);
            Assert.DoesNotContain("dengji_xing", bag);
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// A new role given Exp Potions (the goods' option potions, of 1 or 5) and the Curly Hair by a patron,
    /// in its bag opened from the mall.
    /// </summary>
    static void OpenBagGiven(string roleName, string patronName, byte potions)
    {
        EnterWorld(roleName);
        using (Peer patron = Patron(patronName))
        {
            GameMSG_C2S_MALL_BEASKED_SEND send = new GameMSG_C2S_MALL_BEASKED_SEND { nDestRoleID = CommonLogicData.MainPlayer.RoleAttr.RoleID };
            send.AddGood(new PeddleGood { m_nType = 32101, m_nIndexInMap = potions });
            send.AddGood(new PeddleGood { m_nType = 20002 });
            patron.Send(send);
            Assert.Equal(0, patron.Receive<GameMSG_S2C_MALL_BEASKED_SENDRESULT>(GameMsgType.MSG_S2C_MALL_BEASKED_SENDRESULT).nResult);
        }
        CloseSignin();
        Do("press World OnShopClick");
        Assert.True(WaitFor("UI_Mall/Goods/Cell0/Item(Clone)"), Show());
        Do("press UI_Mall OnClick_ItemBag");
        Assert.True(WaitForText("m_ItemName  label \"Curly Hair\""), Show("UI_ItemBag"));
    }

    /// <summary>
    /// A second role with 100 gold, the festival's first gift (not a sign-in, which the leaderboards count).
    /// </summary>
    static Peer Patron(string name)
    {
        Peer patron = new Peer(name);
        patron.Send(new GameMsg_C2S_GetFestivalGift { m_Index = 1 });
        Assert.Equal(100u, patron.Receive<GameMsg_S2C_RefreshMoney>(GameMsgType.MSG_S2C_RefreshMoney).nMoney);
        return patron;
    }

    static int Likes(Peer peer, uint costume)
    {
        peer.Send(new GameMsg_C2S_RequestHandbookCostumeInfo());
        GameMsg_S2C_RequestHandbookCostumeInfo info = peer.Receive<GameMsg_S2C_RequestHandbookCostumeInfo>(GameMsgType.MSG_S2C_RequestHandbookCostumeInfo);
        CHandbookMsgInfo counts = info.mListHandbookMsgInfo.Find(c => c.mHandbookID == costume);
        return counts == null ? 0 : counts.mLikeAmount;
    }
}
