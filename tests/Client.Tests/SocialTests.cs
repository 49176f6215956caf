/*
 * Tests the client's social and shop state: friends, chat, auto speech, mall goods and cart, VIP,
 * mail, recharge and sharing. Each test feeds the state hand-built input and checks the cached
 * results. Most server messages are built by writing fields into a NetWriteBuffer and decoding
 * them through Receive, so each write sequence must follow the order in which that message's
 * decoder reads its fields. The data holders are static classes or singletons shared by every
 * test, so a test clears or resets what it uses before filling it. The window tests also step the
 * engine host by hand, so that asynchronous UI loading finishes before the window is inspected.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using LoveDance.Client.Common;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic.Charge;
using LoveDance.Client.Logic.Chat;
using LoveDance.Client.Logic.Friend;
using LoveDance.Client.Logic.Mail;
using LoveDance.Client.Logic.Mall;
using LoveDance.Client.Logic.Share;
using LoveDance.Client.Logic.VIP;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Chat;
using LoveDance.Client.Network.Charge;
using LoveDance.Client.Network.Friend;
using LoveDance.Client.Network.Mail;
using LoveDance.Client.Network.Mall;
using LoveDance.Client.Network.VIP;
using UnityEngine;
using Xunit;

public class SocialTests
{
    /// <summary>
    /// The message the factory makes for type, decoded from what write puts in a buffer.
    /// </summary>
    static T Receive<T>(GameMsgType type, System.Action<NetWriteBuffer> write) where T : GameMsgBase
    {
        // The message object comes from the factory by type id rather than from new T(), so a type
        // id that maps to a different class fails at the cast on return.
        NetWriteBuffer buffer = new NetWriteBuffer();
        write(buffer);
        GameMsgBase msg = GameMsgFactory.CreateMsg((ushort)type);
        // A false decode result fails here, so writes that don't match the decoder are caught at
        // the decode rather than in later assertions.
        Assert.True(msg.doDecode(new NetReadBuffer(buffer.ToArray())));
        return (T)msg;
    }

    /// <summary>
    /// Only the role id and the name are set, which are the two fields the friend lists below are
    /// checked by.
    /// </summary>
    static FriendInfo Friend(uint id, string name)
    {
        FriendInfo info = new FriendInfo();
        info.m_nRoleID = id;
        info.m_strRoleName = name;
        return info;
    }

    /// <summary>
    /// Only the channel and the text are set, which are the fields ChatData groups lines by and the
    /// tests read back.
    /// </summary>
    static GameMsg_S2C_Chat Line(ChatChannel channel, string text)
    {
        GameMsg_S2C_Chat line = new GameMsg_S2C_Chat();
        line.m_nChannel = (byte)channel;
        line.m_strText = text;
        return line;
    }

    [Fact]
    public void FriendListsKeepOneEntryPerRoleAndBlackListingTakesAFriendOut()
    {
        // Friend state is static, so it is emptied first to keep entries from other tests out of
        // the counts.
        FriendData.ClearFriendCache();
        FriendData.AddFriendList(Friend(7, "Lily"));
        // A second add with the same role id leaves one entry, and that entry shows the later
        // name, Lily2.
        FriendData.AddFriendList(Friend(7, "Lily2"));
        Assert.Single(FriendData.m_FriendList);
        Assert.Equal("Lily2", FriendData.GetFriendDisplayName(7, "old name"));
        // For a role that isn't a friend, the fallback name passed in comes back unchanged.
        Assert.Equal("Tom", FriendData.GetFriendDisplayName(8, "Tom"));

        // UpdateFriendList on a role that isn't a friend does not put it in the list.
        FriendData.UpdateFriendList(Friend(9, "Stranger"));
        Assert.False(FriendData.IsInFriendList(9));

        // After black-listing role 7, removing it returns the entry that was taken out, and a
        // second removal of the same id gives null.
        FriendData.AddBlackList(Friend(7, "Lily2"));
        Assert.Equal("Lily2", FriendData.RemoveFromFriendList(7).m_strRoleName);
        Assert.True(FriendData.IsInBlackList(7));
        Assert.False(FriendData.IsInFriendList(7));
        Assert.Null(FriendData.RemoveFromFriendList(7));

        // The reply carries the list type byte followed by a zero ushort, and only the type is
        // checked after decoding.
        GameMsg_S2C_GetTempListPlayerOnlineInfoSuc mates = Receive<GameMsg_S2C_GetTempListPlayerOnlineInfoSuc>(GameMsgType.MSG_S2C_GetTempListPlayerInfoSuc, w =>
        {
            w.PutByte((byte)FriendTempType.ChatMate);
            w.PutUShort(0);
        });
        Assert.Equal((byte)FriendTempType.ChatMate, mates.m_nListType);
        // Two updates, one with the flag true and one with it false, leave a single chat mate.
        FriendData.UpdatChatMate(Friend(1, "Me"), true);
        FriendData.UpdatChatMate(Friend(2, "Ann"), false);
        Assert.Single(FriendData.m_ChatMateList);
        // A nearby-players reply holding role 2, named Ann, who was never added as a friend; the
        // decoded entry comes out marked as a stranger.
        Assert.True(Receive<GameMsg_S2C_NearbyPlayers>(GameMsgType.MSG_S2C_NearbyPlayers, w =>
        {
            w.PutByte(1);
            w.PutUShort(1);
            w.PutUInt(2);
            w.PutPerfixString("Ann");
            w.PutByte(2);
            w.PutFloat(1f);
            w.PutFloat(2f);
        }).m_NearbyPlayers[0].isStranger);
    }

    [Fact]
    public void ChatLinesAreKeptByChannelAndClearedOneChannelAtATime()
    {
        // Chat state is static, so it is emptied before anything is counted.
        ChatData.ClearChatCache();
        ChatData.AddChat(Line(ChatChannel.World, "hi all"));
        ChatData.AddChat(Line(ChatChannel.Private, "psst"));
        ChatData.AddChat(Line(ChatChannel.World, "anyone?"));
        Assert.Equal(2, ChatData.GetChatList(ChatChannel.World).Count);
        // ChatChannel.None acts as every channel here: it returns all three lines, from both World
        // and Private.
        Assert.Equal(3, ChatData.GetChatList(ChatChannel.None).Count);

        // Clearing World removes only its two lines, which leaves the private line as the sole
        // entry in the combined list.
        ChatData.ClearChatCache(ChatChannel.World);
        Assert.Equal("psst", Assert.Single(ChatData.GetChatList(ChatChannel.None)).m_strText);
        // The clear with no argument empties every channel.
        ChatData.ClearChatCache();
        Assert.Empty(ChatData.m_ChatList);
    }

    [Fact]
    public void AutoSpeechSaysEachLineAfterItsPauseAndStopsWithoutAScroll()
    {
        // Engine, admin and chat state are reset so that the stored speech and the single system
        // line at the end come only from this test.
        EngineHost.Reset();
        ChatData.ClearAdminCache();
        ChatData.ClearChatCache();
        // The speech stored under key AutoSpeech_5 is two lines separated by a newline; reading
        // slot 5 loads them and makes auto speech available.
        PlayerPrefs.SetString("AutoSpeech_5", "Join my room!\nDance with me!");
        ChatData.ReadAutoSpeechFromFlie(5);
        Assert.True(ChatData.AutoSpeechAvailable);
        // With these settings the pause lasts two seconds: after 1 second the state is still
        // Pause, and after 2 seconds it turns to Speeching with a line ready to send.
        ChatData.SetAutoSpeechInfo(2, 1);

        ChatData.PauseAutoSpeech();
        ChatData.AccumlateAutoSpeech(1f);
        Assert.Equal(AutoSpeechState.Pause, ChatData.CurrentState);
        ChatData.AccumlateAutoSpeech(1f);
        Assert.Equal(AutoSpeechState.Speeching, ChatData.CurrentState);
        Assert.True(ChatData.SendNextSpeech);

        // Two half-second sends: the next-speech flag is still set after the first and cleared
        // after the second, one second in total.
        ChatData.SendAutoSpeech(0.5f, 32002);
        Assert.True(ChatData.SendNextSpeech);
        ChatData.SendAutoSpeech(0.5f, 32002);
        Assert.False(ChatData.SendNextSpeech);

        // Completing the first of the two lines returns to Pause before the next one; completing
        // the second leaves none, and the state falls to Idle.
        ChatData.CompleteOneSpeech();
        Assert.Equal(AutoSpeechState.Pause, ChatData.CurrentState);
        ChatData.CompleteOneSpeech();
        Assert.Equal(AutoSpeechState.Idle, ChatData.CurrentState);

        // A further round once the script is used up: the pause runs out, and a send with 0 as its
        // second argument ends in Idle and adds exactly one line, on the System channel, to the
        // empty chat cache.
        ChatData.PauseAutoSpeech();
        ChatData.AccumlateAutoSpeech(2f);
        ChatData.SendAutoSpeech(1f, 0);
        Assert.Equal(AutoSpeechState.Idle, ChatData.CurrentState);
        Assert.Equal((byte)ChatChannel.System, Assert.Single(ChatData.m_ChatList).m_nChannel);
    }

    /// <summary>
    /// Writes one goods record in decoder order. The price goes in as price then 0, and again as
    /// price*2 then 0, so the goods carries two priced options; a price of 100 gives a second
    /// option that shows 200.
    /// </summary>
    static void PutGood(NetWriteBuffer w, uint id, byte goodsType, MallGood.PayType pay, uint price, uint discount, byte hot)
    {
        w.PutUInt(id);
        w.PutByte(goodsType);
        w.PutByte((byte)pay);
        w.PutUInt(price);
        w.PutUInt(0);
        w.PutUInt(price * 2);
        w.PutUInt(0);
        for (int i = 0; i < 4; i++)
        {
            w.PutUShort((ushort)(i + 1));
        }
        w.PutUInt(discount);
        w.PutUInt(0);
        w.PutByte(hot);
        w.PutBool(false);
        w.PutBool(false);
        w.PutBool(false);
    }

    [Fact]
    public void MallGoodsArriveInPartsAndAreFoundByCategoryAndMoney()
    {
        // The item table is loaded first so that goods can take their item info by id, which is
        // where the shirt's name comes from.
        ItemDataMgr.ParseItemData(new MemoryStream(Encoding.UTF8.GetBytes(
            "ID\tName\tClass\tEquipType\tSubType\n10001\tWhite Shirt\t1\t1\t2\n30001\tExp Card\t2\t0\t0\n")));
        // The goods list comes in two messages headed 1,2,1 and 2,2,1, each holding one goods
        // record.
        GameMsg_S2C_AllMallGoodsInfo first = Receive<GameMsg_S2C_AllMallGoodsInfo>(GameMsgType.MSG_S2C_MALL_ALL_GOODS, w =>
        {
            w.PutUShort(1);
            w.PutUShort(2);
            w.PutUShort(1);
            PutGood(w, 10001, (byte)GoodsType.JACKET, MallGood.PayType.Pay_RMB, 100, 80, (byte)HotType.AllServer);
        });
        GameMsg_S2C_AllMallGoodsInfo second = Receive<GameMsg_S2C_AllMallGoodsInfo>(GameMsgType.MSG_S2C_MALL_ALL_GOODS, w =>
        {
            w.PutUShort(2);
            w.PutUShort(2);
            w.PutUShort(1);
            PutGood(w, 30001, (byte)GoodsType.PROPS, MallGood.PayType.Pay_Dance_Coin, 500, 100, 0);
        });

        // After the first part the goods are not yet marked as loaded; the second part completes
        // the set.
        MallGoodsData.LoadPart(first);
        Assert.False(MallGoodsData.IsGoodsLoaded);
        MallGoodsData.LoadPart(second);
        Assert.True(MallGoodsData.IsGoodsLoaded);

        MallGood shirt = MallGoodsData.GetMallGoods(10001);
        Assert.Equal("White Shirt", shirt.m_ItemInfo.m_strName);
        // The shirt, written with discount 80, counts as a rebate, while the card, written with
        // 100, does not.
        Assert.True(MallUtil.IsRebate(shirt));
        Assert.False(MallUtil.IsRebate(MallGoodsData.GetMallGoods(30001)));
        // The shirt's hot byte puts it under the HOT category, where it is the only result across
        // all coin kinds.
        Assert.Same(shirt, Assert.Single(MallGoodsData.GetGoodsListByTypeArray(new GoodsType[] { GoodsType.HOT }, GoodsCoinCategory.ALL)));
        // Filtering jackets and props by GlodCoin keeps only the card, which is paid in dance
        // coin; the shirt, paid in RMB, drops out.
        Assert.Equal(30001u, Assert.Single(MallGoodsData.GetGoodsListByTypeArray(new GoodsType[] { GoodsType.JACKET, GoodsType.PROPS }, GoodsCoinCategory.GlodCoin)).m_nType);

        // a goods offers each of its priced options, as a copy with that option picked
        uint most = 0;
        XQHashtable options = (XQHashtable)MallUtil.CreateTypeGoodMap(first.aGoodMap, ref most)[10001u];
        // most comes back as 2, which matches the two priced options PutGood wrote.
        Assert.Equal(2u, most);
        // Option 2 shows 200, the doubled price PutGood wrote for a price of 100.
        Assert.Equal(200u, ((MallGood)options[(byte)2]).ShowPrice);
        // The shirt held by MallGoodsData keeps option index 0 after the option map is built from
        // the same message.
        Assert.Equal(0, shirt.m_nIndexInMap);
    }

    [Fact]
    public void TheCartKeepsItsOwnCopyOfGoodsTheMallSells()
    {
        // A single goods list, the default mall type with one shirt at price 100, is loaded
        // through Load rather than LoadPart.
        MallGoodsData.Load(Receive<GameMsg_S2C_MallGoodsInfo>(GameMsgType.MSG_S2C_MALL_GETGOODSRESULT, w =>
        {
            w.PutByte((byte)MallGoodType.MALL_DEFAULT);
            w.PutUShort(1);
            PutGood(w, 10001, (byte)GoodsType.JACKET, MallGood.PayType.Pay_RMB, 100, 0, 0);
        }).aGoodMap);
        MallCartData.Clear();
        // Id 77777 is not a goods in the mall, so adding it leaves the cart at one entry.
        MallCartData.Add(10001);
        MallCartData.Add(77777);
        Assert.Equal(1, MallCartData.Count);

        // Picking option 2 on the cart's entry changes its price to 200, while the mall's own
        // record still shows 100.
        MallCartData.Data[10001].m_nIndexInMap = 2;
        Assert.Equal(200u, MallCartData.Data[10001].ShowPrice);
        Assert.Equal(100u, MallGoodsData.GetMallGoods(10001).ShowPrice);

        // The bill passes the chosen option through: converting the bill's goods back gives option
        // index 2.
        GoodsBill bill = new GoodsBill();
        bill.Add(MallCartData.Data[10001]);
        Assert.Equal(2, MallUtil.TransGoodToPeddle(bill.m_ListGoods[0]).m_nIndexInMap);
    }

    [Fact]
    public void VipInfoAndPrivilegesLoadByLevel()
    {
        // VIP data is read straight from a buffer rather than through a message: first the
        // player's info (level 2, exp 150), then three ushorts, then rows for levels 0 to 2.
        NetWriteBuffer w = new NetWriteBuffer();
        w.PutBool(true);
        w.PutUShort(2);
        w.PutInt(150);
        w.PutLong(0);
        w.PutBool(false);
        w.PutUShort(3);
        w.PutUShort(10);
        w.PutUShort(3);
        for (ushort level = 0; level < 3; level++)
        {
            // Each row starts with its level and an exp of level*100, so level 1 carries 100; only
            // level 2 writes 1 in the int field further down.
            w.PutUShort(level);
            w.PutInt(level * 100);
            w.PutInt(0);
            w.PutUShort(0);
            w.PutBool(false);
            w.PutUShort(0);
            w.PutInt(level == 2 ? 1 : 0);
            w.PutBool(false);
            w.PutBool(false);
            w.PutBool(false);
            w.PutPerfixString(string.Empty);
            w.PutBool(false);
            w.PutBool(false);
            w.PutUShort(0);
            w.PutUShort(0);
            w.PutUShort(0);
            w.PutInt(0);
            w.PutUShort(0);
        }
        VIPData.Instance.LoadVIPData(new NetReadBuffer(w.ToArray()));

        Assert.Equal(2, VIPData.Instance.VIPInfo.m_nLevel);
        Assert.Equal(150, VIPData.Instance.VIPInfo.m_nExp);
        // Level 0's row was written, yet the lookup for it gives null, while level 1 returns its
        // exp of 100.
        Assert.Null(VIPData.Instance.GetVIPPrivilegeInfoByLevel(0));
        Assert.Equal(100, VIPData.Instance.GetVIPPrivilegeInfoByLevel(1).m_nExp);
        // Level 1 names show in white, and level 2 names show in a different colour.
        Assert.Equal(Color.white, VIPData.GetVIPNameColor(1));
        Assert.NotEqual(Color.white, VIPData.GetVIPNameColor(2));
    }

    [Fact]
    public void UcVipStatesLoadAndARewardTakenIsMarked()
    {
        // Two state records, each an int level followed by a status byte: level 1 can claim its
        // reward and level 2 can't.
        GameMsg_S2C_UCVIPStateSuc states = Receive<GameMsg_S2C_UCVIPStateSuc>(GameMsgType.MSG_S2C_GetUCVIPRewardStatueSuc, w =>
        {
            w.PutUShort(2);
            w.PutInt(1);
            w.PutByte((byte)UCVIPRewardStatus.CanReward);
            w.PutInt(2);
            w.PutByte((byte)UCVIPRewardStatus.CantReward);
        });
        UCVIPData.getInstance().Serialize(states.ucvipMsgs);
        Assert.Equal(UCVIPRewardStatus.CanReward, UCVIPData.getInstance().GetUCVIPInfo(1).mStatus);

        // The claim reply carries only the level. Applying it marks level 1 HaveReward, and level
        // 3, which was never sent, has no entry.
        GameMsg_S2C_GetUCVIPRewardSuc taken = Receive<GameMsg_S2C_GetUCVIPRewardSuc>(GameMsgType.MSG_S2C_GainUCVIPRewardSuc, w => w.PutInt(1));
        UCVIPData.getInstance().RefreshVIPItem(taken.mLevel, UCVIPRewardStatus.HaveReward);
        Assert.Equal(UCVIPRewardStatus.HaveReward, UCVIPData.getInstance().GetUCVIPInfo(1).mStatus);
        Assert.Null(UCVIPData.getInstance().GetUCVIPInfo(3));
    }

    [Fact]
    public void UcVipWindowShowsARowPerLevelWithItsClaimState()
    {
        // Loading a window needs a fresh engine, no leftover windows and the UI coroutine runner
        // in place.
        EngineHost.Reset();
        UIMgr.DestoryAllUI();
        UICoroutine.InitUICoroutine();
        string dir = Application.dataPath + "/UI/";
        // Every loader path points at the UI folder under the data path, given both as plain paths
        // and as file URLs.
        UIWndLoader.InitUIWndLoader(dir, "file://" + dir, dir, "file://" + dir, "UI/");
        // The states are sent with level 2 first and level 1 second, yet the rows come out ordered
        // 1, 2.
        UCVIPData.getInstance().Serialize(Receive<GameMsg_S2C_UCVIPStateSuc>(GameMsgType.MSG_S2C_GetUCVIPRewardStatueSuc, w =>
        {
            w.PutUShort(2);
            w.PutInt(2);
            w.PutByte((byte)UCVIPRewardStatus.HaveReward);
            w.PutInt(1);
            w.PutByte((byte)UCVIPRewardStatus.CanReward);
        }).ucvipMsgs);
        UCVIPData.getInstance().UCVIPLevel = 2;

        // The asynchronous show is driven by hand: each MoveNext is followed by an engine step,
        // and one more step after it ends lets the window finish building its rows.
        System.Collections.IEnumerator show = UIMgr.ShowUIAsync(UIFlag.UI_UCVIPReward, null);
        while (show.MoveNext())
        {
            EngineHost.Step();
        }
        EngineHost.Step();

        Transform grid = UIMgr.GetUIWnd(UIFlag.UI_UCVIPReward).transform.Find("Grid");
        List<UCVIPRewardItem> rows = new List<UCVIPRewardItem>(grid.GetComponentsInChildren<UCVIPRewardItem>());
        Assert.Equal(new int[] { 1, 2 }, rows.ConvertAll(r => r.Level).ToArray());
        // The level 1 row (CanReward) shows the claim button; the level 2 row (HaveReward) shows
        // the taken mark and hides the button.
        Assert.True(rows[0].transform.Find("btn_getReward").gameObject.activeSelf);
        Assert.True(rows[1].transform.Find("mHaveReward").gameObject.activeSelf);
        Assert.False(rows[1].transform.Find("btn_getReward").gameObject.activeSelf);
    }

    [Fact]
    public void MessageBoxButtonCountsTheUnreadNotices()
    {
        // Sets up the engine, the main coroutine runner and the UI loader, then attaches the
        // message box button to a new dock object.
        EngineHost.Reset();
        MainCoroutine.InitMainCoroutine();
        string dir = Application.dataPath + "/UI/";
        UIWndLoader.InitUIWndLoader(dir, "file://" + dir, dir, "file://" + dir, "UI/");
        MsgBoxData.ClearMsgBoxCache();
        GameObject dock = new GameObject("Dock");
        MsgBoxUI_BoxCtrl.AttachMsgBox(dock.transform);
        // The button loads asynchronously, so the test waits up to 2 seconds for the dock to gain
        // a child.
        EngineHost.RunUntil(() => dock.transform.childCount > 0, 2f);
        Transform button = dock.transform.GetChild(0);
        Assert.Equal("0", button.Find("m_LabelCount").GetComponent<UILabel>().text);

        ChatWndParam whisper = new ChatWndParam();
        // Two messages of different kinds both count: the label reads 2 and the new mark shows.
        MsgBoxData.AddMsg(MsgBoxInfoType.Function, UIFlag.UI_Chat, whisper, "Lily");
        MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.UI_Friend_Accept, null, "Tom");
        Assert.Equal("2", button.Find("m_LabelCount").GetComponent<UILabel>().text);
        Assert.True(button.Find("m_NewMark").gameObject.activeSelf);

        // The whisper is found by its window parameter object and deleted, and the label drops to
        // 1 without another engine step.
        MsgBoxData.DelMsg(MsgBoxData.GetMsgBoxList().Find(m => m.m_WndData == whisper));
        Assert.Equal("1", button.Find("m_LabelCount").GetComponent<UILabel>().text);
    }

    [Fact]
    public void MailBoxReplyFillsTheMailCacheNewestFirst()
    {
        GameMsg_S2C_GetMailBox box = Receive<GameMsg_S2C_GetMailBox>(GameMsgType.MSG_S2C_GetMailBox, w =>
        {
            // a mail: id, time, sender id and name, title, read (the whole first one: its text)
            System.Action<long, int> mail = (id, time) =>
            {
                w.PutLong(id);
                w.PutInt(time);
                w.PutUInt(7);
                w.PutPerfixString("Bob");
                w.PutPerfixString("Hi");
                w.PutBool(false);
            };
            // The flag true is followed by the first mail in full (mail 2 with the text Hello),
            // then a list of two headers, for mails 1 and 2.
            w.PutBool(true);
            mail(2, 2000);
            w.PutPerfixString("Hello");
            w.PutUShort(2);
            mail(1, 1000);
            mail(2, 2000);
        });
        MailData.Init(box.aFirstMail, box.aMailMap);

        // Only mail 2, the one sent in full, is found by GetMail; mail 1 arrived only as a header.
        Assert.NotNull(MailData.GetMail(2));
        Assert.Null(MailData.GetMail(1));
        List<MailBaseInfo> sorted = MailData.GetBaseMailsSorted();
        // Newest first: mail 2, with time 2000, comes before mail 1, with time 1000.
        Assert.Equal(new long[] { 2, 1 }, sorted.ConvertAll(m => m.m_nMailID).ToArray());
        // An unread-mail message with a count of 1 makes the box report unread mail.
        MailData.UpdateNewMailCount(Receive<GameMsg_S2C_UnReadMail>(GameMsgType.MSG_S2C_UnReadMail, w => w.PutUShort(1)).m_nMailCount);
        Assert.True(MailData.HasUnReadMail());
    }

    [Fact]
    public void RechargeRewardsFollowTheRulesAndTheStepsTaken()
    {
        // One rule with a nonzero Mcoin ratio sets the first-reward rule flag and the Mcoin flag,
        // but not the money flag.
        ChargeData.ClearChargeCache();
        ChargeRuleInfo rule = new ChargeRuleInfo();
        rule.m_nChargeMcoinRatio = 10;
        ChargeData.SerializeFirstChargeRewardRules(new List<ChargeRuleInfo> { rule });
        Assert.True(ChargeData.InitFirstRewardRuleFlag);
        Assert.True(ChargeData.McoinRewardFlag);
        Assert.False(ChargeData.MoneyRewardFlag);

        // An int 300, then three steps, each a threshold and a taken flag: 100 taken, 500 and 1000
        // not.
        GameMsg_S2C_GetLongActingRechargeInfo info = Receive<GameMsg_S2C_GetLongActingRechargeInfo>(GameMsgType.MSG_S2C_GetLongActingRechargeInfo, w =>
        {
            w.PutInt(300);
            w.PutUShort(3);
            w.PutInt(100);
            w.PutBool(true);
            w.PutInt(500);
            w.PutBool(false);
            w.PutInt(1000);
            w.PutBool(false);
        });
        ReChargeCumulationData.SetReChargeInfo(info);
        Assert.Equal(1, ReChargeCumulationData.m_nLevel);
        // AddLevel moves the level from 1 to 2, and the step at index 1, the 500 one, is reported
        // as taken.
        ReChargeCumulationData.AddLevel();
        Assert.Equal(2, ReChargeCumulationData.m_nLevel);
        Assert.True(ReChargeCumulationData.m_listRewards[1].m_bAlreadyGet);
    }

    [Fact]
    public void FirstShareStateIsKeptPerScreen()
    {
        // Share state is cleared, then one message turns on first share for the Mall screen; other
        // screens, checked here with None, stay false.
        ShareData.DestroyData();
        ShareData.UpdateShareState(Receive<GameMsg_S2C_CanSocialShareFirst>(GameMsgType.MSG_S2C_MALL_CAN_SHARE, w =>
        {
            w.PutByte((byte)ShareUIFlag.Mall);
            w.PutBool(true);
            w.PutPerfixString("Share week");
        }));
        Assert.True(ShareData.GetShareState(ShareUIFlag.Mall));
        Assert.False(ShareData.GetShareState(ShareUIFlag.None));
    }
}
