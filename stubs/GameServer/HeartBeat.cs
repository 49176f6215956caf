// Stand-in of the game server: the heart-beat match. Its dancers are in two teams, by seat while they dance;
// a round of cool or better adds 10 to the dancer's heart points and every dancer learns the teams' heart values
// and marks. At the song's end each dancer chooses a partner of the other sex; when all who can have chosen (or
// after ten seconds) a mutual pair becomes one team (its heart value 50 higher), the teams are told, and the
// dancers are ranked with the teams' marks.
using System.Collections.Generic;
using System.Threading.Tasks;
using LoveDance.Client.Common;
using LoveDance.Client.Network;

namespace GameServer
{
    public partial class World
    {
        public const int HeartPerRound = 10;
        public const int MutualHeart = 50;
        public static int SelectPartnerSeconds = 10;

        void UpdateHeartBeat(GameRoom room, RoomMember m, byte keyRank)
        {
            if (keyRank >= (byte)BeatResultRank.Cool)
            {
                m.Heart += HeartPerRound;
            }
            Reply update = new Reply(GameMsgType.MSG_S2C_UpdateHeartBeatMark);
            PutHeartBeatMarks(update.Body, room);
            room.SendAll(update);
        }

        /// <summary>
        /// Each team with dancers: its heart value (its dancers' points, and the mutual pair's bonus) and mark.
        /// </summary>
        void PutHeartBeatMarks(NetWriteBuffer w, GameRoom room)
        {
            if (room.Mode != SongMode.HeartBeat)
            {
                w.PutUShort(0);
                return;
            }
            List<byte> teams = HeartBeatTeams(room);
            w.PutUShort((ushort)teams.Count);
            foreach (byte team in teams)
            {
                int heart = IsMutualTeam(room, team) ? MutualHeart : 0;
                uint mark = 0;
                foreach (RoomMember d in room.Dancers)
                {
                    if (d != null && d.HeartTeam == team)
                    {
                        heart += d.Heart;
                        mark += d.Mark;
                    }
                }
                w.PutByte(team);
                w.PutInt(heart);
                w.PutInt((int)mark);
            }
        }

        static List<byte> HeartBeatTeams(GameRoom room)
        {
            List<byte> teams = new List<byte>();
            foreach (RoomMember d in room.Dancers)
            {
                if (d != null && !teams.Contains(d.HeartTeam))
                {
                    teams.Add(d.HeartTeam);
                }
            }
            teams.Sort();
            return teams;
        }

        static bool IsMutualTeam(GameRoom room, byte team)
        {
            List<RoomMember> members = new List<RoomMember>();
            foreach (RoomMember d in room.Dancers)
            {
                if (d != null && d.HeartTeam == team)
                {
                    members.Add(d);
                }
            }
            return members.Count == 2 && members[0].Partner == members[1].Role.RoleID && members[1].Partner == members[0].Role.RoleID;
        }

        /// <summary>
        /// Whether the dancer has a dancer of the other sex to choose.
        /// </summary>
        static bool CanSelect(GameRoom room, RoomMember m)
        {
            foreach (RoomMember d in room.Dancers)
            {
                if (d != null && d.Role.Sex != m.Role.Sex)
                {
                    return true;
                }
            }
            return false;
        }

        void StartSelectPartner(GameRoom room)
        {
            room.Selecting = true;
            if (!CheckSelectPartner(room))
            {
                Task.Delay(SelectPartnerSeconds * 1000).ContinueWith(delegate
                {
                    lock (m_Lock)
                    {
                        if (room.Selecting)
                        {
                            FinishSelectPartner(room);
                        }
                    }
                });
            }
        }

        /// <summary>
        /// The dancer's choice of partner: a dancer of the other sex in its room, while the room chooses.
        /// </summary>
        public void SelectPartner(RoomMember m, uint partnerID)
        {
            lock (m_Lock)
            {
                GameRoom room = m.Role.Room;
                RoomMember partner = room != null ? room.Find(partnerID) : null;
                if (room == null || !room.Selecting || m.Type != RoleRoomType.Dancer || partner == null || partner.Type != RoleRoomType.Dancer || partner.Role.Sex == m.Role.Sex)
                {
                    return;
                }
                m.Partner = partnerID;
                CheckSelectPartner(room);
            }
        }

        /// <summary>
        /// Ends the choice when every dancer who can choose has; true when it did.
        /// </summary>
        bool CheckSelectPartner(GameRoom room)
        {
            foreach (RoomMember d in room.Dancers)
            {
                if (d != null && d.Partner == 0 && CanSelect(room, d))
                {
                    return false;
                }
            }
            FinishSelectPartner(room);
            return true;
        }

        /// <summary>
        /// A mutual pair dances on as one team: the first's seat team, whose other dancer changes places with
        /// the second. The teams are told, then the room's end.
        /// </summary>
        void FinishSelectPartner(GameRoom room)
        {
            room.Selecting = false;
            foreach (RoomMember a in room.Dancers)
            {
                RoomMember b = a != null && a.Partner != 0 ? room.Find(a.Partner) : null;
                if (b == null || b.Partner != a.Role.RoleID || b.Pos < a.Pos || b.HeartTeam == a.HeartTeam)
                {
                    continue;
                }
                foreach (RoomMember c in room.Dancers)
                {
                    if (c != null && c != a && c.HeartTeam == a.HeartTeam)
                    {
                        c.HeartTeam = b.HeartTeam;
                    }
                }
                b.HeartTeam = a.HeartTeam;
            }
            Reply teams = new Reply(GameMsgType.MSG_S2C_EndToSelectPartner);
            List<byte> teamIDs = HeartBeatTeams(room);
            teams.Body.PutUShort((ushort)teamIDs.Count);
            foreach (byte team in teamIDs)
            {
                List<uint> members = new List<uint>();
                foreach (RoomMember d in room.Dancers)
                {
                    if (d != null && d.HeartTeam == team)
                    {
                        members.Add(d.Role.RoleID);
                    }
                }
                teams.Body.PutByte(team);
                teams.Body.PutBool(IsMutualTeam(room, team));
                teams.Body.PutUShort((ushort)members.Count);
                foreach (uint id in members)
                {
                    teams.Body.PutUInt(id);
                }
            }
            room.SendAll(teams);
            EndMatch(room);
        }
    }

    public partial class Session
    {
        void OnSelectPartner(uint partnerID)
        {
            RoomMember m = Member;
            if (m != null)
            {
                m_World.SelectPartner(m, partnerID);
            }
        }
    }
}
