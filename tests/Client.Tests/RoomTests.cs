/*
 * Exercises RoomData and LanternData, the client's static stores, by building server replies byte
 * by byte with NetWriteBuffer, decoding them through GameMsgFactory as the network layer would,
 * and passing the decoded fields to the stores. NewRoom clears the room and sets the main player
 * id to 7, so whoever sits with id 7 is Me. Seat puts players straight into the room with no
 * message at all. The stores and the music board are shared by all tests, so tests that fill
 * lantern data clear it when done, and others set what they read first.
 */
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.Lantern;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Lantern;
using LoveDance.Client.Network.Music;
using LoveDance.Client.Network.Room;
using UnityEngine;
using Xunit;

// The room as the client keeps it (RoomData) while the server's room replies come in, and the
// lantern data the lantern replies fill.
public class RoomTests
{
    /// <summary>
    /// The host is seated Ready and everyone else Wait.
    /// </summary>
    static RoomPlayer Seat(uint roleID, RoleRoomType type, int pos, bool host)
    {
        RoomPlayer player = new RoomPlayer();
        player.RoleID = roleID;
        player.RoleType = type;
        player.RolePos = pos;
        player.IsHost = host;
        player.RoleState = host ? RoleRoomState.Ready : RoleRoomState.Wait;
        RoomData.AddPlayer(player, null);
        return player;
    }

    /// <summary>
    /// Creates the message for type from the factory and decodes the buffer's bytes into it; the
    /// cast throws if T is not the class the factory makes for that type.
    /// </summary>
    static T Decode<T>(GameMsgType type, NetWriteBuffer body) where T : GameMsgBase
    {
        GameMsgBase msg = GameMsgFactory.CreateMsg((ushort)type);
        msg.doDecode(new NetReadBuffer(body.ToArray()));
        return (T)msg;
    }

    static void NewRoom()
    {
        MainCoroutine.InitMainCoroutine();
        RoomData.DestroyRoom();
        // Whoever is seated with id 7 becomes RoomData.Me.
        CommonLogicData.MainPlayerID = 7;
    }

    [Fact]
    public void MovingToTheAudienceFreesTheDancerSeat()
    {
        NewRoom();
        Seat(1, RoleRoomType.Dancer, 0, true);
        RoomPlayer me = Seat(7, RoleRoomType.Dancer, 2, false);
        Assert.Same(me, RoomData.Me);

        NetWriteBuffer w = new NetWriteBuffer();
        // Source seat (dancer 2), destination seat (audience 1), then the new state and team
        // colour, in the order the reply decodes them.
        w.PutByte((byte)RoleRoomType.Dancer); w.PutByte(2);
        w.PutByte((byte)RoleRoomType.Audience); w.PutByte(1);
        w.PutByte((byte)RoleRoomState.Wait); w.PutByte((byte)RoomTeamColor.NONE);
        GameMsg_S2C_ChangeRoleRoomTypeSuc msg = Decode<GameMsg_S2C_ChangeRoleRoomTypeSuc>(GameMsgType.MSG_S2C_ChangeRoleRoomTypeSuc, w);
        RoomData.ChangeType((RoleRoomType)msg.m_nSrcRoleRoomType, msg.m_nSrcRoleRoomPos, (RoleRoomType)msg.m_nDesRoleRoomType, msg.m_nDesRoleRoomPos, (RoleRoomState)msg.m_nRoleRoomState, (RoomTeamColor)msg.m_nRoleTeamColor);

        Assert.Null(RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, 2));
        Assert.Same(me, RoomData.GetPlayerInfoByPos(RoleRoomType.Audience, 1));
        Assert.Equal(RoleRoomType.Audience, RoomData.SelfRoomType);
        // Only the host at dancer seat 0 is left dancing.
        Assert.Equal(1, RoomData.DancerCount());
    }

    [Fact]
    public void TheNewHostLearnsThePasswordAndTheOldOneLosesTheCrown()
    {
        NewRoom();
        RoomPlayer host = Seat(1, RoleRoomType.Dancer, 0, true);
        Seat(7, RoleRoomType.Audience, 3, false);

        // Me at audience seat 3 becomes host and learns the password; the old host at dancer seat
        // 0 then loses the flag and drops to Wait.
        RoomData.ReassignHost(RoleRoomType.Audience, 3, RoleRoomState.Ready, "1234");
        RoomData.DismissOldHost(RoleRoomType.Dancer, 0, RoleRoomState.Wait);

        Assert.True(RoomData.IsHost);
        Assert.True(RoomData.Me.IsHost);
        Assert.Equal("1234", RoomData.RoomPwd);
        Assert.False(host.IsHost);
        Assert.Equal(RoleRoomState.Wait, host.RoleState);
    }

    [Fact]
    public void EndOfSongGivesMarksAndTheTeamWithMoreWins()
    {
        NewRoom();
        RoomPlayer red = Seat(1, RoleRoomType.Dancer, 0, true);
        RoomPlayer blue = Seat(7, RoleRoomType.Dancer, 1, false);
        RoomData.SetDanceMode(RoomDanceMode.TEAM);
        RoomData.UpdateWholeRoomTeamInfo(new List<RoleRoomTeamInfo>
        {
            new RoleRoomTeamInfo { m_nRoleID = 1, m_eRoomTeamColor = (byte)RoomTeamColor.RED },
            new RoleRoomTeamInfo { m_nRoleID = 7, m_eRoomTeamColor = (byte)RoomTeamColor.BLUE },
        });
        // These marks go to the dancer at seat 1, which is blue. The total of 600 shows a later
        // mark for the same index replaces the earlier one: 500 replaces 300 at index 1, plus 100
        // at index 2.
        RoomData.ChangeMark(RoleRoomType.Dancer, 1, 1, 300);
        RoomData.ChangeMark(RoleRoomType.Dancer, 1, 1, 500);
        RoomData.ChangeMark(RoleRoomType.Dancer, 1, 2, 100);
        Assert.Equal(600u, blue.MarkInfo.Mark);

        NetWriteBuffer w = new NetWriteBuffer();
        // Every array is prefixed by its count of 2, one value per dancer in seat order; places 2
        // and 1 put blue at seat 1 first.
        w.PutUShort(2); w.PutByte(2); w.PutByte(1);                             // places
        w.PutUShort(2); w.PutByte((byte)RoomDanceGrade.B); w.PutByte((byte)RoomDanceGrade.S);
        w.PutUShort(2); w.PutUInt(400); w.PutUInt(650);                         // marks
        w.PutUShort(2); w.PutUInt(10); w.PutUInt(20);                           // experience
        // Six more count arrays, in the order SyncMark takes them from perfect to special; array i
        // holds i for seat 0 and i + 1 for seat 1, so blue's special (i = 5) is 6.
        for (int i = 0; i < 6; i++)
        {
            w.PutUShort(2); w.PutUShort((ushort)i); w.PutUShort((ushort)(i + 1));
        }
        // Three team marks, 0, 400 and 650; the assertions below show the 650 entry is blue's,
        // which makes blue the winning team.
        w.PutUShort(3); w.PutUInt(0); w.PutUInt(400); w.PutUInt(650);           // team marks
        w.PutUShort(0);
        GameMsg_S2C_EndRoomSuc end = Decode<GameMsg_S2C_EndRoomSuc>(GameMsgType.MSG_S2C_EndRoomSuc, w);
        RoomData.SyncMark(RoleRoomType.Dancer, end.m_szDancerPlace, end.m_szDancerGrade, end.m_szDancerMark, end.m_szDancerExp, end.m_szDancerPerfect, end.m_szDancerCool, end.m_szDancerGood, end.m_szDancerBad, end.m_szDancerMiss, end.m_szDancerSpecial);
        RoomData.SyncTeamMark(end.m_szDanceTeamMark);

        Assert.Equal(1, blue.MarkInfo.Place);
        Assert.Equal(RoomDanceGrade.S, blue.MarkInfo.Grade);
        Assert.Equal(650u, blue.MarkInfo.Mark);
        Assert.Equal((ushort)6, blue.MarkInfo.Special);
        Assert.True(RoomData.IsWinnerTeam(blue));
        Assert.False(RoomData.IsWinnerTeam(red));

        // ResetRoom clears the marks and sends the non-host back to Wait.
        RoomData.ResetRoom();
        Assert.Equal(0u, blue.MarkInfo.Mark);
        Assert.Equal(RoleRoomState.Wait, blue.RoleState);
    }

    [Fact]
    public void HeartBeatWinnerIsTheTeamWithTheHighestTeamMark()
    {
        NewRoom();
        // Team 2 starts at 700; SetHeartBeatMark replaces it with 1000, above team 1's 900, so
        // team 2 wins, team 3, which has no entry, does not, and the list still holds two entries
        // rather than gaining one.
        RoomData.SyncHeartBeatMark(new List<HeartBeatMarkInfo>
        {
            new HeartBeatMarkInfo { m_HeartBeatTeam = 1, m_HeartBeatTeamMark = 900 },
            new HeartBeatMarkInfo { m_HeartBeatTeam = 2, m_HeartBeatTeamMark = 700 },
        });
        RoomData.SetHeartBeatMark(new HeartBeatMarkInfo { m_HeartBeatTeam = 2, m_HeartBeatTeamMark = 1000 });

        Assert.True(RoomData.IsHeartBeatWinner(2));
        Assert.False(RoomData.IsHeartBeatWinner(1));
        Assert.False(RoomData.IsHeartBeatWinner(3));
        Assert.Equal(2, RoomData.GetHeartBeatMarkList().Count);
    }

    [Fact]
    public void SentOutDuringAMatchTheQuitTipSaysWhy()
    {
        NewRoom();
        // A later SetQuit replaces the earlier quit type, and DestroyRoom clears the quit flag.
        RoomData.SetQuit(RoomQuitType.HostKick);

        Assert.True(RoomData.HasQuit);
        Assert.Equal("RoomKick_HostKick", RoomData.QuitTips());
        RoomData.SetQuit(RoomQuitType.Active);
        Assert.Equal(string.Empty, RoomData.QuitTips());
        RoomData.DestroyRoom();
        Assert.False(RoomData.HasQuit);
    }

    [Fact]
    public void StaminaFromFriendsWaitsUntilAcceptedOrRefused()
    {
        NetWriteBuffer w = new NetWriteBuffer();
        // Four ints, then three friends, each an id, a name and two flags. ann and bob have the
        // first flag set, giving the two alerts; ann and cid have the second clear, giving the two
        // still to send; all three are in the send list.
        w.PutInt(10); w.PutInt(2); w.PutInt(1); w.PutInt(86400);
        w.PutUShort(3);
        w.PutUInt(11); w.PutPerfixString("ann"); w.PutInt(1); w.PutInt(0);
        w.PutUInt(12); w.PutPerfixString("bob"); w.PutInt(1); w.PutInt(1);
        w.PutUInt(13); w.PutPerfixString("cid"); w.PutInt(0); w.PutInt(0);
        LanternData.SetLanternVitFriendInfo(Decode<GameMsg_S2C_GetFriendContactInfoResult>(GameMsgType.MSG_S2C_GetFriendContactInfoResult, w));

        Assert.Equal(2, LanternData.AlertCount);
        Assert.Equal(3, LanternData.m_SendIdList.Count);
        Assert.Equal(2, LanternData.m_SendIdCount);

        // Sending to ann leaves only cid to send.
        LanternData.ChangeSendList(new List<uint> { 11 });
        Assert.Equal(1, LanternData.m_SendIdCount);

        // ann accepted and bob in the second argument answer both pending alerts, leaving none.
        LanternData.ChangeAcceptList(new List<uint> { 11 }, new Dictionary<uint, ushort> { { 12, 1 } });
        Assert.Equal(0, LanternData.AlertCount);
        Assert.Equal(3, LanternData.m_nGetVitNum);
    }

    [Fact]
    public void ZoneStagesArePagedAndFoundByPage()
    {
        LanternInstanceZoneInfo zone = new LanternInstanceZoneInfo();
        for (byte i = 1; i <= 5; i++)
        {
            zone.m_StageList.Add(new LanternZoneStageBriefInfo { m_StageIndex = i });
        }
        LanternData.m_CurZoneInfo = zone;

        // Five stages at two a page make three pages, the last holding only stage 5; stage 4 is on
        // page index 1.
        List<LanternZoneStagePageInfo> pages = LanternData.GetLanternStagePageList(2);

        Assert.Equal(3, pages.Count);
        Assert.Single(pages[2].m_PageStageList);
        Assert.Equal(1, LanternData.GetCurZoneStagePageByIndex(4));
        Assert.True(LanternData.CheckLanternStageByIndex(5));
        Assert.False(LanternData.CheckLanternStageByIndex(6));
        // Lantern data is static, so it is cleared for the tests that follow.
        LanternData.ClearLanternData();
    }
    /// <summary>
    /// Encodes a music board: a count, then for each song the id i + 1, its name and three fixed
    /// strings, loaded into the shared music data manager.
    /// </summary>
    static void LoadMusicBoard(params string[] names)
    {
        NetWriteBuffer w = new NetWriteBuffer();
        w.PutUShort((ushort)names.Length);
        for (int i = 0; i < names.Length; i++)
        {
            w.PutUShort((ushort)(i + 1)); w.PutPerfixString(names[i]);
            w.PutPerfixString("file" + i); w.PutPerfixString("atlas"); w.PutPerfixString("icon");
        }
        CMusicInfoManager.MusicDataMgr.LoadBoard(new NetReadBuffer(w.ToArray()));
    }

    [Fact]
    public void TheHostsSongChangeShowsTheSongsNameFromTheBoard()
    {
        NewRoom();
        LoadMusicBoard("Canon", "Rondo");

        // Song id 2 is Rondo on the board; an id not on it (9) leaves the name empty.
        RoomData.ChangeChoosedMusic(3, 2, SongMode.Taiko, SongLevel.Hard);

        Assert.Equal("Rondo", RoomData.ChoosedSongName);
        Assert.Equal(SongMode.Taiko, RoomData.ChoosedSongMode);
        RoomData.ChangeChoosedMusic(3, 9, SongMode.Taiko, SongLevel.Hard);
        Assert.Equal(string.Empty, RoomData.ChoosedSongName);
    }

    [Fact]
    public void ThePlaylistWrapsBothWays()
    {
        LoadMusicBoard("Canon", "Rondo", "Waltz");
        MediaPlayerData.DestroyMediaData();
        NetWriteBuffer w = new NetWriteBuffer();
        // A count of 3, then ids 1, 7 and 3. The three Next calls cycle back to the first song
        // after Waltz, so the playlist holds two songs: id 7, which is not on the board, is left
        // out.
        w.PutUShort(3); w.PutUShort(1); w.PutUShort(7); w.PutUShort(3);
        MediaPlayerData.SerializeMedia(new NetReadBuffer(w.ToArray()));

        string first = MediaPlayerData.Next().m_strMusicName;
        Assert.Equal("Waltz", MediaPlayerData.Next().m_strMusicName);
        Assert.Equal(first, MediaPlayerData.Next().m_strMusicName);
        Assert.Equal("Waltz", MediaPlayerData.Previous().m_strMusicName);
        MediaPlayerData.DestroyMediaData();
        // With the data destroyed, Next returns null instead of wrapping.
        Assert.Null(MediaPlayerData.Next());
    }
    /// <summary>
    /// Writes one room player in the order the room decoders read it; the state mirrors Seat, host
    /// Ready and others Wait.
    /// </summary>
    static void PutRoomPlayer(NetWriteBuffer w, uint roleID, string name, RoleRoomType type, byte pos, bool host)
    {
        w.PutUInt(roleID); w.PutPerfixString(name); w.PutByte(1); w.PutByte(0);
        w.PutByte((byte)type); w.PutByte(pos); w.PutByte((byte)(host ? RoleRoomState.Ready : RoleRoomState.Wait));
        w.PutByte((byte)RoomTeamColor.NONE); w.PutBool(host); w.PutBool(false); w.PutUShort(0);
        w.PutUShort(4); w.PutUShort(0); w.PutUShort(0);                         // no items, no suits
        w.PutUShort(2); w.PutUShort(0);                                         // no genes
        w.PutBool(false);                                                       // no pet
    }

    [Fact]
    public void MakingARoomSeatsEveryoneTheServerNamesAndOthersComeAndGo()
    {
        NewRoom();
        LoadMusicBoard("Canon");
        NetWriteBuffer w = new NetWriteBuffer();
        // Room id 42, its name and password, the room type and settings, then song id 1 (Canon)
        // with its mode and level; the two dancers and one audience member follow, each list
        // prefixed by its count.
        w.PutUInt(42); w.PutPerfixString("Party"); w.PutBool(true); w.PutPerfixString("pw");
        w.PutByte((byte)CreateRoomType.Normal); w.PutByte(2); w.PutBool(true);
        w.PutByte(5); w.PutUShort(1); w.PutByte((byte)SongMode.Tradition); w.PutByte((byte)SongLevel.Easy);
        w.PutUShort(2);
        PutRoomPlayer(w, 7, "me", RoleRoomType.Dancer, 0, true);
        PutRoomPlayer(w, 8, "ann", RoleRoomType.Dancer, 3, false);
        w.PutUShort(1);
        PutRoomPlayer(w, 9, "bob", RoleRoomType.Audience, 1, false);
        GameMsg_S2C_CreateRoomSuc made = Decode<GameMsg_S2C_CreateRoomSuc>(GameMsgType.MSG_S2C_CreateRoomSuc, w);
        RoomData.Serialize(made.m_RoomInfo);

        Assert.Equal(42u, RoomData.RoomID);
        Assert.True(RoomData.IsHost && RoomData.HasPwd);
        Assert.Equal("Canon", RoomData.ChoosedSongName);
        Assert.Equal(7u, RoomData.Me.RoleID);
        Assert.Equal("ann", RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, 3).RoleName);
        Assert.Equal("bob", RoomData.GetRoomPlayerByID(9).RoleAttr.RoleName);
        Assert.Equal(1, RoomData.AudienceCount());

        w = new NetWriteBuffer();
        PutRoomPlayer(w, 10, "cid", RoleRoomType.Dancer, 1, false);
        // cid takes dancer seat 1 and ann leaves seat 3, so me and cid are the two dancers.
        RoomData.EnterPlayer(Decode<GameMsg_S2C_EnterPlayer>(GameMsgType.MSG_S2C_EnterPlayer, w).m_PlayerInfo);
        RoomData.QuitPlayer(RoleRoomType.Dancer, 3);

        Assert.Equal("cid", RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, 1).RoleName);
        Assert.Null(RoomData.GetPlayerInfoByID(RoleRoomType.Dancer, 8));
        Assert.Equal(2, RoomData.DancerCount());
        RoomData.DestroyRoom();
    }
    [Fact]
    public void ASweepSpendsCrystalsAndCountsOnTheChosenStage()
    {
        LanternInstanceZoneInfo zone = new LanternInstanceZoneInfo();
        // The chosen stage is the only one in the zone, with 30 crystals to start.
        zone.m_StageList.Add(new LanternZoneStageBriefInfo { m_StageIndex = 4, m_MaxSweepCount = 5 });
        LanternData.m_CurZoneInfo = zone;
        LanternData.m_ChoosedStage = 4;
        LanternData.m_CurCrystalCount = 30;

        NetWriteBuffer w = new NetWriteBuffer();
        // The reply's 24 replaces the 30 crystals and 2 becomes the stage's sweep count; then an
        // empty list, one reward of two of piece 3, and a final int.
        w.PutInt(24); w.PutUInt(2); w.PutUShort(0);
        w.PutUShort(1); w.PutByte(3); w.PutUInt(2);                             // two of piece 3
        w.PutInt(100);
        GameMsg_S2C_QuickFinishParcloseSuc swept = Decode<GameMsg_S2C_QuickFinishParcloseSuc>(GameMsgType.MSG_S2C_QuickFinishParcloseSuc, w);
        LanternData.OnQuickFinishParcloseSuc(swept);

        Assert.Equal(24, LanternData.m_CurCrystalCount);
        Assert.Equal(2u, LanternData.GetStageBriefInfoByIndex(4).m_CurSweepCount);
        Assert.Equal(3, swept.m_PieceRewardList[0].m_PieceIndex);
        LanternData.ClearLanternData();
    }

    [Fact]
    public void VipCrystalTradesLeftNeverGoBelowZero()
    {
        NetWriteBuffer w = new NetWriteBuffer();
        w.PutInt(3); w.PutInt(1);
        // The second int, 1, is the used count taken from 3, leaving 2; a used count of 5 would
        // give -2, but the remaining count stays at 0.
        LanternData.SerializeVipBuyCrystalInfo(Decode<GameMsg_S2C_GetVipBuyCrystalInfoResult>(GameMsgType.MSG_S2C_GetVipBuyCrystalInfoResult, w));
        Assert.Equal(2, LanternData.RemainVipTradeCount);

        LanternData.m_CrystalTradeVipCurCount = 5;
        Assert.Equal(0, LanternData.RemainVipTradeCount);
        LanternData.ClearLanternCrystalInfo();
    }
    [Fact]
    public void TheJudgesChoiceOfDancersMovesPlayersAndKeepsTheirBodies()
    {
        NewRoom();
        NetWriteBuffer w = new NetWriteBuffer();
        // A live room with no password and one dancer, ann, followed by two more: me as operator
        // and bob in the audience.
        w.PutUInt(50); w.PutPerfixString("Live"); w.PutBool(false); w.PutPerfixString("");
        w.PutByte((byte)CreateRoomType.Normal); w.PutByte(0); w.PutBool(true);
        w.PutByte(1); w.PutUShort(0); w.PutByte(0); w.PutByte(0);
        w.PutUShort(1);
        PutRoomPlayer(w, 8, "ann", RoleRoomType.Dancer, 0, false);
        w.PutUShort(2);
        PutRoomPlayer(w, 7, "me", RoleRoomType.Operator, 0, true);
        PutRoomPlayer(w, 9, "bob", RoleRoomType.Audience, 0, false);
        RoomData.SerializeLiveRoom(Decode<GameMsg_S2C_CreateLiveRoomSuc>(GameMsgType.MSG_S2C_CreateLiveRoomSuc, w).m_RoomInfo);
        PlayerBase bob = RoomData.GetRoomPlayerByID(9);

        Assert.True(RoomData.IsMainOperator(7));
        Assert.True(RoomData.HasMainOperator());
        Assert.Equal(RoleRoomType.Operator, RoomData.SelfRoomType);

        w = new NetWriteBuffer();
        w.PutUShort(1); PutRoomPlayer(w, 9, "bob", RoleRoomType.Dancer, 0, false);
        w.PutByte((byte)RoleRoomType.Operator); w.PutBool(true);
        w.PutUShort(1); PutRoomPlayer(w, 8, "ann", RoleRoomType.Audience, 0, false);
        GameMsg_S2C_UpdateLiveRoomDancerSuc update = Decode<GameMsg_S2C_UpdateLiveRoomDancerSuc>(GameMsgType.MSG_S2C_UpdateLiveRoomDancerSuc, w);
        RoomData.UpdateLiveRoomPlayer(update.mDancerList, (RoleRoomType)update.mSelfRoomType, update.mIsOperator, update.mAudienceList);

        Assert.Equal("bob", RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, 0).RoleName);
        // The same object as before: bob's player is kept, not rebuilt.
        Assert.Same(bob, RoomData.GetRoomPlayerByPos(0));
        Assert.Equal(8u, RoomData.AudienceList[0].mRoomPlayer.RoleID);
        Assert.True(RoomData.IsMainOperator(7));
        RoomData.DestroyRoom();
    }
    [Fact]
    public void ABossStageSeatsTheBossBesideThePlayer()
    {
        NewRoom();
        // The boss seat depends on the current stage, so the stage is set before
        // SerializeLanternRoom.
        LanternData.m_CurStageInfo = new LanternStageInfo { m_IsBossStage = true };
        RoomData.SerializeLanternRoom(new LanternRoomInfo { m_SceneID = 2, m_SongID = 1, m_Mode = (byte)SongMode.Osu, m_Level = 1 });

        Assert.Equal(CreateRoomType.Lantern, RoomData.RoomType);
        Assert.Equal(7u, RoomData.Me.RoleID);
        Assert.True(RoomData.GetPlayerInfoByPos(RoleRoomType.Dancer, 1).IsBoss);
        Assert.False(RoomData.Me.IsBoss);

        // Without the boss flag only Me is seated.
        NewRoom();
        LanternData.m_CurStageInfo.m_IsBossStage = false;
        RoomData.SerializeLanternRoom(new LanternRoomInfo());
        Assert.Equal(1, RoomData.DancerCount());
        LanternData.ClearLanternData();
    }
}
