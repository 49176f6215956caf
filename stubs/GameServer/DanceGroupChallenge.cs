// Stand-in of the game server: the dance group challenge. Its stages are the rows of res/Data/DanceGroupChallenge.txt
// (the song, mode and level danced, the score the group must reach, the rewards of each member once it is
// reached). The first stage is under way for every group, each next one once the one before is cleared; each
// member's match adds its marks to the stage's group score. A stage is danced as a one-dancer room of Rooms.cs.
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Network;

namespace GameServer
{
    public class ChallengeStage
    {
        public int Index;
        public ushort Music;
        public SongMode Mode;
        public SongLevel Level;
        public uint Target;
        public readonly List<uint[]> Rewards = new List<uint[]>();

        public static List<ChallengeStage> Load()
        {
            List<ChallengeStage> stages = new List<ChallengeStage>();
            foreach (string[] row in Tables.Rows("DanceGroupChallenge.txt"))
            {
                ChallengeStage stage = new ChallengeStage();
                stage.Index = int.Parse(row[0]);
                stage.Music = ushort.Parse(row[1]);
                stage.Mode = (SongMode)int.Parse(row[2]);
                stage.Level = (SongLevel)int.Parse(row[3]);
                stage.Target = uint.Parse(row[4]);
                foreach (string reward in row[5].Split('|'))
                {
                    string[] parts = reward.Split(':');
                    stage.Rewards.Add(new uint[] { uint.Parse(parts[0]), uint.Parse(parts[1]) });
                }
                stages.Add(stage);
            }
            return stages;
        }

        /// <summary>
        /// As RewardItemElem.doDecode reads them.
        /// </summary>
        public void EncodeRewards(NetWriteBuffer w)
        {
            w.PutUShort((ushort)Rewards.Count);
            foreach (uint[] reward in Rewards)
            {
                w.PutUInt(reward[0]);
                w.PutUShort((ushort)reward[1]);
                w.PutInt(0);
            }
        }
    }

    /// <summary>
    /// A group's challenge: each stage's score, the stages cleared and the members who took a cleared stage's
    /// rewards.
    /// </summary>
    public class GroupChallenge
    {
        public readonly Dictionary<int, uint> Scores = new Dictionary<int, uint>();
        public readonly List<int> Cleared = new List<int>();
        public readonly Dictionary<int, List<uint>> Taken = new Dictionary<int, List<uint>>();

        /// <summary>
        /// 0 not under way, 1 under way, 2 cleared.
        /// </summary>
        public byte State(int index)
        {
            return (byte)(Cleared.Contains(index) ? 2 : index == 1 || Cleared.Contains(index - 1) ? 1 : 0);
        }

        public uint Score(int index)
        {
            uint score;
            return Scores.TryGetValue(index, out score) ? score : 0;
        }

        /// <summary>
        /// The cleared stages whose rewards the role has not taken.
        /// </summary>
        public List<int> Waiting(uint roleID)
        {
            return Cleared.FindAll(i => !Taken.ContainsKey(i) || !Taken[i].Contains(roleID));
        }
    }

    public partial class World
    {
        private readonly List<ChallengeStage> m_ChallengeStages = ChallengeStage.Load();
        private readonly Dictionary<uint, GroupChallenge> m_GroupChallenges = new Dictionary<uint, GroupChallenge>();
        /// <summary>
        /// The group and stage each challenge room dances.
        /// </summary>
        private readonly Dictionary<uint, KeyValuePair<uint, int>> m_ChallengeRooms = new Dictionary<uint, KeyValuePair<uint, int>>();

        public List<ChallengeStage> ChallengeStages
        {
            get { return m_ChallengeStages; }
        }

        /// <summary>
        /// The group's challenge, kept under m_Lock (the lock the room handlers hold when a match ends).
        /// </summary>
        public GroupChallenge Challenge(uint groupID)
        {
            GroupChallenge challenge;
            if (!m_GroupChallenges.TryGetValue(groupID, out challenge))
            {
                challenge = new GroupChallenge();
                m_GroupChallenges[groupID] = challenge;
            }
            return challenge;
        }

        public List<RoleItem> GiveItems(Role role, uint type, ushort count)
        {
            lock (m_Lock)
            {
                return AddItemLocked(role, type, count);
            }
        }

        /// <summary>
        /// The session's role alone in a new challenge room dancing the stage: its song sent with the room's stage
        /// data, as a started room's is; the match then runs on Rooms.cs's load, mark and end handlers.
        /// </summary>
        public GameRoom StartChallenge(Session session, uint groupID, ChallengeStage stage)
        {
            lock (m_Lock)
            {
                GameRoom room = CreateRoom(session, string.Empty, string.Empty, CreateRoomType.Challenge);
                room.Music = stage.Music;
                room.Mode = stage.Mode;
                room.Level = stage.Level;
                room.Playing = true;
                room.CheckKey = room.ID + "_" + room.Music;
                RoomMember dancer = room.Dancers[0];
                dancer.ClearMatch();
                dancer.State = RoleRoomState.Start;
                m_ChallengeRooms[room.ID] = new KeyValuePair<uint, int>(groupID, stage.Index);
                return room;
            }
        }

        /// <summary>
        /// Called by EndMatch before the results go out: a challenge room's marks add to the stage's group score
        /// (the stage is cleared once it reaches the target), its dancer learns the stage's result first (result
        /// 0: its score window; target kind 1: a score), and the room closes (the match's results still reach its
        /// dancer).
        /// </summary>
        partial void ChallengeMatchEnding(GameRoom room);

        partial void ChallengeMatchEnding(GameRoom room)
        {
            KeyValuePair<uint, int> danced;
            RoomMember dancer = room.Dancers[0];
            if (!m_ChallengeRooms.TryGetValue(room.ID, out danced) || dancer == null)
            {
                return;
            }
            m_ChallengeRooms.Remove(room.ID);
            m_Rooms.Remove(room.ID);
            dancer.Role.Room = null;
            ChallengeStage stage = m_ChallengeStages.Find(s => s.Index == danced.Value);
            GroupChallenge challenge = Challenge(danced.Key);
            uint score = challenge.Score(stage.Index) + dancer.Mark;
            challenge.Scores[stage.Index] = score;
            if (score >= stage.Target && !challenge.Cleared.Contains(stage.Index))
            {
                challenge.Cleared.Add(stage.Index);
            }
            Reply end = new Reply(GameMsgType.MSG_S2C_GetChallengeStageEnd);
            NetWriteBuffer w = end.Body;
            w.PutBool(true);
            w.PutByte(0);
            w.PutByte(1);
            w.PutUInt(stage.Target);
            w.PutUInt(score);
            w.PutUInt(dancer.Mark);
            w.PutUShort(0);
            w.PutByte((byte)Grade(dancer.Ranks));
            w.PutUInt(dancer.Mark);
            foreach (BeatResultRank rank in new BeatResultRank[] { BeatResultRank.Perfect, BeatResultRank.Cool, BeatResultRank.Good, BeatResultRank.Bad, BeatResultRank.Miss })
            {
                w.PutUShort(dancer.Ranks[(int)rank]);
            }
            w.PutUShort((ushort)dancer.MaxCombo);
            dancer.Session.Send(end);
        }
    }

    public partial class Session
    {
        static partial void AddChallengeRequests()
        {
            AddChallenge(GameMsgType.MSG_C2S_RequestEnterChallenge, (s, r, q) => s.Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_RequestEnterChallengeRes, w =>
            {
                w.PutByte((byte)(s.m_World.FindGroup(r.GroupID) == null ? 1 : 0));
                w.PutUInt(0);
            })));
            AddChallenge(GameMsgType.MSG_C2S_RequestChallengeStoreyList, (s, r, q) => s.OnChallengeStoreyList(r, q.GetInt(), q.GetInt()));
            AddChallenge(GameMsgType.MSG_C2S_RequestChallengeStoreyInfo, (s, r, q) => s.OnChallengeStoreyInfo(r, q.GetInt()));
            AddChallenge(GameMsgType.MSG_C2S_RequestStartChallenge, (s, r, q) => s.OnStartChallenge(r, q.GetInt()));
            AddChallenge(GameMsgType.MSG_C2S_RequestChallengeRewardList, (s, r, q) => s.OnChallengeRewardList(r));
            AddChallenge(GameMsgType.MSG_C2S_GetChallengeReward, (s, r, q) => s.OnGetChallengeReward(r, q.GetInt()));
        }

        /// <summary>
        /// Under the groups' lock, then the world's, which keeps the challenge's state.
        /// </summary>
        private static void AddChallenge(GameMsgType msgType, RoleHandler handle)
        {
            AddGroup(msgType, (s, r, q) =>
            {
                lock (s.m_World.Lock)
                {
                    handle(s, r, q);
                }
            });
        }

        /// <summary>
        /// The page (from 0) of count stages; the reply counts pages from 1.
        /// </summary>
        private void OnChallengeStoreyList(Role role, int page, int count)
        {
            List<ChallengeStage> stages = m_World.ChallengeStages;
            int first = System.Math.Max(0, page) * System.Math.Max(1, count);
            List<ChallengeStage> shown = first < stages.Count ? stages.GetRange(first, System.Math.Min(count, stages.Count - first)) : new List<ChallengeStage>();
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_RequestChallengeStoreyListRes, w =>
            {
                w.PutUShort((ushort)(page + 1));
                w.PutUShort((ushort)stages.Count);
                w.PutUShort((ushort)shown.Count);
                foreach (ChallengeStage stage in shown)
                {
                    w.PutInt(stage.Index);
                    w.PutPerfixString(string.Empty);
                    w.PutPerfixString(string.Empty);
                }
            }));
        }

        /// <summary>
        /// As ChallengeStoreyWholeInfo.doDecode reads it, from the role's group's state (target kind 0: a score).
        /// </summary>
        private void OnChallengeStoreyInfo(Role role, int index)
        {
            ChallengeStage stage = m_World.ChallengeStages.Find(s => s.Index == index);
            DanceGroup group = m_World.FindGroup(role.GroupID);
            if (stage == null || group == null)
            {
                return;
            }
            GroupChallenge challenge = m_World.Challenge(group.ID);
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_RequestChallengeStoreyInfoRes, w =>
            {
                w.PutInt(stage.Index);
                w.PutByte(challenge.State(stage.Index));
                w.PutUShort(stage.Music);
                w.PutByte((byte)stage.Mode);
                w.PutByte((byte)stage.Level);
                w.PutByte(0);
                w.PutUInt(stage.Target);
                w.PutUInt(challenge.Score(stage.Index));
                w.PutUShort(0);
                w.PutUShort(0);
                w.PutUShort(0);
                w.PutUInt(0);
                stage.EncodeRewards(w);
            }));
        }

        /// <summary>
        /// Errors: 1 not in a group or no such stage, 2 the stage not under way, 3 in a room already.
        /// </summary>
        private void OnStartChallenge(Role role, int index)
        {
            ChallengeStage stage = m_World.ChallengeStages.Find(s => s.Index == index);
            DanceGroup group = m_World.FindGroup(role.GroupID);
            byte error = (byte)(stage == null || group == null ? 1 : m_World.Challenge(group.ID).State(index) != 1 ? 2 : role.Room != null ? 3 : 0);
            GameRoom room = error == 0 ? m_World.StartChallenge(this, group.ID, stage) : null;
            byte[] data = room != null ? MusicBoard.Stage(room.Mode) : new byte[0];
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_RequestStartChallengeRes, w =>
            {
                w.PutByte(error);
                w.PutByte(room != null ? room.Scene : (byte)0);
                w.PutUShort(room != null ? room.Music : (ushort)0);
                w.PutByte((byte)(room != null ? room.Mode : SongMode.None));
                w.PutByte((byte)(room != null ? room.Level : SongLevel.None));
                w.PutPerfixString(room != null ? room.CheckKey : string.Empty);
                w.PutUShort((ushort)data.Length);
                w.PutBytes(data);
            }));
        }

        private void OnChallengeRewardList(Role role)
        {
            List<int> waiting = role.GroupID != 0 ? m_World.Challenge(role.GroupID).Waiting(role.RoleID) : new List<int>();
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_RequestChallengeRewardListRes, w =>
            {
                w.PutUShort((ushort)waiting.Count);
                foreach (int index in waiting)
                {
                    w.PutInt(index);
                    m_World.ChallengeStages.Find(s => s.Index == index).EncodeRewards(w);
                }
            }));
        }

        /// <summary>
        /// A cleared stage's rewards into the member's bag, once (errors: 1 not cleared or taken already).
        /// </summary>
        private void OnGetChallengeReward(Role role, int index)
        {
            GroupChallenge challenge = role.GroupID != 0 ? m_World.Challenge(role.GroupID) : null;
            byte error = (byte)(challenge == null || !challenge.Waiting(role.RoleID).Contains(index) ? 1 : 0);
            if (error == 0)
            {
                if (!challenge.Taken.ContainsKey(index))
                {
                    challenge.Taken[index] = new List<uint>();
                }
                challenge.Taken[index].Add(role.RoleID);
                foreach (uint[] reward in m_World.ChallengeStages.Find(s => s.Index == index).Rewards)
                {
                    SendItems(m_World.GiveItems(role, reward[0], (ushort)reward[1]));
                }
            }
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_GetChallengeRewardRes, w =>
            {
                w.PutByte(error);
                w.PutInt(index);
            }));
        }
    }
}
