/*
 * Keeps the room state as static fields. Each player is a RoomPlayerData that pairs its RoomPlayer
 * info with its PlayerBase logic player. Entries sit in the dancer, audience or operator list by
 * role type and are found by a linear search on seat or role id. Me, SelfRoomType and IsHost
 * mirror the main player's entry and are kept in step by AddPlayer, RemovePlayer, ChangeType and
 * the host changes. ResetRoom clears what one match leaves behind, and DestroyRoom clears the room
 * itself.
 */
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Network.Room;

/// <summary>
/// The room the player is in: its settings, the music chosen in the room and the one played in
/// the match, its players by seat (dancers and audience have four seats each, with a state per
/// seat; a live room's audience and judges are lists), the marks of the song and how the player
/// left. All of it is static: one room at a time.
/// </summary>
public static partial class RoomData
{
    /// <summary>
    /// Seats per side. It sizes both seat-state arrays, so a seat outside 0 to 3 has no state.
    /// </summary>
    public const int MAX_POS = 4;

    public static uint RoomID = 0;
    public static string RoomName = string.Empty;
    public static bool HasPwd = false;
    public static string RoomPwd = string.Empty;
    public static byte RoomColor = 0;
    public static CreateRoomType RoomType = CreateRoomType.None;
    public static bool IsHost = false;
    public static RoleRoomType SelfRoomType = RoleRoomType.None;
    public static LiveRoomStatus RoomStatus = LiveRoomStatus.Idle;
    public static RoomDanceMode DanceMode = RoomDanceMode.SINGLE;
    public static bool OpenVote = false;
    public static bool UseDefaultCloth = false;
    public static bool InAuditionMode = false;
    public static string CheckKey = string.Empty;

    // 房间里选择的歌曲
    public static byte ChoosedScene = 0;
    public static ushort ChoosedSongID = 0;
    public static SongMode ChoosedSongMode = SongMode.None;
    public static SongLevel ChoosedSongLevel = 0;
    public static string ChoosedSongName = string.Empty;

    // 比赛中播放的歌曲
    public static bool PlayByMatch = false;
    public static byte PlayScene = 0;
    public static ushort PlaySongID = 0;
    public static SongMode PlaySongMode = SongMode.None;
    public static SongLevel PlaySongLevel = 0;
    public static float PlaySongBPM = 0f;

    /// <summary>
    /// HasInMatch, HasInEquip and HasQuit are cleared by ResetRoom as well as by DestroyRoom, so
    /// they last one match. IsCreatingRoom is cleared only by DestroyRoom.
    /// </summary>
    public static bool HasInMatch = false;
    public static bool HasInEquip = false;
    public static bool IsCreatingRoom = false;
    public static bool HasQuit = false;
    /// <summary>
    /// Why the player left; read through QuitTips and reset by ResetRoom.
    /// </summary>
    private static RoomQuitType s_QuitType = RoomQuitType.None;

    // 直播房间
    public static List<uint> MaleDefaultCloth = new List<uint>();
    public static List<uint> FemaleDefaultCloth = new List<uint>();
    /// <summary>
    /// The audition scores and the default cloth lists survive both ResetRoom and DestroyRoom; only
    /// their setters below change them.
    /// </summary>
    public static int MyAuditionScore = 0;
    public static uint AuditionScoreRefreshTime = 0;
    public static int AuditionTotalScore = 0;
    public static int AuditionPerScore = 0;

    /// <summary>
    /// Points at the RoomPlayer held in a list. Methods below compare with it by reference, so the
    /// main player's own entry must be the same object that was passed to AddPlayer.
    /// </summary>
    public static RoomPlayer Me = null;
    public static List<RoomPlayerData> DancerList = new List<RoomPlayerData>();
    public static List<RoomPlayerData> AudienceList = new List<RoomPlayerData>();
    public static List<RoomPlayerData> OperatorList = new List<RoomPlayerData>();
    /// <summary>
    /// Seat states start at the enum's zero value and return to it in DestroyRoom.
    /// </summary>
    private static RoomPosState[] s_DancerPosState = new RoomPosState[MAX_POS];
    private static RoomPosState[] s_AudiencePosState = new RoomPosState[MAX_POS];

    /// <summary>
    /// One mark per RoomTeamColor, indexed by the color's number; SyncTeamMark fills it and
    /// IsWinnerTeam reads it.
    /// </summary>
    private static uint[] s_TeamMark = new uint[(int)RoomTeamColor.MAX];
    /// <summary>
    /// Holds whatever list SetHeartBeatTeamInfo was given, not a copy.
    /// </summary>
    private static List<HeartBeatTeamInfo> s_HeartBeatTeam = new List<HeartBeatTeamInfo>();
    /// <summary>
    /// SetHeartBeatMark keeps at most one entry per heart-beat team here.
    /// </summary>
    private static List<HeartBeatMarkInfo> s_HeartBeatMark = new List<HeartBeatMarkInfo>();

    /// <summary>
    /// Set where the chosen song's name is looked up on the music board.
    /// </summary>
    static partial void RefreshSongInfo();

    /// <summary>
    /// Set where the logic players of the room are destroyed.
    /// </summary>
    static partial void DestroyRoomPlayers();

    /// <summary>
    /// Any other type, such as None, has no list and gives null, which callers treat as no player.
    /// </summary>
    static List<RoomPlayerData> GetList(RoleRoomType type)
    {
        if (type == RoleRoomType.Dancer)
        {
            return DancerList;
        }
        else if (type == RoleRoomType.Audience)
        {
            return AudienceList;
        }
        else if (type == RoleRoomType.Operator)
        {
            return OperatorList;
        }
        return null;
    }

    static RoomPlayerData GetDataByPos(RoleRoomType type, int pos)
    {
        List<RoomPlayerData> list = GetList(type);
        if (list != null)
        {
            // The first entry holding that seat is returned.
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].mRoomPlayer.RolePos == pos)
                {
                    return list[i];
                }
            }
        }
        return null;
    }

    static RoomPlayerData GetDataByID(RoleRoomType type, uint roleID)
    {
        List<RoomPlayerData> list = GetList(type);
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].mRoomPlayer.RoleID == roleID)
                {
                    return list[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Looks in dancers, then audience, then operators; the first list holding the role wins.
    /// </summary>
    static RoomPlayerData GetDataByID(uint roleID)
    {
        RoomPlayerData data = GetDataByID(RoleRoomType.Dancer, roleID);
        if (data == null)
        {
            data = GetDataByID(RoleRoomType.Audience, roleID);
        }
        if (data == null)
        {
            data = GetDataByID(RoleRoomType.Operator, roleID);
        }
        return data;
    }

    /// <summary>
    /// Null for an empty seat or for a type without a list.
    /// </summary>
    public static RoomPlayer GetPlayerInfoByPos(RoleRoomType type, int pos)
    {
        RoomPlayerData data = GetDataByPos(type, pos);
        return data != null ? data.mRoomPlayer : null;
    }

    public static RoomPlayer GetPlayerInfoByID(RoleRoomType type, uint roleID)
    {
        RoomPlayerData data = GetDataByID(type, roleID);
        return data != null ? data.mRoomPlayer : null;
    }

    public static RoomPlayer GetRoomDancerById(uint roleID)
    {
        return GetPlayerInfoByID(RoleRoomType.Dancer, roleID);
    }

    /// <summary>
    /// The logic player of the dancer at a seat.
    /// </summary>
    public static PlayerBase GetRoomPlayerByPos(int pos)
    {
        // Only dancer seats are searched, and an entry without a logic player gives null.
        RoomPlayerData data = GetDataByPos(RoleRoomType.Dancer, pos);
        return data != null ? data.mPlayer : null;
    }

    public static PlayerBase GetRoomPlayerByID(uint roleID)
    {
        // Unlike the seat lookup, this searches all three lists by role id.
        RoomPlayerData data = GetDataByID(roleID);
        return data != null ? data.mPlayer : null;
    }

    public static int DancerCount()
    {
        return DancerList.Count;
    }

    public static int AudienceCount()
    {
        return AudienceList.Count;
    }

    public static RoomPosState GetRoomPosState(RoleRoomType type, int pos)
    {
        // Every type other than Dancer, operators included, reads the audience states.
        RoomPosState[] states = type == RoleRoomType.Dancer ? s_DancerPosState : s_AudiencePosState;
        if (pos >= 0 && pos < states.Length)
        {
            return states[pos];
        }
        // A seat out of range, such as 4 or -1, reads as Close.
        return RoomPosState.Close;
    }

    public static void ChangeRoomPosState(RoleRoomType type, int pos, RoomPosState state)
    {
        RoomPosState[] states = type == RoleRoomType.Dancer ? s_DancerPosState : s_AudiencePosState;
        // Seats out of range are ignored.
        if (pos >= 0 && pos < states.Length)
        {
            states[pos] = state;
        }
    }

    /// <summary>
    /// Adds a player to its seat list; the one whose role is the main player's becomes Me, and
    /// its room type and host flag are the room's view of the player.
    /// </summary>
    public static void AddPlayer(RoomPlayer roomPlayer, PlayerBase player)
    {
        // A player whose role type has no list is dropped and never becomes Me.
        List<RoomPlayerData> list = GetList(roomPlayer.RoleType);
        if (list == null)
        {
            return;
        }
        list.Add(new RoomPlayerData(roomPlayer, player));
        // Role id 0 is never taken as the main player.
        if (roomPlayer.RoleID != 0 && LoveDance.Client.Logic.CommonLogicData.IsMainPlayer(roomPlayer.RoleID))
        {
            Me = roomPlayer;
            SelfRoomType = roomPlayer.RoleType;
            IsHost = roomPlayer.IsHost;
        }
    }

    /// <summary>
    /// Takes the player of a seat out of the room and gives its data back, null for an empty seat.
    /// </summary>
    public static RoomPlayerData RemovePlayer(RoleRoomType type, int pos)
    {
        RoomPlayerData data = GetDataByPos(type, pos);
        if (data != null)
        {
            // The list exists here, since the data was just found in it.
            GetList(type).Remove(data);
            // Me is cleared so it does not point at a player no longer in the room; SelfRoomType
            // and IsHost keep their values.
            if (data.mRoomPlayer == Me)
            {
                Me = null;
            }
        }
        return data;
    }

    /// <summary>
    /// Builds a new list of every logic player in the three lists, skipping entries that have none.
    /// </summary>
    static List<PlayerBase> GetLogicPlayers()
    {
        List<PlayerBase> players = new List<PlayerBase>();
        List<RoomPlayerData>[] lists = { DancerList, AudienceList, OperatorList };
        for (int n = 0; n < lists.Length; n++)
        {
            for (int i = 0; i < lists[n].Count; i++)
            {
                if (lists[n][i].mPlayer != null)
                {
                    players.Add(lists[n][i].mPlayer);
                }
            }
        }
        return players;
    }

    public static void HidePlayerChatBubble()
    {
        List<PlayerBase> players = GetLogicPlayers();
        for (int i = 0; i < players.Count; i++)
        {
            players[i].HideChatBubble();
        }
    }

    /// <summary>
    /// Shows or hides the room's players, as the match hides them until its stage places them.
    /// </summary>
    public static void ResetNewPlayer(bool bShow)
    {
        List<PlayerBase> players = GetLogicPlayers();
        for (int i = 0; i < players.Count; i++)
        {
            // Sets each logic player's IsToShow flag; entries without a logic player are skipped.
            players[i].IsToShow = bShow;
        }
    }

    public static void ChangeInfo(string roomName, string roomPwd, bool hasPwd)
    {
        RoomName = roomName;
        RoomPwd = roomPwd;
        HasPwd = hasPwd;
    }

    public static void RefreshRoomColor(byte roomColor)
    {
        RoomColor = roomColor;
    }

    public static void ChangeChoosedMusic(byte scene, ushort music, SongMode mode, SongLevel level)
    {
        ChoosedScene = scene;
        ChoosedSongID = music;
        ChoosedSongMode = mode;
        ChoosedSongLevel = level;
        // Called after the fields are set, so the name lookup sees the new song.
        RefreshSongInfo();
    }

    /// <summary>
    /// The song the match plays, with its check key; byMatch tells an auto-matched room from one
    /// the player was in.
    /// </summary>
    public static void PrepareRoom(bool byMatch, byte scene, ushort music, SongMode mode, SongLevel level, string checkKey)
    {
        PlayByMatch = byMatch;
        PlayScene = scene;
        PlaySongID = music;
        PlaySongMode = mode;
        PlaySongLevel = level;
        // CheckKey lasts until DestroyRoom; ResetRoom leaves it alone.
        CheckKey = checkKey;
        RefreshSongInfo();
        // Only the dancers' marks are cleared for the new song; audience marks stay.
        for (int i = 0; i < DancerList.Count; i++)
        {
            DancerList[i].mRoomPlayer.MarkInfo.Clear();
        }
    }

    /// <summary>
    /// Moves a player from one seat to another (also between dancers and audience).
    /// </summary>
    public static void ChangeType(RoleRoomType srcType, int srcPos, RoleRoomType desType, int desPos, RoleRoomState state, RoomTeamColor teamColor)
    {
        RoomPlayerData data = GetDataByPos(srcType, srcPos);
        List<RoomPlayerData> desList = GetList(desType);
        // Nothing moves when the source seat is empty or the target type has no list.
        if (data == null || desList == null)
        {
            return;
        }
        // The player is removed from the old list before its fields change and is appended to the
        // target list, so it is never in two lists.
        GetList(srcType).Remove(data);
        data.mRoomPlayer.RoleType = desType;
        data.mRoomPlayer.RolePos = desPos;
        data.mRoomPlayer.RoleState = state;
        data.mRoomPlayer.TeamColor = teamColor;
        desList.Add(data);
        // Me's room type follows the move; its host flag does not change here.
        if (data.mRoomPlayer == Me)
        {
            SelfRoomType = desType;
        }
    }

    public static void ChangeState(RoleRoomType type, int pos, RoleRoomState state)
    {
        RoomPlayer player = GetPlayerInfoByPos(type, pos);
        if (player != null)
        {
            player.RoleState = state;
        }
    }

    public static void SyncState(RoleRoomType type, RoleRoomState state)
    {
        List<RoomPlayerData> list = GetList(type);
        // A type without a list leaves the loop at once.
        for (int i = 0; list != null && i < list.Count; i++)
        {
            list[i].mRoomPlayer.RoleState = state;
        }
    }

    /// <summary>
    /// The player of a seat becomes host; when that is the player itself, it learns the password.
    /// </summary>
    public static void ReassignHost(RoleRoomType type, int pos, RoleRoomState state, string roomPwd)
    {
        RoomPlayer player = GetPlayerInfoByPos(type, pos);
        if (player != null)
        {
            player.IsHost = true;
            player.RoleState = state;
            // Only the main player keeps the password, and only when it is the new host.
            if (player == Me)
            {
                IsHost = true;
                RoomPwd = roomPwd;
            }
        }
    }

    public static void DismissOldHost(RoleRoomType type, int pos, RoleRoomState state)
    {
        RoomPlayer player = GetPlayerInfoByPos(type, pos);
        if (player != null)
        {
            player.IsHost = false;
            player.RoleState = state;
            // The room's host flag drops only when the main player loses the role.
            if (player == Me)
            {
                IsHost = false;
            }
        }
    }

    public static void SetDanceMode(RoomDanceMode mode)
    {
        DanceMode = mode;
    }

    public static void SetRoomPlayerTeamInfo(uint roleID, RoomTeamColor teamColor)
    {
        RoomPlayerData data = GetDataByID(roleID);
        if (data != null)
        {
            data.mRoomPlayer.TeamColor = teamColor;
        }
    }

    public static void UpdateWholeRoomTeamInfo(List<RoleRoomTeamInfo> teamList)
    {
        for (int i = 0; i < teamList.Count; i++)
        {
            // Roles not found in any list are skipped.
            SetRoomPlayerTeamInfo(teamList[i].m_nRoleID, (RoomTeamColor)teamList[i].m_eRoomTeamColor);
        }
    }

    public static void ChangeMark(RoleRoomType type, int pos, int round, uint mark)
    {
        RoomPlayer player = GetPlayerInfoByPos(type, pos);
        if (player != null)
        {
            // Only that seat's mark for the given round changes; an empty seat is ignored.
            player.MarkInfo.ObtainMark(round, mark);
        }
    }

    /// <summary>
    /// The results of the song, each array indexed by seat.
    /// </summary>
    public static void SyncMark(RoleRoomType type, byte[] place, byte[] grade, uint[] mark, uint[] exp, ushort[] perfect, ushort[] cool, ushort[] good, ushort[] bad, ushort[] miss, ushort[] special)
    {
        // The length of place sets how many seats are read, and every other array must be at least
        // that long. Empty seats are skipped.
        for (int pos = 0; pos < place.Length; pos++)
        {
            RoomPlayer player = GetPlayerInfoByPos(type, pos);
            if (player != null)
            {
                RoomMark markInfo = player.MarkInfo;
                markInfo.Place = place[pos];
                markInfo.Grade = (RoomDanceGrade)grade[pos];
                markInfo.Mark = mark[pos];
                markInfo.Exp = exp[pos];
                markInfo.Perfect = perfect[pos];
                markInfo.Cool = cool[pos];
                markInfo.Good = good[pos];
                markInfo.Bad = bad[pos];
                markInfo.Miss = miss[pos];
                markInfo.Special = special[pos];
            }
        }
    }

    /// <summary>
    /// The team marks, indexed by RoomTeamColor.
    /// </summary>
    public static void SyncTeamMark(uint[] teamMark)
    {
        for (int i = 0; i < s_TeamMark.Length; i++)
        {
            // A shorter input pads the rest with 0 and extra entries are dropped. With four slots,
            // {5, 7} makes the marks 5, 7, 0, 0.
            s_TeamMark[i] = i < teamMark.Length ? teamMark[i] : 0;
        }
    }

    /// <summary>
    /// A player's team wins when no other team marked more.
    /// </summary>
    public static bool IsWinnerTeam(RoomPlayer player)
    {
        int team = (int)player.TeamColor;
        // NONE, anything below it and any value past the array are never winners.
        if (team <= (int)RoomTeamColor.NONE || team >= s_TeamMark.Length)
        {
            return false;
        }
        // The check starts at RED, and only a strictly greater mark defeats the team, so ties win:
        // two teams both at 100 are both winners.
        for (int i = (int)RoomTeamColor.RED; i < s_TeamMark.Length; i++)
        {
            if (s_TeamMark[i] > s_TeamMark[team])
            {
                return false;
            }
        }
        return true;
    }

    public static void SetHeartBeatTeamInfo(List<HeartBeatTeamInfo> teamList)
    {
        // The given list is stored as is. Each dancer member gets its heart-beat team, and members
        // who are not dancers are skipped.
        s_HeartBeatTeam = teamList;
        for (int i = 0; i < teamList.Count; i++)
        {
            for (int j = 0; j < teamList[i].m_TeamMember.Count; j++)
            {
                RoomPlayer player = GetRoomDancerById(teamList[i].m_TeamMember[j]);
                if (player != null)
                {
                    // A member listed in two teams ends up with the later team.
                    player.m_HBTeam = teamList[i].m_HeartBeatTeam;
                }
            }
        }
    }

    public static List<HeartBeatTeamInfo> GetHeartBeatTeamList()
    {
        return s_HeartBeatTeam;
    }

    public static void SetHeartBeatMark(HeartBeatMarkInfo markInfo)
    {
        // A newer info for a team replaces the old one in place; otherwise it is appended.
        for (int i = 0; i < s_HeartBeatMark.Count; i++)
        {
            if (s_HeartBeatMark[i].m_HeartBeatTeam == markInfo.m_HeartBeatTeam)
            {
                s_HeartBeatMark[i] = markInfo;
                return;
            }
        }
        s_HeartBeatMark.Add(markInfo);
    }

    public static void SyncHeartBeatMark(List<HeartBeatMarkInfo> markList)
    {
        for (int i = 0; i < markList.Count; i++)
        {
            SetHeartBeatMark(markList[i]);
        }
    }

    public static HeartBeatMarkInfo GetHeartBeatMark(byte team)
    {
        for (int i = 0; i < s_HeartBeatMark.Count; i++)
        {
            if (s_HeartBeatMark[i].m_HeartBeatTeam == team)
            {
                return s_HeartBeatMark[i];
            }
        }
        // Null when no mark for that team has arrived.
        return null;
    }

    public static List<HeartBeatMarkInfo> GetHeartBeatMarkList()
    {
        return s_HeartBeatMark;
    }

    /// <summary>
    /// A heart-beat team wins when no other team has a higher team mark.
    /// </summary>
    public static bool IsHeartBeatWinner(byte team)
    {
        HeartBeatMarkInfo markInfo = GetHeartBeatMark(team);
        // A team with no mark never wins. As in IsWinnerTeam, a tie with the top mark still wins.
        if (markInfo == null)
        {
            return false;
        }
        for (int i = 0; i < s_HeartBeatMark.Count; i++)
        {
            if (s_HeartBeatMark[i].m_HeartBeatTeamMark > markInfo.m_HeartBeatTeamMark)
            {
                return false;
            }
        }
        return true;
    }

    public static void SyncDancerHotInfo(List<PlayerHotInfo> hotList)
    {
        for (int i = 0; i < hotList.Count; i++)
        {
            // Only dancers carry hot values; other roles are skipped.
            RoomPlayer player = GetRoomDancerById(hotList[i].m_nRoleID);
            if (player != null)
            {
                player.HotValue = hotList[i].m_nHotValue;
            }
        }
    }

    public static void RefreshVIPInfo(uint roleID, bool isVIP, ushort vipLevel)
    {
        // Searches all three lists, so audience and operators are updated too.
        RoomPlayerData data = GetDataByID(roleID);
        if (data != null)
        {
            data.mRoomPlayer.IsVIP = isVIP;
            data.mRoomPlayer.VIPLevel = vipLevel;
        }
    }

    /// <summary>
    /// The judge who hosts the live room is its main judge.
    /// </summary>
    public static bool IsMainOperator(uint roleID)
    {
        RoomPlayer player = GetPlayerInfoByID(RoleRoomType.Operator, roleID);
        // Only the operator list is searched, so a host among the dancers is not a main operator.
        return player != null && player.IsHost;
    }

    public static bool HasMainOperator()
    {
        // True when any operator is host, whatever its role id.
        for (int i = 0; i < OperatorList.Count; i++)
        {
            if (OperatorList[i].mRoomPlayer.IsHost)
            {
                return true;
            }
        }
        return false;
    }

    public static void UpdateDefaultCloth(List<uint> maleCloth, List<uint> femaleCloth)
    {
        // Stores the given lists themselves, so later changes to them show here.
        MaleDefaultCloth = maleCloth;
        FemaleDefaultCloth = femaleCloth;
    }

    public static void UpdateMyAuditionScore(int score, uint refreshTime)
    {
        MyAuditionScore = score;
        AuditionScoreRefreshTime = refreshTime;
    }

    public static void SyncAuditionScore(int totalScore, int perScore)
    {
        AuditionTotalScore = totalScore;
        AuditionPerScore = perScore;
    }

    public static void UpdateVoteState(bool openVote)
    {
        OpenVote = openVote;
    }

    public static void RoomStart()
    {
        // RoomStatus also goes back to Idle in ResetRoom.
        RoomStatus = LiveRoomStatus.Playing;
    }

    public static void RoomEnd()
    {
        RoomStatus = LiveRoomStatus.End;
    }

    /// <summary>
    /// The player was sent out of the room during a match: the match ends first, then shows why.
    /// </summary>
    public static void SetQuit(RoomQuitType quitType)
    {
        // Only records the reason; ResetRoom clears it again.
        HasQuit = true;
        s_QuitType = quitType;
    }

    /// <summary>
    /// The tips key of why the player was sent out, as the way back to the world shows it; empty
    /// when it left by itself.
    /// </summary>
    public static string QuitTips()
    {
        if (s_QuitType == RoomQuitType.None || s_QuitType == RoomQuitType.Active)
        {
            return string.Empty;
        }
        // The enum's name is appended, so a reason named X gives the key RoomKick_X.
        return "RoomKick_" + s_QuitType;
    }

    /// <summary>
    /// Back from a match into the same room: the dancers wait again, the marks are cleared.
    /// </summary>
    public static void ResetRoom()
    {
        HasInMatch = false;
        HasInEquip = false;
        HasQuit = false;
        s_QuitType = RoomQuitType.None;
        InAuditionMode = false;
        RoomStatus = LiveRoomStatus.Idle;
        for (int i = 0; i < DancerList.Count; i++)
        {
            RoomPlayer player = DancerList[i].mRoomPlayer;
            player.MarkInfo.Clear();
            // Pet skills and the heart-beat team belong to one match, so they are cleared with the
            // marks.
            player.ClearPetSkill();
            player.m_HBTeam = 0;
            // The host keeps its state; every other dancer goes back to Wait.
            if (!player.IsHost)
            {
                player.RoleState = RoleRoomState.Wait;
            }
        }
        System.Array.Clear(s_TeamMark, 0, s_TeamMark.Length);
        // A new list replaces the old one instead of clearing it, because the old object is the
        // list SetHeartBeatTeamInfo was handed.
        s_HeartBeatTeam = new List<HeartBeatTeamInfo>();
        s_HeartBeatMark.Clear();
    }

    public static void DestroyRoom()
    {
        // Players are destroyed first, while the lists still hold them. ResetRoom runs before the
        // lists are emptied, so each dancer's marks and pet skills are cleared.
        DestroyRoomPlayers();
        ResetRoom();
        // Everything ResetRoom leaves alone goes back to its start value here, except the default
        // cloth lists and the audition scores.
        RoomID = 0;
        RoomName = string.Empty;
        HasPwd = false;
        RoomPwd = string.Empty;
        RoomColor = 0;
        RoomType = CreateRoomType.None;
        IsHost = false;
        SelfRoomType = RoleRoomType.None;
        DanceMode = RoomDanceMode.SINGLE;
        OpenVote = false;
        UseDefaultCloth = false;
        CheckKey = string.Empty;
        ChoosedScene = 0;
        ChoosedSongID = 0;
        ChoosedSongMode = SongMode.None;
        ChoosedSongLevel = 0;
        ChoosedSongName = string.Empty;
        PlayByMatch = false;
        PlayScene = 0;
        PlaySongID = 0;
        PlaySongMode = SongMode.None;
        PlaySongLevel = 0;
        PlaySongBPM = 0f;
        IsCreatingRoom = false;
        // Me is cleared together with the lists, since the object it points at leaves with them.
        Me = null;
        DancerList.Clear();
        AudienceList.Clear();
        OperatorList.Clear();
        // Every seat state goes back to the enum's zero value.
        System.Array.Clear(s_DancerPosState, 0, MAX_POS);
        System.Array.Clear(s_AudiencePosState, 0, MAX_POS);
    }
}
