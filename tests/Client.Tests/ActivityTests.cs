/*
 * Builds server message bodies field by field with NetWriteBuffer, turns each into a client
 * message through GameMsgFactory and its own doDecode, and hands it to the static data classes for
 * quests, sign-in, activities, activeness, red envelopes, luck draw, magic arrays and puzzles
 * before checking what they keep. The window tests show real UI windows through UIMgr.ShowUIAsync,
 * stepping EngineHost until the load enumerator ends, then read labels, sprites and active
 * children. The festival tests start a LoopbackServer and pump NetworkMgr until a condition holds.
 * Nearly all this state is static, so each test clears or resets what it reads before it writes.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.Quest;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Loader;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Signin;
using LoveDance.Client.Network.SignIn;
using UnityEngine;
using LoveDance.Client.Logic.Activeness;
using LoveDance.Client.Logic.Activity;
using LoveDance.Client.Logic.LuckDraw;
using LoveDance.Client.Logic.MagicArray;
using LoveDance.Client.Logic.NewGuide;
using LoveDance.Client.Logic.Puzzle;
using LoveDance.Client.Logic.Quest;
using LoveDance.Client.Logic.RedEnvelope;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Activity;
using LoveDance.Client.Network.LuckDraw;
using LoveDance.Client.Network.MagicArray;
using LoveDance.Client.Network.Puzzle;
using LoveDance.Client.Network.Quest;
using LoveDance.Client.Network.RedEnvelope;
using Xunit;

// Quests, activities, activeness, luck draw, magic arrays, puzzles and red envelopes: each message
// is made by the client's factory from a body as the server writes it, then kept as its logic does.
public class ActivityTests
{
    /// <summary>
    /// Shared decode path: the factory picks the message class by its ushort type id, the whole
    /// written body is read back through a new NetReadBuffer, and the cast throws
    /// InvalidCastException if the class for that id is not T.
    /// </summary>
    static T Decode<T>(GameMsgType type, NetWriteBuffer body) where T : GameMsgBase
    {
        GameMsgBase msg = GameMsgFactory.CreateMsg((ushort)type);
        msg.doDecode(new NetReadBuffer(body.ToArray()));
        return (T)msg;
    }

    /// <summary>
    /// Two zero ushort counts, written where the quest layout expects two more lists, so both lists
    /// arrive empty.
    /// </summary>
    static void PutNoRewards(NetWriteBuffer w)
    {
        w.PutUShort(0); w.PutUShort(0);
    }

    /// <summary>
    /// One quest record in the order the reader expects: id, type byte, name "Quest" plus the id,
    /// description, minimum level, one VIP money reward of 300, and two item rewards, 1001 and
    /// 1002, that differ only in their last byte.
    /// </summary>
    static void PutQuestDoc(NetWriteBuffer w, ushort id, eQuestTypeNew type, ushort levelMin, bool guide)
    {
        w.PutUShort(id); w.PutByte((byte)type); w.PutPerfixString("Quest" + id); w.PutPerfixString("Do it"); w.PutUShort(levelMin);
        w.PutUShort(1); w.PutByte((byte)Quest_Reward_Type.Quest_VipReward_Money); w.PutInt(300);
        w.PutUShort(2);
        w.PutUInt(1001); w.PutUShort(1); w.PutInt(0); w.PutByte(1);
        w.PutUInt(1002); w.PutUShort(1); w.PutInt(0); w.PutByte(2);
        PutNoRewards(w);
        w.PutBool(guide);
        // The guide block follows only when the flag just written is true, so the reader must
        // branch on that same bool to stay aligned with the bytes.
        if (guide)
        {
            w.PutByte((byte)NewGuideStep.GuideMall); w.PutUShort(0); w.PutInt(0); w.PutPerfixString("");
            w.PutBool(true); w.PutPerfixString("tip");
            // The guide record ends with exactly four strings; writing more or fewer would shift
            // every field after it.
            for (int i = 0; i < 4; i++) { w.PutPerfixString("npc"); }
        }
        // One completion condition whose last value, 5, is the target; the first test shows it as
        // "Dance 5 songs".
        w.PutUShort(1); w.PutByte((byte)Quest_Complete_Type.Quest_Complete_MatchMusicEnd); w.PutUInt(0); w.PutUInt(5);
    }

    /// <summary>
    /// Clears the static quest tables, the quest cache and the guide step, then loads three quests:
    /// 1 is a grow quest with a guide, 2 is daily, and 3 is daily but needs level 30. Internal so
    /// the quest window test can load the same data.
    /// </summary>
    internal static void LoadQuests()
    {
        QuestData.ClearQuestStaticBinData();
        QuestData.ClearQuestCache();
        NewGuideData.ClearNewGuideStep();
        NetWriteBuffer table = new NetWriteBuffer();
        table.PutUShort(3);
        PutQuestDoc(table, 1, eQuestTypeNew.eQuestTypeNew_Grow, 0, true);
        PutQuestDoc(table, 2, eQuestTypeNew.eQuestTypeNew_Daily, 0, false);
        PutQuestDoc(table, 3, eQuestTypeNew.eQuestTypeNew_Daily, 30, false);
        byte[] bytes = table.ToArray();
        // The table is fed in two pieces split mid-record: the first call, flagged false, must
        // only buffer, which is why no quest is readable yet; the second call, flagged true,
        // completes and parses the whole table.
        QuestData.RecvQuestData(bytes[..10], false);
        Assert.Null(QuestData.GetLocalDataByID(1));
        QuestData.RecvQuestData(bytes[10..], true);

        NetWriteBuffer list = new NetWriteBuffer();
        list.PutUShort(3);
        foreach (ushort id in new ushort[] { 1, 2, 3 })
        {
            list.PutUShort(id); list.PutByte((byte)QuestState.Qs_Accept);
            // Each quest arrives accepted with one condition whose values are 0, target 5 and
            // progress 2, which later reads as "(2/5)".
            list.PutUShort(1); list.PutByte((byte)Quest_Complete_Type.Quest_Complete_MatchMusicEnd); list.PutUInt(0); list.PutUInt(5); list.PutUInt(2);
        }
        // The role level 10 is what keeps quest 3, with its minimum of 30, out of the list.
        QuestData.AddQuest(Decode<GameMsg_S2C_GetQuestList>(GameMsgType.MSG_S2C_GetQuestList, list), 10);
    }

    [Fact]
    public void QuestListIsSortedIntoKindsWithRewardsAndDrivesTheGuide()
    {
        LoadQuests();

        // Quest 3 needs level 30, so a level 10 role does not get it.
        Assert.Null(QuestData.GetQuestByID(3));
        // Kinds follow the quest type: the grow quest goes to MAIN, the daily one to DAILY.
        Assert.Equal(new List<ushort> { 1 }, QuestData.Get_KindList(QuestData.EKindType.MAIN));
        Assert.Equal(new List<ushort> { 2 }, QuestData.Get_KindList(QuestData.EKindType.DAILY));
        // The guide block of quest 1 makes it the guide quest and sets the current step to the one
        // written, GuideMall.
        Assert.Equal(1, NewGuideData.m_GuideQuestID);
        Assert.Equal(NewGuideStep.GuideMall, NewGuideData.m_CurrentGuideStep);

        // Qs_End counts as finished only within the quest's own kind, so DAILY reports it and MAIN
        // does not.
        QuestData.SetQuestState(2, (byte)QuestState.Qs_End);
        Assert.True(QuestData.HasMissionFinishInKind(QuestData.EKindType.DAILY));
        Assert.False(QuestData.HasMissionFinishInKind(QuestData.EKindType.MAIN));

        List<Quest_Reward_Type> types;
        List<int> values;
        // The VIP money reward comes back as its reward type, which maps to
        // ItemNumerical_Type.Money.
        Assert.True(QuestData.GetMissionRewardList_Numerical(2, false, out types, out values));
        Assert.Equal(ItemNumerical_Type.Money, QuestData.GetItemTypeFromRewardType(types[0]));
        List<CQuestItem> items;
        Assert.True(QuestData.GetMissionRewardList_Item(2, false, false, out items));
        // Of the two written items only 1002, the one whose last byte is 2, passes this query.
        Assert.Equal(1002u, Assert.Single(items).m_nItemID);

        // The tips table is tab-separated with a header row. The {2} slot takes the target 5 and
        // the progress (2/5) is appended, giving "Dance 5 songs(2/5)".
        SystemTipsMgr.ParseSysTip(new MemoryStream(Encoding.UTF8.GetBytes("Key\tContent\nQuest_Complete_Quest_Complete_MatchMusicEnd\tDance {2} songs\n")));
        Assert.Equal("Dance 5 songs(2/5)", Mission_Util.GetCompleteString(
            QuestData.GetLocalDataByID(2).GetComplete(Quest_Complete_Type.Quest_Complete_MatchMusicEnd), QuestData.GetQuestByID(2)));

        // Taking the guide quest's reward completes the guide step.
        QuestData.SetQuestState(1, (byte)QuestState.Qs_HaveReward);
        Assert.True(NewGuideData.m_GuideStepComplete);
    }

    [Fact]
    public void FresherQuestProgressIsClampedToItsTarget()
    {
        // Fresher quest body: success flag, empty message, a ushort 7, then one quest with id 7, a
        // single target of 5 with progress 1, and two rewards of 10 each.
        NetWriteBuffer w = new NetWriteBuffer();
        w.PutBool(true); w.PutPerfixString(""); w.PutUShort(7);
        w.PutUShort(1);
        w.PutUShort(7); w.PutByte(0); w.PutPerfixString("Day"); w.PutByte((byte)QuestState.Doing); w.PutPerfixString("");
        w.PutByte(1); w.PutByte(0); w.PutUInt(0); w.PutUInt(5); w.PutUInt(1);
        w.PutInt(0); w.PutInt(0);
        w.PutUShort(1);
        w.PutUShort(7); w.PutByte(1); w.PutPerfixString("Dance once");
        for (int i = 0; i < 2; i++) { w.PutByte(0); w.PutUShort(0); w.PutInt(10); w.PutInt(0); w.PutUShort(0); }
        FresherQuestData.AddQuest(Decode<GameMsg_S2C_SendFresherQuest>(GameMsgType.MSG_S2C_SendFresherQuest, w));

        // Reporting 9 against a target of 5 stores 5, not 9, and turns the quest to UnAward, ready
        // for its reward.
        FresherQuestData.UpdateQuest(7, 9);
        QuestItem quest = FresherQuestData.GetQuestByID(7);
        Assert.Equal(5u, quest.m_listTarget[0].m_nCompleteCount);
        Assert.Equal((byte)QuestState.UnAward, quest.m_nState);
        Assert.Equal(1, FresherQuestData.GetUnAwardCount());
        // Both rewards written in the loop come back.
        Assert.Equal(2, FresherQuestData.GetQuestRewards(quest).Count);
    }

    [Fact]
    public void SigningTheDayMarksItSigned()
    {
        // Two days: day 1 PartSign and day 2 NeedSign, each worth 100. The days are followed by 30
        // days in the month, 1 already signed, time 0 and the help text.
        NetWriteBuffer w = new NetWriteBuffer();
        w.PutUShort(2);
        foreach (SigninState state in new SigninState[] { SigninState.PartSign, SigninState.NeedSign })
        {
            w.PutUInt(state == SigninState.PartSign ? 1u : 2u); w.PutByte((byte)state); w.PutUInt(0); w.PutUInt(100); w.PutUInt(0);
            w.PutUInt(0); w.PutUShort(0); w.PutInt(0);
        }
        w.PutUInt(30); w.PutUInt(1); w.PutUInt(0); w.PutPerfixString("Sign in every day");
        GameMsg_S2C_GetCheckInInfoResult board = Decode<GameMsg_S2C_GetCheckInInfoResult>(GameMsgType.MSG_S2C_GetCheckInInfoResult, w);
        // The board's uint time is turned into a DateTime before it is stored with the days.
        SigninData.SerializeSigninData(board.m_SigninParamList, board.m_nDays, board.m_nAlreadySigned, CommonFunc.GetDateTimeByUnsignedInt32From1970(board.m_nCurTime), board.m_strHelpText);
        // Day 2 still waits, so a sign is due.
        Assert.True(SigninData.NeedToSign());

        NetWriteBuffer suc = new NetWriteBuffer();
        suc.PutUInt(2); suc.PutUInt(100); suc.PutUInt(0); suc.PutUInt(0); suc.PutUShort(0); suc.PutInt(0);
        // The success message carries day id 2, and SetSigned looks the day up by that id, so the
        // second entry, at index 1, changes.
        SigninData.SetSigned(Decode<GameMsg_S2C_CheckInSuc>(GameMsgType.MSG_S2C_CheckInSuc, suc).m_nDayId);
        Assert.Equal(SigninState.PartSign, SigninData.m_SigninParamList[1].m_SigninState);
        Assert.False(SigninData.NeedToSign());
    }

    /// <summary>
    /// A closed activity slot is a single zero byte with nothing after it.
    /// </summary>
    static void PutClosed(NetWriteBuffer w, int count)
    {
        for (int i = 0; i < count; i++) { w.PutByte(0); }
    }

    /// <summary>
    /// Header of an open slot: type byte, a false flag, weight, an empty string and the picture
    /// name. The weight sets the order of the list.
    /// </summary>
    static void PutOpen(NetWriteBuffer w, byte type, int weight)
    {
        w.PutByte(type); w.PutBool(false); w.PutInt(weight); w.PutPerfixString(""); w.PutPerfixString("pic");
    }

    [Fact]
    public void OpenActivitiesAreListedHeaviestFirst()
    {
        // The slots come in a fixed order that the reader depends on, so a missing or extra slot
        // would shift all that follow.
        NetWriteBuffer w = new NetWriteBuffer();
        w.PutBool(false);           // fresher gift closed
        PutClosed(w, 1);            // charge
        PutOpen(w, ActivityType.ItemReward, 1);
        // Fields of the item-reward activity itself, read right after its header.
        w.PutUInt(0); w.PutUInt(0); w.PutPerfixString("Swap"); w.PutPerfixString(""); w.PutUInt(5); w.PutInt(0); w.PutUShort(0);
        PutClosed(w, 7);            // plain text, hourly online, online time, proprietary, spend, mall share, studio share
        PutOpen(w, ActivityType.MedalUseMoney, 9);
        w.PutUInt(0); w.PutUInt(0); w.PutPerfixString("Medal"); w.PutPerfixString(""); w.PutInt(50);
        // The medal activity has one reward whose first byte is 2 and whose value is 40.
        w.PutUShort(1); w.PutByte(2); w.PutInt(40); w.PutUShort(0); w.PutBool(false);
        PutClosed(w, 2);            // buy items for a medal, red envelopes
        AllActivityData.SetAllActivities(Decode<GameMsg_S2C_GetAllActivitiesInfoSuc>(GameMsgType.MSG_S2C_GetAllActivitiesInfoSuc, w));

        // Only open activities are listed, sorted by weight from high to low: 9 before 1.
        Assert.Equal(new byte[] { ActivityType.MedalUseMoney, ActivityType.ItemReward },
            AllActivityData.m_AllActList.ConvertAll(a => a.m_ActivityType).ToArray());
        Assert.False(AllActivityData.m_OnLineTimeInfo.m_ActivityOpen);

        // SetSpendForMedalRewardSuc finds the reward by that first byte, 2, so the only reward is
        // marked received.
        AllActivityData.SetSpendForMedalRewardSuc(2);
        Assert.True(AllActivityData.m_MedalSpendActivitiInfo.m_listReward[0].m_bHasReceived);
    }

    [Fact]
    public void ActivenessAddsUpTasksAndMarksTakenBoxes()
    {
        // Two tasks worth 10 and 20 points, then one reward box, index 1, that needs 10.
        NetWriteBuffer w = new NetWriteBuffer();
        w.PutUShort(15);
        w.PutUShort(2);
        w.PutByte((byte)EActivenessCondition.CheckIn); w.PutUInt(10); w.PutUInt(1); w.PutUInt(1); w.PutPerfixString("");
        w.PutByte((byte)EActivenessCondition.Quest); w.PutUInt(20); w.PutUInt(0); w.PutUInt(3); w.PutPerfixString("");
        w.PutUShort(1);
        w.PutUShort(1); w.PutUShort(10); w.PutBool(false); w.PutUShort(0); w.PutUInt(100); w.PutUInt(0);
        ActivenessData.GetActivenessDataRes(Decode<GameMsg_S2C_GetActivenessDataRes>(GameMsgType.MSG_S2C_GetActivenessDataRes, w));
        // The total is the two point values added: 10 + 20 = 30.
        Assert.Equal(30u, ActivenessData.TotalActiveness);

        NetWriteBuffer failed = new NetWriteBuffer();
        failed.PutBool(false); failed.PutPerfixString("Activeness_NotEnough"); failed.PutUShort(1);
        // A failed reply with an error key leaves the box untaken, even though the box index is
        // sent.
        ActivenessData.GetActivenessRewardRes(Decode<GameMsg_S2C_GetActivenessRewardRes>(GameMsgType.MSG_S2C_GetActivenessRewardRes, failed));
        Assert.False(ActivenessData.GetRewardByIndex(1).Recived);

        NetWriteBuffer taken = new NetWriteBuffer();
        taken.PutBool(true); taken.PutPerfixString(""); taken.PutUShort(1);
        ActivenessData.GetActivenessRewardRes(Decode<GameMsg_S2C_GetActivenessRewardRes>(GameMsgType.MSG_S2C_GetActivenessRewardRes, taken));
        // The same index with success set marks the box received.
        Assert.True(ActivenessData.GetRewardByIndex(1).Recived);
    }

    [Fact]
    public void OpenedRedEnvelopeMovesBehindTheUnopenedOnes()
    {
        // Two unopened envelopes, ids 5 and 9, with the same sender.
        NetWriteBuffer w = new NetWriteBuffer();
        w.PutBool(false); w.PutBool(true);
        w.PutUShort(2);
        foreach (uint id in new uint[] { 5, 9 })
        {
            w.PutUInt(id); w.PutPerfixString("Ann"); w.PutBool(false); w.PutBool(false); w.PutUInt(0);
        }
        RedEnvelopeData data = RedEnvelopeData.RedEnvelopeDataInstance;
        data.SerializeRedEnvelopeList(Decode<GameMsg_S2C_GetRedEnvelopeListResult>(GameMsgType.MSG_S2C_GetRedEnvelopeListResult, w));
        // The list is kept with the higher id, 9, first.
        Assert.Equal(9u, data.m_ListRedEnvelopeInfo[0].m_RedEnvelopeId);

        NetWriteBuffer open = new NetWriteBuffer();
        // Open result for envelope 9, carrying an amount of 20.
        open.PutUInt(0); open.PutUInt(9); open.PutByte(1); open.PutInt(20); open.PutUInt(1000);
        data.UpdateRedEnvelope(Decode<GameMsg_S2C_OpenRedEnvelopeResult>(GameMsgType.MSG_S2C_OpenRedEnvelopeResult, open));
        // An opened envelope moves behind the unopened ones, so 5 leads, and only 5 is counted as
        // openable.
        Assert.Equal(5u, data.m_ListRedEnvelopeInfo[0].m_RedEnvelopeId);
        Assert.True(data.m_ListRedEnvelopeInfo[1].m_HasReceived);
        Assert.Equal(1, data.CanOpenNum);
    }

    [Fact]
    public void LuckDrawKeepsTheWheelAndAWheelWithoutVersionClearsIt()
    {
        // Wheel with a version of 3, two card entries (7001 with count 2, 7002 with 0), one
        // white-tier gold prize of 500, a reset time of 60, and its text.
        NetWriteBuffer w = new NetWriteBuffer();
        w.PutByte(1); w.PutShort(3); w.PutUInt(7001); w.PutUShort(2); w.PutUInt(7002); w.PutUShort(0);
        w.PutUShort(1);
        w.PutByte((byte)ELuckDrawPrizeType.Money); w.PutByte((byte)ELuckDrawItemType.White); w.PutByte((byte)Money_Type.GoldCoin); w.PutUInt(500);
        w.PutUInt(60); w.PutPerfixString("Spin"); w.PutBool(false); w.PutByte(0);
        LuckDrawData.SerializeLuckDraw(Decode<GameMsg_S2C_SyncLuckDrawRes>(GameMsgType.MSG_S2C_SyncLuckDrawRes, w));
        Assert.Single(LuckDrawData.GetByType(ELuckDrawItemType.White));
        // The reset time is stored as a float with the same value, 60.
        Assert.Equal(60f, LuckDrawData.m_LuckDrawResetTime);

        NetWriteBuffer none = new NetWriteBuffer();
        // Only a zero byte and a version of -1, with no items after them.
        none.PutByte(0); none.PutShort(-1);
        LuckDrawData.SerializeLuckDraw(Decode<GameMsg_S2C_SyncLuckDrawRes>(GameMsgType.MSG_S2C_SyncLuckDrawRes, none));
        // Such a wheel clears what was kept: the card id returns to 0 and the item list empties.
        Assert.Equal(0u, LuckDrawData.m_CardId);
        Assert.Empty(LuckDrawData.m_LuckDrawItemList);
    }

    [Fact]
    public void WheelLightGoesRoundTheBorderOfTheGrid()
    {
        // A 4 by 5 grid has 2 × (4 + 5) − 4 = 14 border cells. The light's steps go 1, 2, … 13 and
        // then back to 0 on the 14th call, so the next call starts the loop again at 1.
        DrawGridData grid = new DrawGridData(4, 5);
        int last = 0;
        for (int i = 0; i < 14; i++) { last = grid.GetNextStep(); }
        Assert.Equal(0, last);
        Assert.Equal(1, grid.GetNextStep());
    }

    [Fact]
    public void MagicArrayFreeCallWaitsForItsCountdown()
    {
        // Exchange money type 1 with a count of 10, then one magic array at index 4 whose
        // free-call countdown starts at 0.
        NetWriteBuffer w = new NetWriteBuffer();
        w.PutByte(1); w.PutInt(10);
        w.PutUShort(1);
        w.PutUShort(4); w.PutByte(1); w.PutInt(10); w.PutInt(90); w.PutBool(false); w.PutUInt(0); w.PutUShort(0);
        GameMsg_S2C_SyncMagicArrayConfig config = Decode<GameMsg_S2C_SyncMagicArrayConfig>(GameMsgType.MSG_S2C_SyncMagicArrayConfig, w);
        MagicArrayData.SerializeMagicArrayConfig(config.m_nExchangeMoneyType, config.m_mExchangeMoneyCount, config.m_ListMagicArray);
        // A countdown of 0 means the free call is available.
        Assert.True(MagicArrayData.HasFreeCallByIndex(4));

        MagicArrayData.GetMagicArrayInfoByIndex(4).m_nFreeChanceCD = 2;
        Assert.False(MagicArrayData.HasFreeCallByIndex(4));
        // 3 seconds passing is more than the 2 left, so the free call is back.
        MagicArrayData.UpdateCDTime(3);
        Assert.True(MagicArrayData.HasFreeCallByIndex(4));
    }

    [Fact]
    public void FillingAPuzzlePieceMarksIt()
    {
        // Help text, then puzzle 3 with two pieces, both in state 0, and an entry for each piece.
        NetWriteBuffer w = new NetWriteBuffer();
        w.PutPerfixString("Help"); w.PutPerfixString("");
        w.PutUShort(1);
        w.PutInt(3); w.PutUShort(2); w.PutByte(0); w.PutByte(0);
        for (int i = 0; i < 2; i++) { w.PutUInt(0); w.PutUShort(0); w.PutInt(0); }
        w.PutInt(0);
        // The factory maps the GetPuzzleInfoSuc id to the SyncPuzzleData class, so the same
        // message type serves both.
        PuzzleData.SerializePuzzleData(Decode<GameMsg_S2C_SyncPuzzleData>(GameMsgType.MSG_S2C_GetPuzzleInfoSuc, w));

        NetWriteBuffer fill = new NetWriteBuffer();
        // Puzzle 3, piece index 1, completion time 0.
        fill.PutInt(3); fill.PutInt(1); fill.PutInt(0);
        GameMsg_S2C_FillPuzzleSuc suc = Decode<GameMsg_S2C_FillPuzzleSuc>(GameMsgType.MSG_S2C_FillPuzzleSuc, fill);
        PuzzleData.FillPuzzle(suc.m_PuzzleID, suc.m_PieceIndex, suc.m_CompleteTime);
        // Only piece 1 changes to Fill; piece 0 keeps its 0.
        Assert.Equal(new List<byte> { 0, (byte)PieceState.Fill }, PuzzleData.GetPuzzleInfoByID(3).m_PieceState);
    }
}

public class ActivityWindowTests
{
    /// <summary>
    /// Drops the engine state and every window, and restarts both coroutine runners, so no window
    /// or coroutine from an earlier test is still running.
    /// </summary>
    static void Reset()
    {
        EngineHost.Reset();
        UIMgr.DestoryAllUI();
        UICoroutine.InitUICoroutine();
        MainCoroutine.InitMainCoroutine();
    }

    static void ShowWindow(UIFlag flag, object data, bool fresh = true)
    {
        if (fresh)
        {
            Reset();
        }
        string dir = Application.dataPath + "/UI/";
        UIWndLoader.InitUIWndLoader(dir, "file://" + dir, dir, "file://" + dir, "UI/");
        IEnumerator show = UIMgr.ShowUIAsync(flag, data);
        while (show.MoveNext())
        {
            EngineHost.Step();
        }
        EngineHost.Step();
    }

    [Fact]
    public void RewardWindowTellsWhichRewardItWasAndShowsACellPerReward()
    {
        // The window's title comes from the LuckDraw_Title tip loaded here.
        SystemTipsMgr.ParseSysTip(new MemoryStream(Encoding.UTF8.GetBytes("Key\tContent\nLuckDraw_Title\tLucky draw\n")));
        RewardWndParam param = new RewardWndParam();
        param.m_type = RewardWndType.LuckDraw;
        param.m_rewards.Add(new RewardItemElem() { m_nItemID = 1001, m_nCount = 1 });
        param.AddMoney(Money_Type.GoldCoin, 500);
        // A zero amount is added so the cell count can show that it is skipped.
        param.AddMoney(Money_Type.MB, 0);
        ShowWindow(UIFlag.UI_Reward, param);

        RewardUI_Control wnd = (RewardUI_Control)UIMgr.GetUIWnd(UIFlag.UI_Reward);
        Assert.Equal("Lucky draw", wnd.transform.Find("m_Title").GetComponent<UILabel>().text);
        // the item and the gold; a zero amount gets no cell
        Assert.Equal(2, System.Array.FindAll(wnd.GetComponentsInChildren<GlobUI_GoodsItem>(), g => g.gameObject.activeSelf).Length);
    }

    [Fact]
    public void QuestWindowOpensTheFirstKindWithQuestsOnItsFirstQuest()
    {
        // Besides the condition text, Quest_CompleteEndAll supplies the "." that ends the last
        // condition.
        SystemTipsMgr.ParseSysTip(new MemoryStream(Encoding.UTF8.GetBytes("Key\tContent\nQuest_Complete_Quest_Complete_MatchMusicEnd\tDance {2} songs\nQuest_CompleteEnd\t;\nQuest_CompleteEndAll\t.\n")));
        ActivityTests.LoadQuests();
        // Clears the guide step that LoadQuests set from quest 1.
        NewGuideData.ClearNewGuideStep();
        QuestData.SetQuestState(2, (byte)QuestState.Qs_End);
        Reset();
        // The quest window reads the main player's attributes, so a player with an empty
        // PlayerAttr is set as the static main player.
        PlayerBase player = new GameObject("MainPlayer").AddComponent<PlayerBase>();
        player.RoleAttr = new PlayerAttr();
        CommonLogicData.MainPlayer = player;
        ShowWindow(UIFlag.UI_Quest, null, false);
        // shown again once its Start made the tabs
        UIMgr.HideUI(UIFlag.UI_Quest);
        ShowWindow(UIFlag.UI_Quest, null, false);

        Mission_Ctrl wnd = (Mission_Ctrl)UIMgr.GetUIWnd(UIFlag.UI_Quest);
        // MAIN is the first kind with quests, and it holds only quest 1, so exactly one node is
        // active and it is selected.
        Mission_ItemNode quest = Assert.Single(wnd.GetComponentsInChildren<Mission_ItemNode>(), n => n.gameObject.activeSelf);
        Assert.Equal(1, quest.MissionID);
        Transform data = wnd.transform.Find("Data");
        Assert.Equal("Quest1", data.Find("m_Name").GetComponent<UILabel>().text);
        // The single condition is followed by the EndAll "." rather than the ";" used between
        // conditions.
        Assert.Equal("Dance 5 songs(2/5).", data.Find("m_Condition").GetComponent<UILabel>().text);
        // quest 1 is being done: its reward can't be taken yet, while the daily tab marks quest 2's
        Assert.False(data.Find("m_BtnGetReward").GetComponent<UIButton>().isEnabled);
        Mission_KindNode daily = System.Array.Find(wnd.GetComponentsInChildren<Mission_KindNode>(), k => k.gameObject.activeSelf && k.KindType == QuestData.EKindType.DAILY);
        // Quest 2 is at Qs_End, so its daily tab shows the finish mark.
        Assert.True(daily.transform.Find("m_FinishMark").gameObject.activeSelf);
        // The main player is static; clearing it keeps it from leaking into other tests.
        CommonLogicData.MainPlayer = null;
        UIMgr.DestoryAllUI();
    }

    [Fact]
    public void QueuedRewardWindowsShowOneAfterTheOtherOldestFirst()
    {
        SystemTipsMgr.ParseSysTip(new MemoryStream(Encoding.UTF8.GetBytes("Key\tContent\nLuckDraw_Title\tLucky draw\nReward_FirstRecharge\tFirst recharge\n")));
        Reset();
        string dir = Application.dataPath + "/UI/";
        UIWndLoader.InitUIWndLoader(dir, "file://" + dir, dir, "file://" + dir, "UI/");
        // Two reward windows are queued, LuckDraw first and then FirstRecharge. Each gets its
        // title from the tips loaded above.
        ShowRewardsManage.RegistUI(UIFlag.UI_Reward, FunctionType.VIP, new RewardWndParam() { m_type = RewardWndType.LuckDraw }, false, default(MsgBoxInfoType), string.Empty);
        ShowRewardsManage.RegistUI(UIFlag.UI_Reward, FunctionType.VIP, new RewardWndParam() { m_type = RewardWndType.FirstRecharge }, false, default(MsgBoxInfoType), string.Empty);

        // Runs twenty frames, asking the queue to show on each, then reads the title of the reward
        // window.
        System.Func<string> shownTitle = delegate()
        {
            for (int i = 0; i < 20; i++)
            {
                EngineHost.Step();
                ShowRewardsManage.ShowUI(0f);
            }
            return UIMgr.GetUIWnd(UIFlag.UI_Reward).transform.Find("m_Title").GetComponent<UILabel>().text;
        };
        Assert.Equal("Lucky draw", shownTitle());
        // the next waits while the window shows
        Assert.Equal("Lucky draw", shownTitle());
        // Hiding the window frees the queue to show the next entry.
        UIMgr.HideUI(UIFlag.UI_Reward);
        Assert.Equal("First recharge", shownTitle());
        UIMgr.DestoryAllUI();
    }

    [Fact]
    public void WelfareListsTheSignInBoardWithItsMarkWhileADayWaits()
    {
        // Clears activeness so its entry has nothing to mark.
        ActivenessData.ClearActivenessAllCache();
        SigninParam day = new SigninParam();
        day.m_nDayId = 1;
        day.m_SigninState = SigninState.NeedSign;
        // One day waiting to be signed is what lights the sign-in entry's mark.
        SigninData.SerializeSigninData(new List<SigninParam> { day }, 30, 0, System.DateTime.Now, string.Empty);
        ShowWindow(UIFlag.UI_Welfare, null);

        Welfare_Control wnd = (Welfare_Control)UIMgr.GetUIWnd(UIFlag.UI_Welfare);
        WelfareItem[] items = wnd.GetComponentsInChildren<WelfareItem>();
        WelfareItem[] entries = System.Array.FindAll(items, i => i.gameObject.activeSelf);
        // Sign-in is listed first with its mark lit; activeness is second and unmarked.
        Assert.Equal(2, entries.Length);
        Assert.Equal("Welfare_Checkin", entries[0].transform.Find("m_Icon").GetComponent<UISprite>().spriteName);
        Assert.True(entries[0].transform.Find("m_TipMark").gameObject.activeSelf);
        Assert.Equal("Welfare_Activeness", entries[1].transform.Find("m_Icon").GetComponent<UISprite>().spriteName);
        Assert.False(entries[1].transform.Find("m_TipMark").gameObject.activeSelf);
    }
}

/// <summary>
/// The festival window against the game server stand-in: a role of its own, the window shown as the
/// program shows it, its requests answered and handled by ActivityLogic.
/// </summary>
public class FestivalWindowTests
{
    /// <summary>
    /// The LoopbackServer keeps the role, so it is created only once per run, and later tests skip
    /// the account and role requests.
    /// </summary>
    static bool s_bRole = false;
    /// <summary>
    /// The UIExtra instance that holds the shared TipsBox, so the tests can read the prompts it
    /// shows.
    /// </summary>
    static GameObject s_Extra;

    /// <summary>
    /// Polls for up to 400 rounds: each round handles received messages, steps the engine and
    /// sleeps 10 ms, about four seconds plus work in all. It returns the final check so the caller
    /// can assert on it.
    /// </summary>
    static bool Pump(System.Func<bool> done)
    {
        for (int i = 0; i < 400 && !done(); i++)
        {
            NetworkMgr.ProcessNetwork();
            EngineHost.Step();
            System.Threading.Thread.Sleep(10);
        }
        return done();
    }

    /// <summary>
    /// Order matters: the server starts first, the UI is reset, the real tips file and UIExtra are
    /// loaded, a connect handler sends the login, and ActivityLogic registers its handlers on the
    /// observer before any reply can arrive.
    /// </summary>
    static ActivityXuliangUI_Control ShowFestival(NetMsgObserver observer)
    {
        LoopbackServer.Start();
        EngineHost.Reset();
        UIMgr.DestoryAllUI();
        UICoroutine.InitUICoroutine();
        MainCoroutine.InitMainCoroutine();
        using (Stream tips = File.OpenRead(Path.Combine(Application.dataPath, "Data/SystemTips.txt")))
        {
            SystemTipsMgr.ParseSysTip(tips);
        }
        s_Extra = (GameObject)Object.Instantiate(Resources.Load("UI/UIExtra", typeof(GameObject)));
        string dir = Application.dataPath + "/UI/";
        UIWndLoader.InitUIWndLoader(dir, "file://" + dir, dir, "file://" + dir, "UI/");
        observer.AddNetMsgProcessor(GameMsgType.MSG_SYSTEM_connect, delegate { NetworkMgr.SendLoginMessage(); });
        new ActivityLogic(observer).RegistNetMessage();
        if (!s_bRole)
        {
            bool asked = false;
            observer.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequireCreateRole, delegate { asked = true; });
            bool entered = false;
            observer.AddNetMsgProcessor(GameMsgType.MSG_S2C_CreateRoleSuc, delegate { entered = true; });
            NetworkMgr.InitNetwork();
            // Account creation is answered with RequireCreateRole, and the role request with
            // CreateRoleSuc; each step waits for its reply before going on.
            NetworkMgr.SendMsg(new LoveDance.Client.Network.Login.GameMsg_C2S_CreateAccount { m_strAccount = "festival", m_arPwd = XQMD5.getMd5Hash("secret1") });
            Assert.True(Pump(() => asked));
            NetworkMgr.SendMsg(new LoveDance.Client.Network.Login.GameMsg_C2S_CreateRole { m_strRoleName = "Festa", m_nSex = 2 });
            Assert.True(Pump(() => entered));
            s_bRole = true;
        }
        IEnumerator show = UIMgr.ShowUIAsync(UIFlag.UI_ActivityXuliang, null);
        // The window load is driven through Pump, so the server's activity replies are processed
        // while the window loads.
        Assert.True(Pump(() => !show.MoveNext()));
        EngineHost.Step();
        return (ActivityXuliangUI_Control)UIMgr.GetUIWnd(UIFlag.UI_ActivityXuliang);
    }

    [Fact]
    public void WindowShowsTheServersGiftsAndWishesAndATakenGiftLeavesItsSlot()
    {
        NetMsgObserver observer = new NetMsgObserver();
        try
        {
            ActivityXuliangUI_Control wnd = ShowFestival(observer);
            System.Func<FestivalUI_FreeGiftType[]> shown = () => System.Array.FindAll(wnd.GetComponentsInChildren<FestivalUI_FreeGiftType>(), g => g.gameObject.activeSelf);
            // The window shows the three gifts and the wish count that the server sent.
            Assert.Equal(new byte[] { 1, 2, 3 }, System.Array.ConvertAll(shown(), g => g.FreeGiftType));
            Assert.Equal("Wishes left: 3", wnd.transform.Find("m_WishCountLabel").GetComponent<UILabel>().text);
            Assert.True(wnd.transform.Find("m_WishButton").GetComponent<UIImageButton>().isEnabled);
            // a wish gives the server's gold, one goods cell
            Assert.Single(wnd.transform.Find("Wishes").GetComponentsInChildren<GlobUI_GoodsItem>(), g => g.gameObject.activeSelf);

            // Clicking gift 2 sends its request, and the server's reply removes that slot, leaving
            // 1 and 3.
            Assert.True(UICamera.Click(wnd.transform.Find("Gifts/Gift2").gameObject));
            Assert.True(Pump(() => shown().Length == 2));
            Assert.Equal(new byte[] { 1, 3 }, System.Array.ConvertAll(shown(), g => g.FreeGiftType));
            // The gift's reward then opens in the reward window under the festival title.
            Assert.True(Pump(() => UIMgr.GetUIWnd(UIFlag.UI_Reward) != null && UIMgr.GetUIWnd(UIFlag.UI_Reward).gameObject.activeSelf));
            Assert.Equal("Festival gift", UIMgr.GetUIWnd(UIFlag.UI_Reward).transform.Find("m_Title").GetComponent<UILabel>().text);
        }
        finally
        {
            // Releasing the observer removes this test's handlers so they do not run during the
            // next test.
            observer.Release();
            UIMgr.DestoryAllUI();
        }
    }

    [Fact]
    public void WishWithoutAWishCardOffersToBuyOne()
    {
        NetMsgObserver observer = new NetMsgObserver();
        try
        {
            ActivityXuliangUI_Control wnd = ShowFestival(observer);
            // A wish first asks for confirmation in the shared tips box.
            Assert.True(UICamera.Click(wnd.transform.Find("m_WishButton").gameObject));
            Transform box = s_Extra.transform.Find("TipsBox/Box");
            Assert.Equal("A wish uses 1 wish card. Make a wish?", box.Find("Tips").GetComponent<UILabel>().text);
            UICamera.Click(box.Find("BtnYes").gameObject);

            // After confirming, the server reports that no card is left, and the same box changes
            // to an offer whose yes button reads "Buy".
            Assert.True(Pump(() => box.gameObject.activeSelf && box.Find("Tips").GetComponent<UILabel>().text == "You have no wish card left."));
            Assert.True(box.Find("BtnYes").gameObject.activeSelf);
            Assert.Equal("Buy", box.Find("BtnYes/Label").GetComponent<UILabel>().text);
        }
        finally
        {
            observer.Release();
            UIMgr.DestoryAllUI();
        }
    }

    [Fact]
    public void StudioOfTheFestivalWantsItsThemesLevel()
    {
        NetMsgObserver observer = new NetMsgObserver();
        try
        {
            ActivityXuliangUI_Control wnd = ShowFestival(observer);
            // The studio theme table is loaded only after the window is shown, before the studio
            // is clicked.
            using (Stream table = File.OpenRead(Path.Combine(Application.dataPath, "Data/StudioTheme.txt")))
            {
                LoveDance.Client.Data.StaticData.StudioInfoMgr.ParseStudioThemeData(table);
            }
            PlayerBase player = new GameObject("MainPlayer").AddComponent<PlayerBase>();
            player.RoleAttr = new PlayerAttr();
            // Level 4 is one below the level 5 the prompt asks for.
            player.RoleAttr.Level = 4;
            CommonLogicData.MainPlayer = player;

            Assert.True(UICamera.Click(wnd.transform.Find("Studio").gameObject));
            Transform box = s_Extra.transform.Find("TipsBox/Box");
            Assert.Equal("You need level 5 to open this studio.", box.Find("Tips").GetComponent<UILabel>().text);
        }
        finally
        {
            // Clears the static main player as well as the handlers and the windows.
            CommonLogicData.MainPlayer = null;
            observer.Release();
            UIMgr.DestoryAllUI();
        }
    }
}
