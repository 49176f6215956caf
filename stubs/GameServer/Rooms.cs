// Stand-in of the game server: the lobby, the rooms and the matches played in them. A room keeps its seats
// (four dancers, four spectators), its song and, while it plays, what each dancer reported; the server ranks
// the dancers by their reported marks when all have ended, gives each its experience and gold, and the room
// waits for its next song.
using System;
using System.Collections.Generic;
using System.IO;
using LoveDance.Client.Common;
using LoveDance.Client.Network;
using UnityEngine;

namespace GameServer
{
    /// <summary>
    /// A role in a room's seat, and what it reported of the song being played.
    /// </summary>
    public class RoomMember
    {
        public Session Session;
        public Role Role;
        public RoleRoomType Type;
        public byte Pos;
        public RoleRoomState State = RoleRoomState.Wait;
        public RoomTeamColor Team = RoomTeamColor.NONE;
        public bool Loaded;
        public bool Ended;
        public uint Mark;
        /// <summary>
        /// The beats reported at each BeatResultRank.
        /// </summary>
        public readonly ushort[] Ranks = new ushort[(int)BeatResultRank.MAX];
        public int Combo;
        public int MaxCombo;

        public void ClearMatch()
        {
            Loaded = false;
            Ended = false;
            Mark = 0;
            Combo = 0;
            MaxCombo = 0;
            Array.Clear(Ranks, 0, Ranks.Length);
        }
    }

    public class GameRoom
    {
        public const int Seats = 4;

        public uint ID;
        public string Name = string.Empty;
        public string Pwd = string.Empty;
        public CreateRoomType Type = CreateRoomType.Normal;
        public byte Color;
        public byte Scene = 1;
        public ushort Music;
        public SongMode Mode = SongMode.None;
        public SongLevel Level = SongLevel.None;
        public RoomDanceMode DanceMode = RoomDanceMode.SINGLE;
        public uint HostID;
        public bool Playing;
        public string CheckKey = string.Empty;
        public readonly RoomMember[] Dancers = new RoomMember[Seats];
        public readonly RoomMember[] Audience = new RoomMember[Seats];
        public readonly RoomPosState[] DancerSeats = new RoomPosState[Seats];
        public readonly RoomPosState[] AudienceSeats = new RoomPosState[Seats];

        public RoomMember[] SeatsOf(RoleRoomType type)
        {
            return type == RoleRoomType.Dancer ? Dancers : Audience;
        }

        public RoomPosState[] SeatStates(RoleRoomType type)
        {
            return type == RoleRoomType.Dancer ? DancerSeats : AudienceSeats;
        }

        public List<RoomMember> Members()
        {
            List<RoomMember> members = new List<RoomMember>();
            foreach (RoomMember m in Dancers)
            {
                if (m != null)
                {
                    members.Add(m);
                }
            }
            foreach (RoomMember m in Audience)
            {
                if (m != null)
                {
                    members.Add(m);
                }
            }
            return members;
        }

        public RoomMember Find(uint roleID)
        {
            return Members().Find(m => m.Role.RoleID == roleID);
        }

        public RoomMember Host
        {
            get { return Find(HostID); }
        }

        /// <summary>
        /// The first open, empty seat of that type, -1 when none.
        /// </summary>
        public int FreeSeat(RoleRoomType type)
        {
            RoomMember[] seats = SeatsOf(type);
            RoomPosState[] states = SeatStates(type);
            for (int i = 0; i < Seats; ++i)
            {
                if (seats[i] == null && states[i] == RoomPosState.Open)
                {
                    return i;
                }
            }
            return -1;
        }

        public void SendAll(GameMsgBase msg, RoomMember except = null)
        {
            foreach (RoomMember m in Members())
            {
                if (m != except)
                {
                    m.Session.Send(msg);
                }
            }
        }

        /// <summary>
        /// The room as the client's RoomWholeInfo reads it, for that member (the host learns the password).
        /// </summary>
        public void Encode(NetWriteBuffer w, RoomMember forMember)
        {
            bool host = forMember.Role.RoleID == HostID;
            w.PutUInt(ID);
            w.PutPerfixString(Name);
            w.PutBool(Pwd.Length > 0);
            w.PutPerfixString(host ? Pwd : string.Empty);
            w.PutByte((byte)Type);
            w.PutByte(Color);
            w.PutBool(host);
            w.PutByte(Scene);
            w.PutUShort(Music);
            w.PutByte((byte)Mode);
            w.PutByte((byte)Level);
            foreach (RoomMember[] seats in new RoomMember[][] { Dancers, Audience })
            {
                List<RoomMember> list = new List<RoomMember>(seats).FindAll(m => m != null);
                w.PutUShort((ushort)list.Count);
                foreach (RoomMember m in list)
                {
                    EncodeMember(w, m);
                }
            }
        }

        /// <summary>
        /// A member as the client's RoomMsgPlayer reads it: its role, seat, state, team, its items as the
        /// login sends them, no genes, no pet.
        /// </summary>
        public void EncodeMember(NetWriteBuffer w, RoomMember m)
        {
            w.PutUInt(m.Role.RoleID);
            w.PutPerfixString(m.Role.Name);
            w.PutByte(m.Role.Sex);
            w.PutByte(0);
            w.PutByte((byte)m.Type);
            w.PutByte(m.Pos);
            w.PutByte((byte)m.State);
            w.PutByte((byte)m.Team);
            w.PutBool(m.Role.RoleID == HostID);
            m.Role.PutVip(w);
            byte[] items = Session.RoleItems(m.Role);
            w.PutUShort((ushort)items.Length);
            w.PutBytes(items);
            w.PutUShort(2);
            w.PutUShort(0);
            w.PutBool(false);
        }
    }

    public partial class Role
    {
        /// <summary>
        /// The room the role is in, null when none.
        /// </summary>
        public GameRoom Room;
    }

    /// <summary>
    /// The rooms by id, the roles in the lobby and the roles waiting for an automatic match, under the world's lock.
    /// </summary>
    public partial class World
    {
        public const string RoomNotExist = "Room_NotExist";
        public const string RoomWrongPwd = "Room_WrongPwd";
        public const string RoomFull = "Room_Full";
        public const string RoomPlaying = "Room_Playing";
        public const string RoomEmptyName = "Room_EmptyName";
        public const string RoomInRoom = "Room_InRoom";
        public const string RoomNotHost = "Room_NotHost";
        public const string RoomNotReady = "Room_NotAllReady";
        public const string RoomNoMusic = "Room_NoMusic";
        public const string RoomNoInvitee = "Room_NoInvitee";
        public const int RoomsPerPage = 6;

        private readonly Dictionary<uint, GameRoom> m_Rooms = new Dictionary<uint, GameRoom>();
        private readonly Dictionary<Session, SongMode> m_MatchQueue = new Dictionary<Session, SongMode>();
        private uint m_nNextRoomID = 1;

        /// <summary>
        /// A page of the normal rooms, those not playing only unless all, of one mode unless None.
        /// </summary>
        public List<GameRoom> FindRooms(bool all, SongMode mode, out int total, int page)
        {
            lock (m_Lock)
            {
                List<GameRoom> rooms = new List<GameRoom>();
                foreach (GameRoom room in m_Rooms.Values)
                {
                    if (room.Type == CreateRoomType.Normal && (all || !room.Playing) && (mode == SongMode.None || room.Mode == mode))
                    {
                        rooms.Add(room);
                    }
                }
                total = rooms.Count;
                int first = Math.Min(page * RoomsPerPage, rooms.Count);
                return rooms.GetRange(first, Math.Min(RoomsPerPage, rooms.Count - first));
            }
        }

        /// <summary>
        /// A new room of that type with the session's role as its host at the first dancer seat; the constellation,
        /// encounter and other matches make theirs here too and seat more roles with EnterRoom.
        /// </summary>
        public GameRoom CreateRoom(Session session, string name, string pwd, CreateRoomType type)
        {
            lock (m_Lock)
            {
                GameRoom room = new GameRoom();
                room.ID = m_nNextRoomID++;
                room.Name = name;
                room.Pwd = pwd ?? string.Empty;
                room.Type = type;
                room.HostID = session.Role.RoleID;
                m_Rooms[room.ID] = room;
                Seat(room, session, RoleRoomType.Dancer, 0).State = RoleRoomState.Ready;
                return room;
            }
        }

        public GameRoom FindRoom(uint roomID)
        {
            lock (m_Lock)
            {
                GameRoom room;
                m_Rooms.TryGetValue(roomID, out room);
                return room;
            }
        }

        RoomMember Seat(GameRoom room, Session session, RoleRoomType type, int pos)
        {
            RoomMember m = new RoomMember();
            m.Session = session;
            m.Role = session.Role;
            m.Type = type;
            m.Pos = (byte)pos;
            if (type == RoleRoomType.Dancer && room.DanceMode == RoomDanceMode.TEAM)
            {
                m.Team = pos % 2 == 0 ? RoomTeamColor.RED : RoomTeamColor.BLUE;
            }
            room.SeatsOf(type)[pos] = m;
            session.Role.Room = room;
            return m;
        }

        /// <summary>
        /// Seats the session's role (a spectator when asked or when the dancer seats are taken); null, and the
        /// error key, when it can't enter. Those already in learn of it.
        /// </summary>
        public RoomMember EnterRoom(Session session, GameRoom room, bool audience, out string error)
        {
            lock (m_Lock)
            {
                error = null;
                if (room.Playing)
                {
                    error = RoomPlaying;
                    return null;
                }
                RoleRoomType type = audience ? RoleRoomType.Audience : RoleRoomType.Dancer;
                int pos = room.FreeSeat(type);
                if (pos < 0 && !audience)
                {
                    type = RoleRoomType.Audience;
                    pos = room.FreeSeat(type);
                }
                if (pos < 0)
                {
                    error = RoomFull;
                    return null;
                }
                RoomMember m = Seat(room, session, type, pos);
                Reply enter = new Reply(GameMsgType.MSG_S2C_EnterPlayer);
                room.EncodeMember(enter.Body, m);
                room.SendAll(enter, m);
                return m;
            }
        }

        /// <summary>
        /// The member leaves its room (kicked by the host's role id, else by its own will): it is told where it
        /// goes, the others learn of it and of the new host; an empty room goes away.
        /// </summary>
        public void QuitRoom(RoomMember m, RoomQuitType quitType, RoomQuitTo quitTo, uint kickerID)
        {
            lock (m_Lock)
            {
                GameRoom room = m.Role.Room;
                if (room == null)
                {
                    return;
                }
                room.SeatsOf(m.Type)[m.Pos] = null;
                m.Role.Room = null;
                Reply quit = new Reply(GameMsgType.MSG_S2C_QuitRoomSuc);
                quit.Body.PutByte((byte)quitType);
                quit.Body.PutByte((byte)quitTo);
                quit.Body.PutUInt(kickerID);
                m.Session.Send(quit);
                List<RoomMember> left = room.Members();
                if (left.Count == 0)
                {
                    m_Rooms.Remove(room.ID);
                    return;
                }
                RoomMember host = null;
                if (room.HostID == m.Role.RoleID)
                {
                    host = left[0];
                    room.HostID = host.Role.RoleID;
                    host.State = RoleRoomState.Ready;
                }
                Reply other = new Reply(GameMsgType.MSG_S2C_QuitPlayer);
                other.Body.PutByte((byte)m.Type);
                other.Body.PutByte(m.Pos);
                other.Body.PutByte((byte)(host != null ? host.Type : RoleRoomType.Null));
                other.Body.PutByte(host != null ? host.Pos : (byte)0);
                other.Body.PutByte((byte)(host != null ? host.State : RoleRoomState.None));
                other.Body.PutPerfixString(room.Pwd);
                room.SendAll(other);
                if (room.Playing)
                {
                    CheckMatch(room);
                }
            }
        }

        /// <summary>
        /// A connection that closes leaves its room and the match queue.
        /// </summary>
        void LeaveRoom(Session session)
        {
            lock (m_Lock)
            {
                m_MatchQueue.Remove(session);
                if (session.Role != null && session.Role.Room != null)
                {
                    RoomMember m = session.Role.Room.Find(session.Role.RoleID);
                    if (m != null && m.Session == session)
                    {
                        QuitRoom(m, RoomQuitType.Logout, RoomQuitTo.World, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Queues the session for an automatic match of that mode (None: any); with another role waiting for the
        /// same mode, both are put in a new room that starts the song at once. The rooms of those waiting for
        /// any mode play the first mode that has a stage.
        /// </summary>
        public void ApplyMatch(Session session, SongMode mode)
        {
            lock (m_Lock)
            {
                Session other = null;
                foreach (KeyValuePair<Session, SongMode> waiting in m_MatchQueue)
                {
                    if (waiting.Key != session && (waiting.Value == mode || waiting.Value == SongMode.None || mode == SongMode.None))
                    {
                        other = waiting.Key;
                        if (mode == SongMode.None)
                        {
                            mode = waiting.Value;
                        }
                        break;
                    }
                }
                if (other == null)
                {
                    m_MatchQueue[session] = mode;
                    return;
                }
                m_MatchQueue.Remove(other);
                GameRoom room = CreateRoom(other, string.Empty, string.Empty, CreateRoomType.Normal);
                Seat(room, session, RoleRoomType.Dancer, 1).State = RoleRoomState.Ready;
                room.Music = MusicBoard.FirstSong();
                room.Mode = mode != SongMode.None ? mode : MusicBoard.FirstMode();
                room.Level = SongLevel.Easy;
                room.Playing = true;
                room.CheckKey = room.ID + "_" + room.Music;
                byte[] stage = MusicBoard.Stage(room.Mode);
                foreach (RoomMember m in room.Members())
                {
                    m.ClearMatch();
                    Reply prepare = new Reply(GameMsgType.MSG_S2C_PrepareMatch);
                    room.Encode(prepare.Body, m);
                    EncodeSong(prepare.Body, room, stage);
                    m.Session.Send(prepare);
                }
            }
        }

        public void CancelMatch(Session session)
        {
            lock (m_Lock)
            {
                m_MatchQueue.Remove(session);
            }
        }

        static void EncodeSong(NetWriteBuffer w, GameRoom room, byte[] stage)
        {
            w.PutByte(room.Scene);
            w.PutUShort(room.Music);
            w.PutByte((byte)room.Mode);
            w.PutByte((byte)room.Level);
            w.PutPerfixString(room.CheckKey);
            w.PutUShort((ushort)stage.Length);
            w.PutBytes(stage);
        }

        /// <summary>
        /// The host starts the song: each member loads the stage of the song's mode and tells when it has; the
        /// match begins when all have (StartRoomSuc). The error key when it can't start.
        /// </summary>
        public string StartMatch(GameRoom room)
        {
            lock (m_Lock)
            {
                foreach (RoomMember d in room.Dancers)
                {
                    if (d != null && d.Role.RoleID != room.HostID && d.State != RoleRoomState.Ready)
                    {
                        return RoomNotReady;
                    }
                }
                if (room.Music == 0 || room.Mode == SongMode.None)
                {
                    return RoomNoMusic;
                }
                byte[] stage = MusicBoard.Stage(room.Mode);
                room.Playing = true;
                room.CheckKey = room.ID + "_" + room.Music;
                Reply prepare = new Reply(GameMsgType.MSG_S2C_PrepareRoom);
                EncodeSong(prepare.Body, room, stage);
                prepare.Body.PutUShort(0);
                foreach (RoomMember m in room.Members())
                {
                    m.ClearMatch();
                    if (m.Type == RoleRoomType.Dancer)
                    {
                        m.State = RoleRoomState.Start;
                    }
                }
                room.SendAll(prepare);
                return null;
            }
        }

        /// <summary>
        /// A member's load is done; the match begins when every member's is.
        /// </summary>
        public void MatchLoaded(RoomMember m)
        {
            lock (m_Lock)
            {
                GameRoom room = m.Role.Room;
                if (room == null || !room.Playing || m.Loaded)
                {
                    return;
                }
                m.Loaded = true;
                if (room.Members().TrueForAll(x => x.Loaded))
                {
                    room.SendAll(new Reply(GameMsgType.MSG_S2C_StartRoomSuc));
                }
            }
        }

        /// <summary>
        /// A dancer's round: its mark is added and its beats counted by rank, the others are told.
        /// </summary>
        public void ReportRoundMark(RoomMember m, byte round, byte keyRank, uint mark, List<byte> ranks)
        {
            lock (m_Lock)
            {
                GameRoom room = m.Role.Room;
                if (room == null || !room.Playing || m.Type != RoleRoomType.Dancer)
                {
                    return;
                }
                m.Mark += mark;
                foreach (byte rank in ranks)
                {
                    if (rank < m.Ranks.Length)
                    {
                        m.Ranks[rank]++;
                    }
                    m.Combo = rank >= (byte)BeatResultRank.Bad ? m.Combo + 1 : 0;
                    m.MaxCombo = Math.Max(m.MaxCombo, m.Combo);
                }
                Reply sync = new Reply(GameMsgType.MSG_S2C_SyncRoundMark);
                sync.Body.PutByte(m.Pos);
                sync.Body.PutByte(round);
                sync.Body.PutUInt(mark);
                sync.Body.PutUShort((ushort)m.Combo);
                sync.Body.PutByte(keyRank);
                room.SendAll(sync, m);
            }
        }

        public void ReportEffectChange(RoomMember m, byte round, uint mark, int combo)
        {
            lock (m_Lock)
            {
                GameRoom room = m.Role.Room;
                if (room == null || !room.Playing)
                {
                    return;
                }
                Reply sync = new Reply(GameMsgType.MSG_S2C_SyncEffectState);
                sync.Body.PutByte(m.Pos);
                sync.Body.PutByte(round);
                sync.Body.PutUInt(mark);
                sync.Body.PutUShort((ushort)combo);
                room.SendAll(sync, m);
            }
        }

        public void EndMatch(RoomMember m)
        {
            lock (m_Lock)
            {
                GameRoom room = m.Role.Room;
                if (room == null || !room.Playing)
                {
                    return;
                }
                m.Ended = true;
                CheckMatch(room);
            }
        }

        /// <summary>
        /// When every dancer has ended the song, ranks them.
        /// </summary>
        void CheckMatch(GameRoom room)
        {
            foreach (RoomMember d in room.Dancers)
            {
                if (d != null && !d.Ended)
                {
                    return;
                }
            }
            if (EndLanternStage(room) || StartHeartBeatSelect(room))
            {
                return;
            }
            EndMatch(room);
        }

        /// <summary>
        /// The grade of a dancer's beats: the share of perfect (whole), cool (0.8), good (0.5) and bad (0.2) beats.
        /// </summary>
        public static RoomDanceGrade Grade(ushort[] ranks)
        {
            int total = 0;
            for (int i = (int)BeatResultRank.Miss; i < ranks.Length; ++i)
            {
                total += ranks[i];
            }
            if (total == 0)
            {
                return RoomDanceGrade.D;
            }
            float share = (ranks[(int)BeatResultRank.Perfect] + 0.8f * ranks[(int)BeatResultRank.Cool] + 0.5f * ranks[(int)BeatResultRank.Good] + 0.2f * ranks[(int)BeatResultRank.Bad]) / total;
            if (share >= 0.95f)
            {
                return RoomDanceGrade.SS;
            }
            if (share >= 0.85f)
            {
                return RoomDanceGrade.S;
            }
            if (share >= 0.7f)
            {
                return RoomDanceGrade.A;
            }
            if (share >= 0.5f)
            {
                return RoomDanceGrade.B;
            }
            return share >= 0.3f ? RoomDanceGrade.C : RoomDanceGrade.D;
        }

        /// <summary>
        /// The dancers ranked by their marks (a tie shares the place); each gets 20 experience and 10 gold for
        /// each dancer it beat or tied, and 10 of each for dancing, which it is told as its reward (the Experience and
        /// Gold items of ItemData). All learn the results and the room waits for its next song, every guest not ready.
        /// </summary>
        void EndMatch(GameRoom room)
        {
            byte[] place = new byte[GameRoom.Seats];
            byte[] grade = new byte[GameRoom.Seats];
            uint[] mark = new uint[GameRoom.Seats];
            uint[] exp = new uint[GameRoom.Seats];
            uint[] money = new uint[GameRoom.Seats];
            ushort[][] ranks = new ushort[(int)BeatResultRank.MAX][];
            for (int r = 0; r < ranks.Length; ++r)
            {
                ranks[r] = new ushort[GameRoom.Seats];
            }
            ushort[] combo = new ushort[GameRoom.Seats];
            uint[] teamMark = new uint[(int)RoomTeamColor.MAX];
            int dancers = 0;
            foreach (RoomMember d in room.Dancers)
            {
                if (d != null)
                {
                    dancers++;
                }
            }
            foreach (RoomMember d in room.Dancers)
            {
                if (d == null)
                {
                    continue;
                }
                int beaten = 0;
                foreach (RoomMember o in room.Dancers)
                {
                    if (o != null && o.Mark > d.Mark)
                    {
                        place[d.Pos]++;
                    }
                    else if (o != null && o != d)
                    {
                        beaten++;
                    }
                }
                place[d.Pos]++;
                grade[d.Pos] = (byte)Grade(d.Ranks);
                mark[d.Pos] = d.Mark;
                exp[d.Pos] = (uint)(10 + 20 * beaten);
                money[d.Pos] = (uint)(10 + 10 * beaten);
                for (int r = 0; r < ranks.Length; ++r)
                {
                    ranks[r][d.Pos] = d.Ranks[r];
                }
                combo[d.Pos] = (ushort)d.MaxCombo;
                teamMark[(int)d.Team] += d.Mark;
            }
            Reply end = new Reply(GameMsgType.MSG_S2C_EndRoomSuc);
            NetWriteBuffer w = end.Body;
            w.PutUShort(GameRoom.Seats);
            w.PutBytes(place);
            w.PutUShort(GameRoom.Seats);
            w.PutBytes(grade);
            PutUInts(w, mark);
            PutUInts(w, exp);
            foreach (BeatResultRank r in new BeatResultRank[] { BeatResultRank.Perfect, BeatResultRank.Cool, BeatResultRank.Good, BeatResultRank.Bad, BeatResultRank.Miss })
            {
                PutUShorts(w, ranks[(int)r]);
            }
            PutUShorts(w, combo);
            PutUInts(w, teamMark);
            PutHeartBeatMarks(w, room);
            ChallengeMatchEnding(room);
            room.Playing = false;
            foreach (RoomMember m in room.Members())
            {
                m.Loaded = false;
                if (m.Type == RoleRoomType.Dancer)
                {
                    m.State = m.Role.RoleID == room.HostID ? RoleRoomState.Ready : RoleRoomState.Wait;
                }
            }
            foreach (RoomMember d in room.Dancers)
            {
                if (d != null)
                {
                    Reply reward = new Reply(GameMsgType.MSG_S2C_RoomReward);
                    new Reward(0, 0, 30004, exp[d.Pos], 30001, money[d.Pos]).PutItems(reward.Body);
                    d.Session.Send(reward);
                }
            }
            room.SendAll(end);
            foreach (RoomMember d in room.Dancers)
            {
                if (d != null)
                {
                    d.Session.AddExp(exp[d.Pos]);
                    d.Session.ChangeMoney(Money_Type.GoldCoin, (int)money[d.Pos]);
                    Log.Write(d.Role.Name + " placed " + place[d.Pos] + " with " + d.Mark + ", got " + exp[d.Pos] + " experience and " + money[d.Pos] + " gold");
                }
            }
            OfferHeartBeatFriends(room);
        }

        static void PutUInts(NetWriteBuffer w, uint[] values)
        {
            w.PutUShort((ushort)values.Length);
            foreach (uint v in values)
            {
                w.PutUInt(v);
            }
        }

        static void PutUShorts(NetWriteBuffer w, ushort[] values)
        {
            w.PutUShort((ushort)values.Length);
            foreach (ushort v in values)
            {
                w.PutUShort(v);
            }
        }
    }

    /// <summary>
    /// The songs of res/Data/Music.txt (the music board sent at login) and the stage of each mode,
    /// res/Data/Stage/ModeN.txt (N a SongMode), as the client's stage infos read them.
    /// </summary>
    public static class MusicBoard
    {
        static readonly List<string[]> s_Songs = new List<string[]>(Tables.Rows("Music.txt"));

        /// <summary>
        /// The board as CMusicInfoManager.LoadBoard reads it.
        /// </summary>
        public static byte[] Board()
        {
            NetWriteBuffer w = new NetWriteBuffer();
            w.PutUShort((ushort)s_Songs.Count);
            foreach (string[] row in s_Songs)
            {
                w.PutUShort(ushort.Parse(row[0]));
                for (int i = 1; i <= 4; ++i)
                {
                    w.PutPerfixString(i < row.Length ? row[i] : string.Empty);
                }
            }
            return w.ToArray();
        }

        public static bool HasSong(ushort music)
        {
            return s_Songs.Exists(row => row[0] == music.ToString());
        }

        public static ushort FirstSong()
        {
            return ushort.Parse(s_Songs[0][0]);
        }

        public static SongMode FirstMode()
        {
            for (SongMode mode = SongMode.Taiko; mode < SongMode.Max; ++mode)
            {
                if (HasStage(mode))
                {
                    return mode;
                }
            }
            return SongMode.None;
        }

        static string StagePath(SongMode mode)
        {
            return Path.Combine(Application.dataPath, "Data", "Stage", "Mode" + (int)mode + ".txt");
        }

        public static bool HasStage(SongMode mode)
        {
            return File.Exists(StagePath(mode));
        }

        public static byte[] Stage(SongMode mode)
        {
            return HasStage(mode) ? File.ReadAllBytes(StagePath(mode)) : new byte[0];
        }
    }

    public partial class Session
    {
        /// <summary>
        /// The role's items as the login sends them (a room sends them for each of its players).
        /// </summary>
        public static byte[] RoleItems(Role role)
        {
            return Items(role);
        }

        static partial void AddRoomRequests()
        {
            Add(GameMsgType.MSG_C2S_EnterLobby, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_EnterLobby), (s, m) => { });
            Add(GameMsgType.MSG_C2S_ExitLobby, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_ExitLobby), (s, m) => { });
            Add(GameMsgType.MSG_C2S_GetRoomList, () => new GameMsg_C2S_GetRoomList(), (s, m) => s.OnGetRoomList((GameMsg_C2S_GetRoomList)m));
            Add(GameMsgType.MSG_C2S_CreateRoom, () => new GameMsg_C2S_CreateRoom(), (s, m) => s.OnCreateRoom((GameMsg_C2S_CreateRoom)m));
            Add(GameMsgType.MSG_C2S_TryEnterRoom, () => new GameMsg_C2S_EnterRoom(GameMsgType.MSG_C2S_TryEnterRoom), (s, m) => s.OnEnterRoom((GameMsg_C2S_EnterRoom)m));
            Add(GameMsgType.MSG_C2S_EnterRoom, () => new GameMsg_C2S_EnterRoom(GameMsgType.MSG_C2S_EnterRoom), (s, m) => s.OnEnterRoom((GameMsg_C2S_EnterRoom)m));
            Add(GameMsgType.MSG_C2S_ApplyMatch, () => new GameMsg_C2S_RoomBytes(GameMsgType.MSG_C2S_ApplyMatch, 1), (s, m) => s.OnApplyMatch((SongMode)((GameMsg_C2S_RoomBytes)m).m_Bytes[0]));
            Add(GameMsgType.MSG_C2S_CancelMatch, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_CancelMatch), (s, m) => s.m_World.CancelMatch(s));
            Add(GameMsgType.MSG_C2S_QuitRoom, () => new GameMsg_C2S_RoomBytes(GameMsgType.MSG_C2S_QuitRoom, 1), (s, m) => s.OnQuitRoom((RoomQuitTo)((GameMsg_C2S_RoomBytes)m).m_Bytes[0]));
            Add(GameMsgType.MSG_C2S_ChangeRoleRoomState, () => new GameMsg_C2S_RoomBytes(GameMsgType.MSG_C2S_ChangeRoleRoomState, 2), (s, m) => s.OnChangeRoleRoomState((RoleRoomState)((GameMsg_C2S_RoomBytes)m).m_Bytes[1]));
            Add(GameMsgType.MSG_C2S_ChangeRoleRoomType, () => new GameMsg_C2S_RoomBytes(GameMsgType.MSG_C2S_ChangeRoleRoomType, 1), (s, m) => s.OnChangeRoleRoomType((RoleRoomType)((GameMsg_C2S_RoomBytes)m).m_Bytes[0]));
            Add(GameMsgType.MSG_C2S_ChangeRoomPosState, () => new GameMsg_C2S_RoomBytes(GameMsgType.MSG_C2S_ChangeRoomPosState, 3), (s, m) => s.OnChangeRoomPosState(((GameMsg_C2S_RoomBytes)m).m_Bytes));
            Add(GameMsgType.MSG_C2S_KickPlayer, () => new GameMsg_C2S_RoomBytes(GameMsgType.MSG_C2S_KickPlayer, 2), (s, m) => s.OnKickPlayer(((GameMsg_C2S_RoomBytes)m).m_Bytes));
            Add(GameMsgType.MSG_C2S_PromoteRoomHost, () => new GameMsg_C2S_RoomBytes(GameMsgType.MSG_C2S_PromoteRoomHost, 2), (s, m) => s.OnPromoteRoomHost(((GameMsg_C2S_RoomBytes)m).m_Bytes));
            Add(GameMsgType.MSG_C2S_SwitchRoomTeamMode, () => new GameMsg_C2S_RoomBytes(GameMsgType.MSG_C2S_SwitchRoomTeamMode, 2), (s, m) => s.OnSwitchRoomTeamMode(((GameMsg_C2S_RoomBytes)m).m_Bytes));
            Add(GameMsgType.MSG_C2S_JoinRoomTeam, () => new GameMsg_C2S_RoomBytes(GameMsgType.MSG_C2S_JoinRoomTeam, 1), (s, m) => s.OnJoinRoomTeam((RoomTeamColor)((GameMsg_C2S_RoomBytes)m).m_Bytes[0]));
            Add(GameMsgType.MSG_C2S_ChangeMusicInfo, () => new GameMsg_C2S_ChangeMusicInfo(), (s, m) => s.OnChangeMusicInfo((GameMsg_C2S_ChangeMusicInfo)m));
            Add(GameMsgType.MSG_C2S_GetInviteeList, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_GetInviteeList), (s, m) => s.OnGetInviteeList());
            Add(GameMsgType.MSG_C2S_InvitePlayer, () => new GameMsg_C2S_InvitePlayer(), (s, m) => s.OnInvitePlayer((GameMsg_C2S_InvitePlayer)m));
            Add(GameMsgType.MSG_C2S_InviteeResponse, () => new GameMsg_C2S_InviteeResponse(), (s, m) => s.OnInviteeResponse((GameMsg_C2S_InviteeResponse)m));
            Add(GameMsgType.MSG_C2S_StartRoom, () => new GameMsg_C2S_RoomBytes(GameMsgType.MSG_C2S_StartRoom, 1), (s, m) => s.OnStartRoom());
            Add(GameMsgType.MSG_C2S_LoadingStartRoomProgress, () => new GameMsg_C2S_RoomBytes(GameMsgType.MSG_C2S_LoadingStartRoomProgress, 1), (s, m) => s.OnLoadingProgress(((GameMsg_C2S_RoomBytes)m).m_Bytes[0]));
            Add(GameMsgType.MSG_C2S_ReportRoundMark, () => new GameMsg_C2S_ReportRoundMark(), (s, m) => s.OnReportRoundMark((GameMsg_C2S_ReportRoundMark)m));
            Add(GameMsgType.MSG_C2S_ReportEffectChange, () => new GameMsg_C2S_ReportEffectChange(), (s, m) => s.OnReportEffectChange((GameMsg_C2S_ReportEffectChange)m));
            Add(GameMsgType.MSG_C2S_QuitMarkAward, () => new GameMsg_C2S_RoomBytes(GameMsgType.MSG_C2S_QuitMarkAward, 1), (s, m) => { });
            Add(GameMsgType.MSG_C2S_EndRoom, () => new GameMsg_C2S_RoomBytes(GameMsgType.MSG_C2S_EndRoom, 1), (s, m) => s.OnEndRoom());
        }

        /// <summary>
        /// The role's seat in its room, null when it is in none.
        /// </summary>
        RoomMember Member
        {
            get
            {
                Role role = Role;
                return role != null && role.Room != null ? role.Room.Find(role.RoleID) : null;
            }
        }

        void OnGetRoomList(GameMsg_C2S_GetRoomList request)
        {
            int total;
            List<GameRoom> rooms = m_World.FindRooms(request.m_bAll, (SongMode)request.m_nMode, out total, request.m_nPage);
            Reply reply = new Reply(GameMsgType.MSG_S2C_GetRoomListRes);
            reply.Body.PutByte(request.m_nPage);
            reply.Body.PutUShort((ushort)total);
            reply.Body.PutUShort((ushort)rooms.Count);
            foreach (GameRoom room in rooms)
            {
                reply.Body.PutUInt(room.ID);
                reply.Body.PutPerfixString(room.Name);
                reply.Body.PutBool(room.Pwd.Length > 0);
                reply.Body.PutByte((byte)room.Mode);
                reply.Body.PutBool(room.Playing);
                reply.Body.PutByte((byte)room.Members().Count);
            }
            Send(reply);
        }

        void SendRoom(GameMsgType type, RoomMember m)
        {
            Reply reply = new Reply(type);
            m.Role.Room.Encode(reply.Body, m);
            Send(reply);
        }

        void OnCreateRoom(GameMsg_C2S_CreateRoom request)
        {
            string error = Role == null || Role.Room != null ? World.RoomInRoom : (request.m_strRoomName.Trim().Length == 0 ? World.RoomEmptyName : null);
            if (error != null)
            {
                Send(new GameMsg_S2C_RoomError(GameMsgType.MSG_S2C_CreatingRoomFail, error));
                return;
            }
            GameRoom room = m_World.CreateRoom(this, request.m_strRoomName.Trim(), request.m_strRoomPwd, CreateRoomType.Normal);
            SendRoom(GameMsgType.MSG_S2C_CreateRoomSuc, Member);
            Log.Write(Role.Name + " created room " + room.ID + " (" + room.Name + ")");
        }

        /// <summary>
        /// A room with a password asks for it (TryEnterRoom); EnterRoom brings it.
        /// </summary>
        void OnEnterRoom(GameMsg_C2S_EnterRoom request)
        {
            GameRoom room = m_World.FindRoom(request.m_nRoomID);
            string error = Role == null || Role.Room != null ? World.RoomInRoom : (room == null ? World.RoomNotExist : null);
            if (error == null && room.Pwd.Length > 0)
            {
                if (request.m_strRoomPwd == null)
                {
                    Reply ask = new Reply(GameMsgType.MSG_S2C_RoomRequriePwd);
                    ask.Body.PutUInt(room.ID);
                    Send(ask);
                    return;
                }
                if (request.m_strRoomPwd != room.Pwd)
                {
                    error = World.RoomWrongPwd;
                }
            }
            EnterRoom(room, request.m_bAudience, error, GameMsgType.MSG_S2C_EnterRoomFail);
        }

        void EnterRoom(GameRoom room, bool audience, string error, GameMsgType failType)
        {
            RoomMember m = null;
            if (error == null)
            {
                m = m_World.EnterRoom(this, room, audience, out error);
            }
            if (error != null)
            {
                Send(new GameMsg_S2C_RoomError(failType, error));
                return;
            }
            SendRoom(GameMsgType.MSG_S2C_CreateRoomSuc, m);
            Log.Write(Role.Name + " entered room " + room.ID + " as " + m.Type + " " + m.Pos);
        }

        void OnApplyMatch(SongMode mode)
        {
            if (Role != null && Role.Room == null)
            {
                m_World.ApplyMatch(this, mode);
            }
        }

        void OnQuitRoom(RoomQuitTo quitTo)
        {
            RoomMember m = Member;
            if (m == null)
            {
                Send(new GameMsg_S2C_RoomError(GameMsgType.MSG_S2C_QuitRoomFail, World.RoomNotExist));
                return;
            }
            m_World.QuitRoom(m, RoomQuitType.Active, quitTo, 0);
        }

        /// <summary>
        /// A guest dancer gets ready or takes it back.
        /// </summary>
        void OnChangeRoleRoomState(RoleRoomState state)
        {
            RoomMember m = Member;
            if (m == null || m.Type != RoleRoomType.Dancer || m.Role.Room.Playing)
            {
                Send(new GameMsg_S2C_RoomError(GameMsgType.MSG_S2C_ChangeRoleRoomStateFail, World.RoomNotExist));
                return;
            }
            m.State = state == RoleRoomState.Ready ? RoleRoomState.Ready : RoleRoomState.Wait;
            m.Role.Room.SendAll(new GameMsg_S2C_RoomBytes(GameMsgType.MSG_S2C_ChangeRoleRoomStateSuc, (byte)m.Type, m.Pos, (byte)m.State));
        }

        /// <summary>
        /// To a free seat of the other kind (a dancer to the audience, or back).
        /// </summary>
        void OnChangeRoleRoomType(RoleRoomType type)
        {
            RoomMember m = Member;
            GameRoom room = m != null ? m.Role.Room : null;
            int pos = room != null && m.Type != type && !room.Playing ? room.FreeSeat(type) : -1;
            if (pos < 0)
            {
                Send(new GameMsg_S2C_RoomError(GameMsgType.MSG_S2C_ChangeRoleRoomTypeFail, World.RoomFull));
                return;
            }
            RoleRoomType srcType = m.Type;
            byte srcPos = m.Pos;
            room.SeatsOf(srcType)[srcPos] = null;
            room.SeatsOf(type)[pos] = m;
            m.Type = type;
            m.Pos = (byte)pos;
            m.State = m.Role.RoleID == room.HostID ? RoleRoomState.Ready : RoleRoomState.Wait;
            m.Team = type == RoleRoomType.Dancer && room.DanceMode == RoomDanceMode.TEAM ? RoomTeamColor.RED : RoomTeamColor.NONE;
            room.SendAll(new GameMsg_S2C_RoomBytes(GameMsgType.MSG_S2C_ChangeRoleRoomTypeSuc, (byte)srcType, srcPos, (byte)type, m.Pos, (byte)m.State, (byte)m.Team));
        }

        bool IsHost(out RoomMember m, GameMsgType failType)
        {
            m = Member;
            if (m != null && m.Role.RoleID == m.Role.Room.HostID)
            {
                return true;
            }
            Send(new GameMsg_S2C_RoomError(failType, World.RoomNotHost));
            return false;
        }

        /// <summary>
        /// The host opens or closes an empty seat.
        /// </summary>
        void OnChangeRoomPosState(byte[] seat)
        {
            RoomMember m;
            if (!IsHost(out m, GameMsgType.MSG_S2C_ChangeRoomPosStateFail))
            {
                return;
            }
            GameRoom room = m.Role.Room;
            RoleRoomType type = (RoleRoomType)seat[0];
            if (seat[1] >= GameRoom.Seats || room.SeatsOf(type)[seat[1]] != null)
            {
                Send(new GameMsg_S2C_RoomError(GameMsgType.MSG_S2C_ChangeRoomPosStateFail, World.RoomFull));
                return;
            }
            room.SeatStates(type)[seat[1]] = (RoomPosState)seat[2];
            room.SendAll(new GameMsg_S2C_RoomBytes(GameMsgType.MSG_S2C_ChangeRoomPosStateSuc, seat));
        }

        /// <summary>
        /// The host sends a player of the room out (to the lobby, told who did it).
        /// </summary>
        void OnKickPlayer(byte[] seat)
        {
            RoomMember host;
            if (!IsHost(out host, GameMsgType.MSG_S2C_KickPlayerFail))
            {
                return;
            }
            RoomMember m = seat[1] < GameRoom.Seats ? host.Role.Room.SeatsOf((RoleRoomType)seat[0])[seat[1]] : null;
            if (m == null || m == host || host.Role.Room.Playing)
            {
                Send(new GameMsg_S2C_RoomError(GameMsgType.MSG_S2C_KickPlayerFail, World.RoomNotExist));
                return;
            }
            m_World.QuitRoom(m, RoomQuitType.HostKick, RoomQuitTo.Lobby, host.Role.RoleID);
            Log.Write(host.Role.Name + " sent " + m.Role.Name + " out of room " + host.Role.Room.ID);
        }

        void OnPromoteRoomHost(byte[] seat)
        {
            RoomMember host;
            if (!IsHost(out host, GameMsgType.MSG_S2C_PromoteRoomHostFail))
            {
                return;
            }
            GameRoom room = host.Role.Room;
            RoomMember m = seat[1] < GameRoom.Seats ? room.SeatsOf((RoleRoomType)seat[0])[seat[1]] : null;
            if (m == null || m == host)
            {
                Send(new GameMsg_S2C_RoomError(GameMsgType.MSG_S2C_PromoteRoomHostFail, World.RoomNotExist));
                return;
            }
            room.HostID = m.Role.RoleID;
            m.State = RoleRoomState.Ready;
            host.State = RoleRoomState.Wait;
            Reply reply = new Reply(GameMsgType.MSG_S2C_PromoteRoomHostSuc);
            foreach (RoomMember x in new RoomMember[] { m, host })
            {
                reply.Body.PutByte((byte)x.Type);
                reply.Body.PutByte(x.Pos);
                reply.Body.PutByte((byte)x.State);
            }
            reply.Body.PutPerfixString(room.Pwd);
            room.SendAll(reply);
        }

        /// <summary>
        /// The host makes the room dance alone or in teams (the host's team given); every dancer's team follows
        /// (in teams: red and blue by seat, the host in its own).
        /// </summary>
        void OnSwitchRoomTeamMode(byte[] mode)
        {
            RoomMember host;
            if (!IsHost(out host, GameMsgType.MSG_S2C_SwitchRoomTeamModeFail))
            {
                return;
            }
            GameRoom room = host.Role.Room;
            room.DanceMode = (RoomDanceMode)mode[0];
            Reply whole = new Reply(GameMsgType.MSG_S2C_UpdateWholeRoomTeamInfo);
            whole.Body.PutByte((byte)room.DanceMode);
            List<RoomMember> dancers = new List<RoomMember>(room.Dancers).FindAll(d => d != null);
            whole.Body.PutUShort((ushort)dancers.Count);
            foreach (RoomMember d in dancers)
            {
                d.Team = room.DanceMode == RoomDanceMode.SINGLE ? RoomTeamColor.NONE : (d == host ? (RoomTeamColor)mode[1] : (d.Pos % 2 == 0 ? RoomTeamColor.RED : RoomTeamColor.BLUE));
                whole.Body.PutUInt(d.Role.RoleID);
                whole.Body.PutByte((byte)d.Team);
            }
            Send(new GameMsg_S2C_RoomBytes(GameMsgType.MSG_S2C_SwitchRoomTeamModeSuc, mode[0]));
            room.SendAll(whole);
        }

        void OnJoinRoomTeam(RoomTeamColor team)
        {
            RoomMember m = Member;
            if (m == null || m.Type != RoleRoomType.Dancer || m.Role.Room.DanceMode != RoomDanceMode.TEAM || team == RoomTeamColor.NONE || team >= RoomTeamColor.MAX)
            {
                Send(new GameMsg_S2C_RoomBytes(GameMsgType.MSG_S2C_JoinRoomTeamFail, 3));
                return;
            }
            m.Team = team;
            Send(new GameMsg_S2C_RoomBytes(GameMsgType.MSG_S2C_JoinRoomTeamSuc, (byte)team));
            Reply update = new Reply(GameMsgType.MSG_S2C_UpdateRoleRoomTeamInfo);
            update.Body.PutUInt(m.Role.RoleID);
            update.Body.PutByte((byte)team);
            m.Role.Room.SendAll(update, m);
        }

        /// <summary>
        /// The host chooses a song of the board, its mode and level.
        /// </summary>
        void OnChangeMusicInfo(GameMsg_C2S_ChangeMusicInfo request)
        {
            RoomMember host;
            if (!IsHost(out host, GameMsgType.MSG_S2C_ChangeMusicInfoFail))
            {
                return;
            }
            if (!MusicBoard.HasSong(request.m_nMusic) || !MusicBoard.HasStage((SongMode)request.m_nMode))
            {
                Send(new GameMsg_S2C_RoomError(GameMsgType.MSG_S2C_ChangeMusicInfoFail, World.RoomNoMusic));
                return;
            }
            GameRoom room = host.Role.Room;
            room.Scene = request.m_nScene;
            room.Music = request.m_nMusic;
            room.Mode = (SongMode)request.m_nMode;
            room.Level = (SongLevel)request.m_nLevel;
            Reply reply = new Reply(GameMsgType.MSG_S2C_ChangeMusicInfoSuc);
            reply.Body.PutByte(room.Scene);
            reply.Body.PutUShort(room.Music);
            reply.Body.PutByte((byte)room.Mode);
            reply.Body.PutByte((byte)room.Level);
            room.SendAll(reply);
        }

        /// <summary>
        /// The roles on line in no room, to invite.
        /// </summary>
        void OnGetInviteeList()
        {
            Reply reply = new Reply(GameMsgType.MSG_S2C_GetInviteeListSuc);
            List<Session> sessions = m_World.OnlineSessions().FindAll(s => s != this && s.Role != null && s.Role.Room == null);
            reply.Body.PutUShort((ushort)sessions.Count);
            foreach (Session s in sessions)
            {
                reply.Body.PutUInt(s.Role.RoleID);
                reply.Body.PutPerfixString(s.Role.Name);
                reply.Body.PutUShort(s.Role.Level);
                reply.Body.PutByte(s.Role.Sex);
                s.Role.PutVip(reply.Body);
            }
            Send(reply);
        }

        /// <summary>
        /// Each invited role on line and in no room gets the invitation; none such is refused.
        /// </summary>
        void OnInvitePlayer(GameMsg_C2S_InvitePlayer request)
        {
            RoomMember m = Member;
            int invited = 0;
            foreach (uint roleID in request.m_RoleIDs)
            {
                Session s = m_World.FindSession(roleID);
                if (m != null && s != null && s.Role.Room == null)
                {
                    Reply notice = new Reply(GameMsgType.MSG_S2C_InviteeNotice);
                    notice.Body.PutUInt(m.Role.RoleID);
                    notice.Body.PutPerfixString(m.Role.Name);
                    m.Role.PutVip(notice.Body);
                    notice.Body.PutUInt(m.Role.Room.ID);
                    notice.Body.PutByte((byte)m.Role.Room.Mode);
                    s.Send(notice);
                    invited++;
                }
            }
            if (invited == 0)
            {
                Send(new GameMsg_S2C_RoomError(GameMsgType.MSG_S2C_InvitePlayerFail, World.RoomNoInvitee));
                return;
            }
            Send(new Reply(GameMsgType.MSG_S2C_InvitePlayerSuc));
        }

        void OnInviteeResponse(GameMsg_C2S_InviteeResponse request)
        {
            if (!request.m_bAccept)
            {
                return;
            }
            GameRoom room = m_World.FindRoom(request.m_nRoomID);
            string error = Role == null || Role.Room != null ? World.RoomInRoom : (room == null ? World.RoomNotExist : null);
            EnterRoom(room, false, error, GameMsgType.MSG_S2C_InviteeFail);
        }

        void OnStartRoom()
        {
            RoomMember host;
            if (!IsHost(out host, GameMsgType.MSG_S2C_StartRoomFail))
            {
                return;
            }
            string error = m_World.StartMatch(host.Role.Room);
            if (error != null)
            {
                Send(new GameMsg_S2C_RoomError(GameMsgType.MSG_S2C_StartRoomFail, error));
                return;
            }
            Log.Write(host.Role.Name + " started room " + host.Role.Room.ID + ": song " + host.Role.Room.Music + ", mode " + host.Role.Room.Mode);
        }

        void OnLoadingProgress(byte rate)
        {
            RoomMember m = Member;
            if (m != null && rate >= 100)
            {
                m_World.MatchLoaded(m);
            }
        }

        void OnReportRoundMark(GameMsg_C2S_ReportRoundMark request)
        {
            RoomMember m = Member;
            if (m != null)
            {
                m_World.ReportRoundMark(m, request.m_nRound, request.m_nKeyRank, request.m_nMark, request.m_Ranks);
            }
        }

        void OnReportEffectChange(GameMsg_C2S_ReportEffectChange request)
        {
            RoomMember m = Member;
            if (m != null)
            {
                m_World.ReportEffectChange(m, request.m_nRound, request.m_nMark, request.m_nComboCount);
            }
        }

        void OnEndRoom()
        {
            RoomMember m = Member;
            if (m != null)
            {
                m_World.EndMatch(m);
            }
        }
    }
}
