using LoveDance.Client.Logic;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Activity;
using LoveDance.Client.Network.LuckDraw;
using LoveDance.Client.Network.MagicArray;
using LoveDance.Client.Network.Quest;
using LoveDance.Client.Network.SignIn;
using UnityEngine;
using Xunit;
using static Journey;

/// <summary>
/// The missions and the level-up rewards, the luck draw and the magic array, from the start against the game
/// server stand-in.
/// </summary>
public class MissionTests
{
    /// <summary>
    /// The first mission asks for a sign-in; once signed, its reward's experience takes the role to level 2, whose
    /// gifts and unlocked luck draw the level-up window shows.
    /// </summary>
    [Fact]
    public void TheFirstMissionsExperienceRaisesTheRoleALevel()
    {
        try
        {
            EnterWorld("Quester");
            Assert.True(WaitFor("UI_Signin/m_ItemList/m_ItemsGrid/m_Preb(Clone)"), Show());
            Do("press UI_Signin/m_ItemList/m_ItemsGrid/m_Preb(Clone) OnClickDay");
            Do("press UI_Signin OnClickCloseBtn");
            Do("press UI_World OnClickWelfare");
            Assert.True(WaitFor("UI_Welfare/List/Panel/Grid/Item(Clone)#2"), Show());
            Do("click UI_Welfare/List/Panel/Grid/Item(Clone)#2");
            Assert.True(WaitFor("UI_Activeness/Tasks/Grid/ActivenessItem2/m_GotoButtonObj"), Show());
            Do("click UI_Activeness/Tasks/Grid/ActivenessItem2/m_GotoButtonObj");
            Assert.True(WaitForText("m_Condition  label \"Do it 1 time(s)(1/1).\""), Show());

            Do("click UI_Quest/Data/m_BtnGetReward");
            PlayerAttr attr = CommonLogicData.MainPlayer.RoleAttr;
            Assert.True(EngineHost.RunUntil(delegate { return attr.Level == 2 && attr.Exp == 50; }, 10f), "level " + attr.Level + ", exp " + attr.Exp);
            Assert.True(WaitForText("m_OtherLabel  label \"x150\""), Show());
            Assert.True(WaitForText("UI_RewardLevUp/Normal/Grid/Goods(Clone)/m_NameLabel  label \"Luck Card\""), Show());
            Assert.Contains("UnLock/Grid/Icon(Clone)  sprite sjdt_xinyunmofa", Show("UI_RewardLevUp"));
            // the day's 100 gold, the mission's 100 and the level's 200
            Assert.True(EngineHost.RunUntil(delegate { return attr.Money == 400; }, 10f), Show());
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// A mission's reward is refused before its condition is met and after it was taken; the level it leads to
    /// opens the mission of that level.
    /// </summary>
    [Fact]
    public void AMissionGivesItsRewardOnceWhenDoneAndItsLevelOpensTheNext()
    {
        using (Peer peer = new Peer("Tasker"))
        {
            GameMsg_S2C_GetQuestList list = peer.Receive<GameMsg_S2C_GetQuestList>(GameMsgType.MSG_S2C_GetQuestList);
            Assert.Equal(new ushort[] { 1, 3 }, list.m_listQuest.ConvertAll(quest => quest.m_nQuestID).ToArray());

            peer.Send(new GameMsg_C2S_GetReward { m_nQuestID = 1 });
            Assert.Equal(1, peer.Receive<GameMsg_S2C_GetQuestRewardResult>(GameMsgType.MSG_S2C_GetQuestRewardResult).m_nResult);

            peer.Send(new GameMsg_C2S_Check { m_nDayId = 1 });
            peer.Send(new GameMsg_C2S_GetReward { m_nQuestID = 1 });
            Assert.Equal(0, peer.Receive<GameMsg_S2C_GetQuestRewardResult>(GameMsgType.MSG_S2C_GetQuestRewardResult).m_nResult);
            Assert.Equal(2, peer.Receive<GameMsg_S2C_RefreshLevel>(GameMsgType.MSG_S2C_RefreshLevel).nLevel);
            Assert.Equal(50u, peer.Receive<GameMsg_S2C_RefreshExp>(GameMsgType.MSG_S2C_RefreshExp).m_nExp);
            GameMsg_S2C_LevelUpRewardInfo levelUp = peer.Receive<GameMsg_S2C_LevelUpRewardInfo>(GameMsgType.MSG_S2C_LevelUpRewardInfo);
            Assert.Equal(200, levelUp.m_nCurMoney);
            Assert.Equal(3u, levelUp.m_nUnLockFunID);
            Assert.Equal(2, peer.Receive<GameMsg_S2C_AcceptQuestResult>(GameMsgType.MSG_S2C_AcceptQuestResult).m_nQuestID);

            peer.Send(new GameMsg_C2S_GetReward { m_nQuestID = 1 });
            Assert.Equal(1, peer.Receive<GameMsg_S2C_GetQuestRewardResult>(GameMsgType.MSG_S2C_GetQuestRewardResult).m_nResult);
        }
    }

    /// <summary>
    /// The world's luck draw button opens the wheel; the day's free draw gives a prize and a Luck Coin, and a
    /// second draw without Luck Cards is refused with the offer to buy some.
    /// </summary>
    [Fact]
    public void TheLuckDrawsFreeDrawGivesAPrizeAndAPaidOneWantsCards()
    {
        try
        {
            EnterWorld("Gambler");
            CloseSignin();
            Do("click UI_World/m_BtnLuckDraw");
            Assert.True(WaitForText("m_LabelOnce  label \"Free draw\""), Show());
            Assert.Contains("Cell0/m_ItemIcon/m_NameLabel  label \"Lucky Charm\"", Show("UI_LuckDraw/Wheel"));
            Do("press UI_LuckDraw OnClickStartBtn");
            Assert.True(WaitForText("UI_Reward/m_Title  label \"Luck draw\""), Show());
            Assert.Equal(1, (int)CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(31102));
            Assert.Contains("m_LabelOnce  label \"Draw once\"", Show("UI_LuckDraw"));

            Do("press UI_LuckDraw OnClickStartBtn");
            Assert.True(WaitForText("You have too few Luck Card. Buy some?"), Show());
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// Ten draws take ten Luck Cards (refused without them); the exchange takes Luck Coins (refused with too few);
    /// the record lists the draws; a draw against an old wheel gets the wheel again.
    /// </summary>
    [Fact]
    public void TheLuckDrawIsPaidWithCardsAndItsCoinsBuyTheExchange()
    {
        using (Peer peer = new Peer("Wheeler"))
        {
            peer.Send(new GameMsg_C2S_DoLuckDraw { m_CurVersion = 1, m_LuckCounts = 10 });
            GameMsg_S2C_DoLuckDrawFail fail = peer.Receive<GameMsg_S2C_DoLuckDrawFail>(GameMsgType.MSG_S2C_DoLuckDrawFail);
            Assert.Equal(1, fail.m_ErrorType);
            Assert.Equal(1, fail.m_FreeChance);
            peer.Send(new GameMsg_C2S_DoLuckExchange { m_Index = 1 });
            Assert.Equal("You hold too few Luck Coins.", peer.Receive<GameMsg_S2C_DoLuckExchangeFail>(GameMsgType.MSG_S2C_DoLuckExchangeFail).m_strError);

            // the first mission's level gives ten cards
            peer.Send(new GameMsg_C2S_Check { m_nDayId = 1 });
            peer.Send(new GameMsg_C2S_GetReward { m_nQuestID = 1 });
            peer.Receive(GameMsgType.MSG_S2C_LevelUpRewardInfo);
            peer.Send(new GameMsg_C2S_DoLuckDraw { m_CurVersion = 1, m_LuckCounts = 10 });
            GameMsg_S2C_DoLuckDrawSuc ten = peer.Receive<GameMsg_S2C_DoLuckDrawSuc>(GameMsgType.MSG_S2C_DoLuckDrawSuc);
            Assert.Equal(10, ten.m_listRewardItems.Count);
            Assert.Equal(1, ten.m_FreeChance);
            peer.Send(new GameMsg_C2S_DoLuckDraw { m_CurVersion = 1, m_LuckCounts = 10 });
            Assert.Equal(1, peer.Receive<GameMsg_S2C_DoLuckDrawFail>(GameMsgType.MSG_S2C_DoLuckDrawFail).m_ErrorType);

            peer.Send(new GameMsg_C2S_DoLuckExchange { m_Index = 2 });
            peer.Receive(GameMsgType.MSG_S2C_DoLuckExchangeSuc);
            peer.Send(new GameMsg_C2S_RequestRecordList());
            GameMsg_S2C_RequestRecordListRes records = peer.Receive<GameMsg_S2C_RequestRecordListRes>(GameMsgType.MSG_S2C_RequestRecordListRes);
            Assert.Equal("Wheeler", records.m_RecordList[0].m_RoleName);

            peer.Send(new GameMsg_C2S_DoLuckDraw { m_CurVersion = -1, m_LuckCounts = 1 });
            Assert.Equal(1, peer.Receive<GameMsg_S2C_SyncLuckDrawRes>(GameMsgType.MSG_S2C_SyncLuckDrawRes).m_LuckDrawVer);
        }
    }

    /// <summary>
    /// The shortcut bar's magic array: the gold array's free call gives its prize; the next call asks first and
    /// takes the role's 100 gold; ten calls more than it holds are refused as the window checks.
    /// </summary>
    [Fact]
    public void TheMagicArrayCallsFreeThenForGoldAndRefusesTooLittle()
    {
        try
        {
            EnterWorld("Summoner");
            Assert.True(WaitFor("UI_Signin/m_ItemList/m_ItemsGrid/m_Preb(Clone)"), Show());
            Do("press UI_Signin/m_ItemList/m_ItemsGrid/m_Preb(Clone) OnClickDay");
            PlayerAttr attr = CommonLogicData.MainPlayer.RoleAttr;
            Assert.True(EngineHost.RunUntil(delegate { return attr.Money == 100; }, 10f), Show());
            Do("press UI_Signin OnClickCloseBtn");
            Do("click UIExtra/TipsBox/Box/BtnOK");
            Do("press UI_World/m_ShortCutArea OnClickMagicArrayBtn");
            Assert.True(WaitFor("UI_MagicArray/List/Panel/Grid/Item(Clone)#1"), Show());
            Do("click UI_MagicArray/List/Panel/Grid/Item(Clone)#1");
            Assert.True(WaitForText("m_LabelFreeCallCD  label \"Free call now\""), Show());
            Do("click UI_MagicArray/ArrayInfo/CallOnce");
            Assert.True(WaitFor("UI_MagicArray/Reward/List/Dock0/Item(Clone)/m_RewardItem/m_NameLabel"), Show());
            Assert.Equal(1, (int)CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(31105));

            Do("press UI_MagicArray/Reward OnClickBackBtn");
            Do("click UI_MagicArray/ArrayInfo/CallOnce");
            Assert.True(WaitForText("m_LabelTips  label \"Call for 100 gold?\""), Show());
            Do("click UI_MagicArray/Tips/OK");
            Assert.True(EngineHost.RunUntil(delegate { return attr.Money == 0; }, 10f), Show());
            Do("press UI_MagicArray/Reward OnClickBackBtn");
            Do("click UI_MagicArray/ArrayInfo/CallTen");
            Do("click UI_MagicArray/Tips/OK");
            Assert.True(WaitForText("You have too little gold for this call."), Show());
        }
        finally
        {
            End();
        }
    }

    /// <summary>
    /// The server takes a call's price unless the call is the array's free one, refuses one the role can't pay or
    /// an array it doesn't run, and pages an array's prizes of a tier.
    /// </summary>
    [Fact]
    public void TheMagicArrayChargesWhatTheRoleHoldsAndPagesItsPrizes()
    {
        using (Peer peer = new Peer("Caller"))
        {
            peer.Send(new GameMsg_C2S_RequestMagicArrayConfig());
            Assert.Equal(2, peer.Receive<GameMsg_S2C_RequestExchangeListRes>(GameMsgType.MSG_S2C_RequestExchangeListRes).m_ListExchangeItem.Count);
            GameMsg_S2C_SyncMagicArrayConfig config = peer.Receive<GameMsg_S2C_SyncMagicArrayConfig>(GameMsgType.MSG_S2C_SyncMagicArrayConfig);
            Assert.Equal(0f, config.m_ListMagicArray[0].m_nFreeChanceCD);

            peer.Send(new GameMsg_C2S_RequestCallMagicArray { m_nCallType = 0, m_nIndex = 1 });
            GameMsg_S2C_RequestCallMagicArrayRes free = peer.Receive<GameMsg_S2C_RequestCallMagicArrayRes>(GameMsgType.MSG_S2C_RequestCallMagicArrayRes);
            Assert.Equal(0, free.m_nErrorType);
            Assert.Equal(600u, free.m_nFreeCallCD);
            Assert.Single(free.m_ListReward);
            // the free call is used: the next one costs 100 gold the role lacks, until it signs in
            peer.Send(new GameMsg_C2S_RequestCallMagicArray { m_nCallType = 0, m_nIndex = 1 });
            Assert.Equal(1, peer.Receive<GameMsg_S2C_RequestCallMagicArrayRes>(GameMsgType.MSG_S2C_RequestCallMagicArrayRes).m_nErrorType);
            peer.Send(new GameMsg_C2S_Check { m_nDayId = 1 });
            peer.Send(new GameMsg_C2S_RequestCallMagicArray { m_nCallType = 0, m_nIndex = 1 });
            Assert.Equal(0, peer.Receive<GameMsg_S2C_RequestCallMagicArrayRes>(GameMsgType.MSG_S2C_RequestCallMagicArrayRes).m_nErrorType);
            Assert.Equal(100u, peer.Receive<GameMsg_S2C_RefreshMoney>(GameMsgType.MSG_S2C_RefreshMoney).nMoney);
            Assert.Equal(0u, peer.Receive<GameMsg_S2C_RefreshMoney>(GameMsgType.MSG_S2C_RefreshMoney).nMoney);
            peer.Send(new GameMsg_C2S_RequestCallMagicArray { m_nCallType = 0, m_nIndex = 9 });
            Assert.Equal(2, peer.Receive<GameMsg_S2C_RequestCallMagicArrayRes>(GameMsgType.MSG_S2C_RequestCallMagicArrayRes).m_nErrorType);

            peer.Send(new GameMsg_C2S_RequestPreviewReward { m_nIndex = 1, m_nLevel = 3, m_nPage = 0, m_nCount = 4 });
            GameMsg_S2C_RequestPreviewRewardRes preview = peer.Receive<GameMsg_S2C_RequestPreviewRewardRes>(GameMsgType.MSG_S2C_RequestPreviewRewardRes);
            Assert.Equal(1, preview.m_nTotalCount);
            Assert.Equal(31104u, preview.m_ListReward[0].m_nItemID);
        }
    }
}
