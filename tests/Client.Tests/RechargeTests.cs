using System.IO;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Setting;
using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Network.Mall;
using LoveDance.Client.Network.SystemSetting;
using LoveDance.Client.Network.VIP;
using UnityEngine;
using Xunit;
using static Journey;

/// <summary>
/// Recharge, the first recharge and VIP from the start against the game server stand-in: the payment
/// stand-in (PlatformSdk) answers unpaid unless the test makes it pay.
/// </summary>
public class RechargeTests
{
    /// <summary>
    /// With recharge open in this build: the first recharge's gift and offers from the server; a recharge
    /// answered unpaid adds nothing; one the test makes paid adds the points, the offer's bonus and the gift,
    /// and the recharge button then lists the later recharges' offers.
    /// </summary>
    [Fact]
    public void AFirstRechargeIsPaidOnlyWhenThePaymentIs()
    {
        LoopbackServer.Start();
        string settings = Path.Combine(Application.dataPath, SystemSetting.FILE_NAME);
        string own = File.ReadAllText(settings);
        try
        {
            File.WriteAllText(settings, own.Replace("IsOpenCharge\t0", "IsOpenCharge\t1"));
            SystemSetting.Reload();
            EnterWorld("Recharger");
            Assert.True(WaitForText("m_OtherLabel  label \"x100\""), Show());
            Do("press UI_Signin OnClickCloseBtn");
            Assert.True(WaitForText("UI_World/m_RechangeLabel  label \"First Recharge\""), Show("UI_World"));
            Do("press UI_World OnClickRecharge");
            Assert.True(WaitForText("m_NameLabel  label \"Velvet Dress\""), Show("UI_FirstRecharge"));
            Do("press UI_FirstRecharge OnClickDetail");
            Assert.True(WaitForText("m_RangeDesLabel  label \"Recharge 10-99 M\""), Show("UI_ReCharge"));
            Do("press UI_ReCharge OnRechargeClickEvent");
            Do("wait 1");
            PlayerBase player = CommonLogicData.MainPlayer;
            Assert.Equal(0u, player.RoleAttr.Pt);
            Assert.False(player.RoleAttr.HasFirstReCharge);
            Assert.Null(TextScreen.Find("UI_FirstRecharge"));

            PlatformSdk.PayNext(payment => GameServer.Program.World.PaymentNotice(payment, 100));
            Do("press UI_World OnClickRecharge");
            Assert.True(WaitFor("UI_FirstRecharge"), Show());
            Do("press UI_FirstRecharge OnClickRechargeBtn");
            Assert.True(EngineHost.RunUntil(delegate { return player.RoleAttr.HasFirstReCharge && player.RoleAttr.Money == 500; }, 10f), Show());
            Assert.Equal(100u, player.RoleAttr.Pt);
            Assert.Equal(100u, player.RoleAttr.PtBind);
            Assert.NotNull(player.RoleItem.GetItemByType(20204));

            Do("press UI_World OnClickRecharge");
            Assert.True(WaitForText("m_RangeDesLabel  label \"Recharge 100-499 M\""), Show("UI_ReCharge"));
        }
        finally
        {
            File.WriteAllText(settings, own);
            SystemSetting.Reload();
            End();
        }
    }

    /// <summary>
    /// A VIP card too dear is refused, one paid makes the role VIP 1 (its level's reward told, its lantern
    /// crystal trades allowed); the day's growth is refused before and taken once after.
    /// </summary>
    [Fact]
    public void AVipCardIsPaidForAndTheDaysGrowthTakenOnce()
    {
        using (Peer vip = new Peer("Viper"))
        {
            vip.Send(new GameMsg_C2S_GetFestivalGift { m_Index = 1 });
            Assert.Equal(100u, vip.Receive<GameMsg_S2C_RefreshMoney>(GameMsgType.MSG_S2C_RefreshMoney).nMoney);
            vip.Send(new GameMSG_C2S_GetVIPExpReward());
            Assert.False(vip.Receive<GameMsg_S2C_UpdateVIPInfo>(GameMsgType.MSG_S2C_UpdateVIPInfo).m_vipInfo.m_bValid);

            vip.Send(new GameMsg_C2S_RequestBuyVip { m_nVipCardID = 31006 });
            Assert.Equal("VIP_BuyVIP_NotEnoughMoney", vip.Receive<GameMsg_S2C_RequestBuyVipRes>(GameMsgType.MSG_S2C_RequestBuyVipRes).m_strErrorTips);
            vip.Send(new GameMsg_C2S_RequestBuyVip { m_nVipCardID = 31005 });
            Assert.Equal(0, vip.Receive<GameMsg_S2C_RequestBuyVipRes>(GameMsgType.MSG_S2C_RequestBuyVipRes).m_nErrorType);
            CVIPInfo info = vip.Receive<GameMsg_S2C_UpdateVIPInfo>(GameMsgType.MSG_S2C_UpdateVIPInfo).m_vipInfo;
            Assert.True(info.m_bValid && info.m_bCanGetGrowth);
            Assert.Equal(1, info.m_nLevel);
            Assert.Equal(1, vip.Receive<GameMSG_S2C_LevelUpReward>(GameMsgType.MSG_S2C_LevelUpReward).m_nVIPLevel);
            vip.Send(new GameMsg_C2S_GetVipBuyCrystalInfo());
            Assert.Equal(2, vip.Receive<LoveDance.Client.Network.Lantern.GameMsg_S2C_GetVipBuyCrystalInfoResult>(GameMsgType.MSG_S2C_GetVipBuyCrystalInfoResult).m_CrystalTradeVipMaxCount);

            vip.Send(new GameMSG_C2S_GetVIPExpReward());
            Assert.Equal(10, vip.Receive<GameMSG_S2C_GetVIPExpRewardSuc>(GameMsgType.MSG_S2C_GetVIPExpRewardSuc).m_nBindMB);
            Assert.False(vip.Receive<GameMsg_S2C_UpdateVIPInfo>(GameMsgType.MSG_S2C_UpdateVIPInfo).m_vipInfo.m_bCanGetGrowth);
            vip.Send(new GameMSG_C2S_GetVIPExpReward());
            info = vip.Receive<GameMsg_S2C_UpdateVIPInfo>(GameMsgType.MSG_S2C_UpdateVIPInfo).m_vipInfo;
            Assert.Equal(10, info.m_nExp);
        }
    }

    /// <summary>
    /// The purchase tip tells the card's end on the 24-hour clock, as the VIP window does: a VIP until 23:00
    /// that buys the 7-day card is VIP until 23:00 a week later.
    /// </summary>
    [Fact]
    public void TheVipPurchaseTipTellsTheEndOnTheTwentyFourHourClock()
    {
        try
        {
            EnterWorld("Hourly29");
            SignInFirstDay();
            GameServer.Role role = GameServer.Program.World.FindRole("Hourly29");
            System.DateTime end = System.DateTime.Today.AddDays(2).AddHours(23);
            GameServer.Program.World.Locked(() => role.VipExpires = end);
            Do("press UI_World/m_ShortCutArea OnClickVipBtn");
            Assert.True(WaitFor("UI_VIP"), Show());
            Do("press UI_VIP OnClick_BuyVIP");
            Do("press UI_VIP/BuyCard OnConfirmClick");
            Do("press TipsBox/Box/BtnYes OnClick");
            Assert.True(WaitForText("VIP 1 until " + end.AddDays(7).ToString("yyyy-MM-dd") + " 23:00."), Show("TipsBox"));
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// A role that has recharged is told at its next login that its first recharge is no longer open.
    /// </summary>
    [Fact]
    public void AtLoginTheFirstRechargeIsClosedOnceTheRoleHasRecharged()
    {
        try
        {
            string account = EnterWorld("Returner");
            Assert.True(GameServer.Program.World.PaymentNotice(account + "_1", 100));
            LogIn(account, "Returner");
            Assert.False(SystemManager.SysMgr.m_FirstRechargeOpen);
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// A VIP card bought in the mall and used from the bag makes the role a VIP.
    /// </summary>
    [Fact]
    public void AVipCardUsedFromTheBagMakesTheRoleAVip()
    {
        using (Peer vip = new Peer("CardUser"))
        {
            vip.Send(new GameMsg_C2S_GetFestivalGift { m_Index = 1 });
            GameMsg_C2S_MallBuy buy = new GameMsg_C2S_MallBuy();
            buy.AddGood(new PeddleGood { m_nType = 31005, m_nPayType = 3 });
            vip.Send(buy);
            vip.Send(new GameMsg_C2S_UseItem { nColumn = (ushort)Item_Column.ItemBagColumn_Expandable, nIndex = 2 });
            Assert.True(vip.Receive<GameMsg_S2C_UpdateVIPInfo>(GameMsgType.MSG_S2C_UpdateVIPInfo).m_vipInfo.m_bValid);
        }
    }
}
