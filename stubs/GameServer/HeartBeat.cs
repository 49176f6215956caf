// Stand-in of the game server: the heart-beat part of a match. When every dancer of a heart-beat room has ended
// the song, each chooses a partner of the other sex (select time, SelectTime seconds at most); then the dancers
// are put in two teams, those who chose each other together, the team marks are sent and the room ends its match;
// two who chose each other are each offered the other as a friend.
using System.Collections.Generic;
using System.Threading;
using LoveDance.Client.Common;
using LoveDance.Client.Network;

namespace GameServer
{
    /// <summary>
    /// A heart-beat team: its members (two who chose each other first) and its marks.
    /// </summary>
    public class HeartBeatGroup
    {
        public byte ID;
        public bool EachOther;
        public readonly List<RoomMember> Members = new List<RoomMember>();

        /// <summary>
        /// The team's mark: its members' marks.
        /// </summary>
        public int Mark
        {
            get
            {
                int mark = 0;
                Members.ForEach(m => mark += (int)m.Mark);
                return mark;
            }
        }

        /// <summary>
        /// The team's heart points: its members' perfect beats, doubled for two who chose each other.
        /// </summary>
        public int HeartPoints
        {
            get
            {
                int points = 0;
                Members.ForEach(m => points += m.Ranks[(int)BeatResultRank.Perfect]);
                return EachOther ? points * 2 : points;
            }
        }
    }

    public partial class World
    {
        public const int HeartBeatSelectTime = 10;

        /// <summary>
        /// The heart-beat rooms whose dancers choose: each dancer's choice (0 while it has none), and those whose
        /// select time runs (every dancer has ended the song).
        /// </summary>
        private readonly Dictionary<GameRoom, Dictionary<uint, uint>> m_HeartBeatChoices = new Dictionary<GameRoom, Dictionary<uint, uint>>();
        private readonly HashSet<GameRoom> m_HeartBeatSelecting = new HashSet<GameRoom>();
        private readonly Dictionary<GameRoom, List<HeartBeatGroup>> m_HeartBeatTeams = new Dictionary<GameRoom, List<HeartBeatGroup>>();

        /// <summary>
        /// A heart-beat room whose dancers have all ended the song opens its select time (true); the match ends
        /// when every dancer has chosen or the time is up. Under the lock.
        /// </summary>
        bool StartHeartBeatSelect(GameRoom room)
        {
            if (room.Mode != SongMode.HeartBeat || m_HeartBeatTeams.ContainsKey(room))
            {
                return false;
            }
            if (!HeartBeatChoices(room).ContainsValue(0))
            {
                EndHeartBeatSelect(room);
            }
            else if (m_HeartBeatSelecting.Add(room))
            {
                Timer timer = null;
                timer = new Timer(delegate
                {
                    timer.Dispose();
                    lock (m_Lock)
                    {
                        EndHeartBeatSelect(room);
                    }
                }, null, HeartBeatSelectTime * 1000, Timeout.Infinite);
            }
            return true;
        }

        /// <summary>
        /// Each dancer's choice, made when the first dancer chooses. Under the lock.
        /// </summary>
        Dictionary<uint, uint> HeartBeatChoices(GameRoom room)
        {
            Dictionary<uint, uint> choices;
            if (!m_HeartBeatChoices.TryGetValue(room, out choices))
            {
                choices = new Dictionary<uint, uint>();
                foreach (RoomMember d in room.Dancers)
                {
                    if (d != null)
                    {
                        choices[d.Role.RoleID] = 0;
                    }
                }
                m_HeartBeatChoices[room] = choices;
            }
            return choices;
        }

        /// <summary>
        /// A dancer's choice of partner once it has ended the song, a dancer of the other sex in its heart-beat
        /// room; the last choice in select time ends it.
        /// </summary>
        public void SelectPartner(RoomMember m, uint partnerID)
        {
            lock (m_Lock)
            {
                GameRoom room = m.Role.Room;
                RoomMember partner = room != null ? room.Find(partnerID) : null;
                if (room == null || room.Mode != SongMode.HeartBeat || !room.Playing || !m.Ended || m_HeartBeatTeams.ContainsKey(room)
                    || partner == null || partner.Type != RoleRoomType.Dancer || partner.Role.Sex == m.Role.Sex)
                {
                    return;
                }
                Dictionary<uint, uint> choices = HeartBeatChoices(room);
                choices[m.Role.RoleID] = partnerID;
                if (!choices.ContainsValue(0) && m_HeartBeatSelecting.Contains(room))
                {
                    EndHeartBeatSelect(room);
                }
            }
        }

        /// <summary>
        /// Makes the teams and sends them with their marks, then ends the match. Under the lock.
        /// </summary>
        void EndHeartBeatSelect(GameRoom room)
        {
            Dictionary<uint, uint> choices;
            if (!m_HeartBeatChoices.TryGetValue(room, out choices))
            {
                return;
            }
            m_HeartBeatChoices.Remove(room);
            m_HeartBeatSelecting.Remove(room);
            List<HeartBeatGroup> teams = HeartBeatTeams(room, choices);
            m_HeartBeatTeams[room] = teams;
            Reply teamInfo = new Reply(GameMsgType.MSG_S2C_EndToSelectPartner);
            teamInfo.Body.PutUShort((ushort)teams.Count);
            foreach (HeartBeatGroup team in teams)
            {
                teamInfo.Body.PutByte(team.ID);
                teamInfo.Body.PutBool(team.EachOther);
                teamInfo.Body.PutUShort((ushort)team.Members.Count);
                team.Members.ForEach(member => teamInfo.Body.PutUInt(member.Role.RoleID));
            }
            room.SendAll(teamInfo);
            Reply marks = new Reply(GameMsgType.MSG_S2C_UpdateHeartBeatMark);
            PutHeartBeatMarks(marks.Body, room);
            room.SendAll(marks);
            if (room.Playing)
            {
                CheckMatch(room);
            }
            m_HeartBeatTeams.Remove(room);
        }

        /// <summary>
        /// Two dancers who chose each other make a team (at most two such teams); the others are put by seat,
        /// a boy with a girl where they can, into the team with fewer members.
        /// </summary>
        static List<HeartBeatGroup> HeartBeatTeams(GameRoom room, Dictionary<uint, uint> choices)
        {
            List<HeartBeatGroup> teams = new List<HeartBeatGroup> { new HeartBeatGroup { ID = (byte)global::HeartBeatTeam.LEFT }, new HeartBeatGroup { ID = (byte)global::HeartBeatTeam.RIGHT } };
            List<RoomMember> left = new List<RoomMember>();
            foreach (RoomMember d in room.Dancers)
            {
                if (d != null && room.Find(d.Role.RoleID) == d)
                {
                    left.Add(d);
                }
            }
            foreach (HeartBeatGroup team in teams)
            {
                RoomMember one = left.Find(d => choices.ContainsKey(d.Role.RoleID) && choices.ContainsKey(choices[d.Role.RoleID])
                    && choices[choices[d.Role.RoleID]] == d.Role.RoleID && left.Exists(o => o.Role.RoleID == choices[d.Role.RoleID]));
                if (one != null)
                {
                    RoomMember other = left.Find(o => o.Role.RoleID == choices[one.Role.RoleID]);
                    team.EachOther = true;
                    team.Members.Add(one);
                    team.Members.Add(other);
                    left.Remove(one);
                    left.Remove(other);
                }
            }
            foreach (RoomMember d in left)
            {
                HeartBeatGroup team = teams[0].Members.Count <= teams[1].Members.Count ? teams[0] : teams[1];
                HeartBeatGroup free = teams.Find(t => !t.EachOther && !t.Members.Exists(o => o.Role.Sex == d.Role.Sex));
                (free ?? team).Members.Add(d);
            }
            teams.RemoveAll(t => t.Members.Count == 0);
            return teams;
        }

        /// <summary>
        /// The heart-beat marks of the room's teams as the client's HeartBeatMarkInfo list reads them (none
        /// outside a heart-beat match).
        /// </summary>
        void PutHeartBeatMarks(NetWriteBuffer w, GameRoom room)
        {
            List<HeartBeatGroup> teams;
            if (!m_HeartBeatTeams.TryGetValue(room, out teams))
            {
                w.PutUShort(0);
                return;
            }
            w.PutUShort((ushort)teams.Count);
            foreach (HeartBeatGroup team in teams)
            {
                w.PutByte(team.ID);
                w.PutInt(team.HeartPoints);
                w.PutInt(team.Mark);
            }
        }

        /// <summary>
        /// Each of two who chose each other is offered the other as a friend. Under the lock, after the match.
        /// </summary>
        void OfferHeartBeatFriends(GameRoom room)
        {
            List<HeartBeatGroup> teams;
            if (!m_HeartBeatTeams.TryGetValue(room, out teams))
            {
                return;
            }
            foreach (HeartBeatGroup team in teams.FindAll(t => t.EachOther))
            {
                for (int i = 0; i < 2; ++i)
                {
                    Role partner = team.Members[1 - i].Role;
                    Reply offer = new Reply(GameMsgType.MSG_S2C_HeartBeatMakeFriend);
                    offer.Body.PutUInt(partner.RoleID);
                    offer.Body.PutPerfixString(partner.Name);
                    offer.Body.PutByte(partner.Sex);
                    partner.PutVip(offer.Body);
                    team.Members[i].Session.Send(offer);
                }
            }
        }
    }

    public partial class Session
    {
        private void OnSelectPartner(GameMsg_C2S_SelectPartner request)
        {
            Role role = Role;
            RoomMember m = role != null && role.Room != null ? role.Room.Find(role.RoleID) : null;
            if (m != null)
            {
                m_World.SelectPartner(m, request.m_PartnerID);
            }
        }
    }
}
