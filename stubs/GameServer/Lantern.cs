// Stand-in of the game server: the lantern. Its zones and stages are the rows of res/Data/LanternStage.txt,
// its stories those of res/Data/LanternStory.txt; a role's journey keeps its vitality (crystals), the stars
// of each stage, its sweeps, the stories it has heard and the vitality its friends gave.
using System.Collections.Generic;

namespace GameServer
{
    public class LanternStage
    {
        public bool Main;
        public byte Zone;
        public string ZoneName;
        public string Map;
        public byte Stage;
        public string StageName;
        public string Song;
        public byte Mode;
        public byte Level;
        public int Crystal;
        public int Money;
        public uint Reward;
        public string Target;
        public float X;
        public float Y;

        public string Key
        {
            get { return (Main ? "M" : "T") + Zone + "_" + Stage; }
        }

        public static List<LanternStage> Load()
        {
            List<LanternStage> stages = new List<LanternStage>();
            foreach (string[] row in Tables.Rows("LanternStage.txt"))
            {
                LanternStage stage = new LanternStage();
                stage.Main = row[0] == "1";
                stage.Zone = byte.Parse(row[1]);
                stage.ZoneName = row[2];
                stage.Map = row[3];
                stage.Stage = byte.Parse(row[4]);
                stage.StageName = row[5];
                stage.Song = row[6];
                stage.Mode = byte.Parse(row[7]);
                stage.Level = byte.Parse(row[8]);
                stage.Crystal = int.Parse(row[9]);
                stage.Money = int.Parse(row[10]);
                stage.Reward = uint.Parse(row[11]);
                stage.Target = row[12];
                stage.X = float.Parse(row[13], System.Globalization.CultureInfo.InvariantCulture);
                stage.Y = float.Parse(row[14], System.Globalization.CultureInfo.InvariantCulture);
                stages.Add(stage);
            }
            return stages;
        }
    }

    /// <summary>
    /// A role's lantern journey.
    /// </summary>
    public class LanternJourney
    {
        public const int StartCrystals = 10;
        public const int MaxCrystals = 30;
        public const uint MaxSweeps = 3;
        public const int DailyMaxGetVit = 10;
        public const int OnceGetVit = 2;
        public const int VitResetSeconds = 24 * 3600;
        /// <summary>
        /// The item a sweep takes (the client counts it in the bag).
        /// </summary>
        public const uint SweepTicket = 31030;

        public int Crystals = StartCrystals;
        public readonly Dictionary<string, byte> Stars = new Dictionary<string, byte>();
        public readonly Dictionary<string, uint> Sweeps = new Dictionary<string, uint>();
        public readonly HashSet<string> StoriesHeard = new HashSet<string>();
        /// <summary>
        /// Friends given vitality today, and the vitality friends gave waiting to be taken (by giver).
        /// </summary>
        public readonly HashSet<uint> VitGiven = new HashSet<uint>();
        public readonly Dictionary<uint, int> VitWaiting = new Dictionary<uint, int>();
        public int VitGot;

        public byte StarsOf(LanternStage stage)
        {
            byte stars;
            Stars.TryGetValue(stage.Key, out stars);
            return stars;
        }

        public uint SweepsOf(LanternStage stage)
        {
            uint sweeps;
            Sweeps.TryGetValue(stage.Key, out sweeps);
            return sweeps;
        }
    }

    public partial class Role
    {
        public readonly LanternJourney Lantern = new LanternJourney();
    }

    public partial class World
    {
        private List<LanternStage> m_LanternStages;

        /// <summary>
        /// The world's lock, which the roles' journeys are kept under.
        /// </summary>
        public object LanternLock
        {
            get { return m_Lock; }
        }

        /// <summary>
        /// The lantern's stages in table order.
        /// </summary>
        public List<LanternStage> LanternStages
        {
            get
            {
                lock (m_Lock)
                {
                    if (m_LanternStages == null)
                    {
                        m_LanternStages = LanternStage.Load();
                    }
                    return m_LanternStages;
                }
            }
        }

        /// <summary>
        /// The role's friends, whom it gives vitality to and takes it from.
        /// </summary>
        public List<Role> LanternFriends(Role role)
        {
            List<Role> friends = new List<Role>();
            lock (m_Lock)
            {
                foreach (uint id in role.Friends)
                {
                    Role friend = FindRole(id);
                    if (friend != null)
                    {
                        friends.Add(friend);
                    }
                }
            }
            return friends;
        }

        public List<LanternStage> LanternZone(bool main, byte zone)
        {
            return LanternStages.FindAll(s => s.Main == main && s.Zone == zone);
        }

        /// <summary>
        /// Themed stages are open; a main stage opens when the one before it (the last of the zone before, for
        /// a zone's first) has a star.
        /// </summary>
        public bool LanternStageOpen(Role role, LanternStage stage)
        {
            if (!stage.Main)
            {
                return true;
            }
            List<LanternStage> main = LanternStages.FindAll(s => s.Main);
            int index = main.IndexOf(stage);
            lock (m_Lock)
            {
                return index == 0 || role.Lantern.StarsOf(main[index - 1]) > 0;
            }
        }

        /// <summary>
        /// The story lines of a zone (of a stage, for the story after a stage) the role has not heard, or null.
        /// </summary>
        public List<string[]> LanternStory(Role role, bool main, byte zone, byte type, byte stage = 0)
        {
            if (type != (byte)LoveDance.Client.Common.LanternFrom.EndStory)
            {
                stage = 0;
            }
            List<string[]> lines = new List<string[]>();
            foreach (string[] row in Tables.Rows("LanternStory.txt"))
            {
                if ((row[0] == "1") == main && byte.Parse(row[1]) == zone && byte.Parse(row[2]) == type && byte.Parse(row[3]) == stage)
                {
                    lines.Add(row);
                }
            }
            lock (m_Lock)
            {
                return lines.Count > 0 && !role.Lantern.StoriesHeard.Contains(StoryKey(main, zone, type, stage)) ? lines : null;
            }
        }

        public static string StoryKey(bool main, byte zone, byte type, byte stage)
        {
            return (main ? "M" : "T") + zone + "_" + type + "_" + stage;
        }
    }

    public partial class Session
    {
        private LanternStage FindLanternStage(bool main, byte zone, byte stage)
        {
            return m_World.LanternStages.Find(s => s.Main == main && s.Zone == zone && s.Stage == stage);
        }

        private void OnRequestLanternBaseInfo()
        {
            if (Role != null)
            {
                Send(new GameMsg_S2C_GetLanternBaseInfoResult(Role.Lantern));
            }
        }

        private void OnRequestLanternZones(bool main)
        {
            if (Role == null)
            {
                return;
            }
            GameMsg_S2C_LanternZoneList reply = new GameMsg_S2C_LanternZoneList(main);
            foreach (LanternStage stage in m_World.LanternStages)
            {
                if (stage.Main == main && reply.m_Zones.Find(z => z.Zone == stage.Zone) == null)
                {
                    reply.m_Zones.Add(stage);
                    reply.m_Open.Add(m_World.LanternStageOpen(Role, stage));
                    reply.m_Story.Add(m_World.LanternStory(Role, main, stage.Zone, (byte)LoveDance.Client.Common.LanternFrom.EnterZone) != null);
                }
            }
            Send(reply);
        }

        private void OnRequestInstanceZoneInfo(GameMsg_C2S_RequestInstanceZoneInfo request)
        {
            Role role = Role;
            List<LanternStage> stages = m_World.LanternZone(request.m_IsMainStage, request.m_ZoneIndex);
            if (role == null)
            {
                return;
            }
            if (stages.Count == 0 || !m_World.LanternStageOpen(role, stages[0]))
            {
                GameMsg_S2C_LanternError fail = new GameMsg_S2C_LanternError(LoveDance.Client.Network.GameMsgType.MSG_S2C_SendInstanceZoneInfoFail);
                fail.m_strError = "Lantern_ZoneLocked";
                Send(fail);
                return;
            }
            Send(new GameMsg_S2C_SendInstanceZoneInfo(stages, role.Lantern, delegate (LanternStage s) { return m_World.LanternStageOpen(role, s); }));
        }

        private void OnRequestZoneStageInfo(GameMsg_C2S_RequestZoneStageInfo request)
        {
            LanternStage stage = FindLanternStage(request.m_IsMainStage, request.m_ZoneIndex, request.m_StageIndex);
            if (Role == null)
            {
                return;
            }
            if (stage == null || !m_World.LanternStageOpen(Role, stage))
            {
                GameMsg_S2C_LanternError fail = new GameMsg_S2C_LanternError(LoveDance.Client.Network.GameMsgType.MSG_S2C_SendZoneStageInfoFail);
                fail.m_strError = "Lantern_StageLocked";
                Send(fail);
                return;
            }
            Send(new GameMsg_S2C_SendZoneStageInfo(stage, Role.Lantern.StarsOf(stage)));
        }

        /// <summary>
        /// A zone's story, told once; what has none (or was heard) fails, and the client goes on without.
        /// </summary>
        private void OnRequestLanternStory(GameMsg_C2S_RequestLanternStory request)
        {
            if (Role == null)
            {
                return;
            }
            byte stage = request.m_StoryType == (byte)LoveDance.Client.Common.LanternFrom.EndStory ? request.m_StageID : (byte)0;
            List<string[]> lines = m_World.LanternStory(Role, request.m_IsMainStage, request.m_ZoneID, request.m_StoryType, stage);
            if (lines == null)
            {
                GameMsg_S2C_RequestLanternStoryFail fail = new GameMsg_S2C_RequestLanternStoryFail();
                fail.m_StoryType = request.m_StoryType;
                Send(fail);
                return;
            }
            lock (m_World.LanternLock)
            {
                Role.Lantern.StoriesHeard.Add(World.StoryKey(request.m_IsMainStage, request.m_ZoneID, request.m_StoryType, stage));
            }
            Send(new GameMsg_S2C_RequestLanternStoryRes(request, lines));
        }

        /// <summary>
        /// A sweep of a passed stage (a main stage with three stars, an open themed stage): it takes the stage's
        /// vitality and a sweep ticket and gives the stage's gold and item. Errors: 1 not passed, 2 too little
        /// vitality, 3 no sweep left today, 4 no ticket.
        /// </summary>
        private void OnQuickFinishParclose(GameMsg_C2S_QuickFinishParclose request)
        {
            Role role = Role;
            LanternStage stage = FindLanternStage(request.m_bIsMainline, request.m_ZoneIndex, request.m_StageIndex);
            if (role == null || stage == null)
            {
                return;
            }
            byte error = 0;
            RoleItem ticket;
            lock (m_World.LanternLock)
            {
                ticket = role.Items.Find(item => item.Type == LanternJourney.SweepTicket && item.Count > 0);
                if (stage.Main ? role.Lantern.StarsOf(stage) < 3 : !m_World.LanternStageOpen(role, stage))
                {
                    error = 1;
                }
                else if (role.Lantern.Crystals < stage.Crystal)
                {
                    error = 2;
                }
                else if (role.Lantern.SweepsOf(stage) >= LanternJourney.MaxSweeps)
                {
                    error = 3;
                }
                else if (ticket == null)
                {
                    error = 4;
                }
                else
                {
                    ticket = m_World.UseItem(role, LanternJourney.SweepTicket);
                    role.Lantern.Crystals -= stage.Crystal;
                    role.Lantern.Sweeps[stage.Key] = role.Lantern.SweepsOf(stage) + 1;
                }
            }
            if (error != 0)
            {
                GameMsg_S2C_QuickFinishParcloseFail fail = new GameMsg_S2C_QuickFinishParcloseFail();
                fail.m_nError = error;
                Send(fail);
                return;
            }
            GameMsg_S2C_BatchRefreshItem refresh = new GameMsg_S2C_BatchRefreshItem();
            refresh.m_Items.Add(ticket);
            Send(refresh);
            Send(new GameMsg_S2C_QuickFinishParcloseSuc(stage, role.Lantern));
            GiveReward(new Reward(stage.Money, 0, stage.Reward, 1));
        }

        /// <summary>
        /// The role's friends with the vitality each gave it (waiting) and whether it gave them some today.
        /// </summary>
        private void OnGetFriendContactInfo()
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            GameMsg_S2C_GetFriendContactInfoResult reply = new GameMsg_S2C_GetFriendContactInfoResult();
            lock (m_World.LanternLock)
            {
                reply.m_nGetVitNum = role.Lantern.VitGot;
                foreach (Role friend in m_World.LanternFriends(role))
                {
                    int waiting;
                    role.Lantern.VitWaiting.TryGetValue(friend.RoleID, out waiting);
                    reply.m_Friends.Add(new object[] { friend.RoleID, friend.Name, waiting, role.Lantern.VitGiven.Contains(friend.RoleID) ? 1 : 0 });
                }
            }
            Send(reply);
        }

        /// <summary>
        /// Gives each friend named one gift of vitality (once a day each); the friend on line is told.
        /// </summary>
        private void OnGiveVitToFriend(GameMsg_C2S_VitFriends request)
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            GameMsg_S2C_VitResult reply = new GameMsg_S2C_VitResult(LoveDance.Client.Network.GameMsgType.MSG_S2C_GiveVitToFriendResult);
            List<Role> friends = m_World.LanternFriends(role);
            foreach (uint id in request.m_Ids)
            {
                Role friend = friends.Find(f => f.RoleID == id);
                bool given = false;
                lock (m_World.LanternLock)
                {
                    if (friend != null && role.Lantern.VitGiven.Add(id))
                    {
                        friend.Lantern.VitWaiting[role.RoleID] = LanternJourney.OnceGetVit;
                        given = true;
                    }
                }
                (given ? reply.m_Suc : reply.m_Fail).Add(id);
                Session other = given ? m_World.FindSession(id) : null;
                if (other != null)
                {
                    other.Send(new GameMsg_S2C_GiveVitToFriendNotice(role));
                }
            }
            Send(reply);
        }

        /// <summary>
        /// Takes the vitality the friends named gave, up to the daily most and the most vitality held; each one
        /// refused goes back with its reason (ENetResultCode).
        /// </summary>
        private void OnGetVitFromFriend(GameMsg_C2S_VitFriends request)
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            GameMsg_S2C_VitResult reply = new GameMsg_S2C_VitResult(LoveDance.Client.Network.GameMsgType.MSG_S2C_GetVitFromFrined);
            lock (m_World.LanternLock)
            {
                foreach (uint id in request.m_Ids)
                {
                    int vit;
                    if (!role.Lantern.VitWaiting.TryGetValue(id, out vit))
                    {
                        reply.m_Refused[id] = (ushort)LoveDance.Client.Common.ENetResultCode.NET_RESULT_VIT_NOT_ENOUGH;
                    }
                    else if (role.Lantern.VitGot + vit > LanternJourney.DailyMaxGetVit)
                    {
                        reply.m_Refused[id] = (ushort)LoveDance.Client.Common.ENetResultCode.NET_RESULT_LIMIT_MAX;
                    }
                    else if (role.Lantern.Crystals + vit > LanternJourney.MaxCrystals)
                    {
                        reply.m_Refused[id] = (ushort)LoveDance.Client.Common.ENetResultCode.NET_RESULT_STORAGE_MAX;
                    }
                    else
                    {
                        role.Lantern.VitWaiting.Remove(id);
                        role.Lantern.VitGot += vit;
                        role.Lantern.Crystals += vit;
                        reply.m_Suc.Add(id);
                    }
                }
            }
            Send(reply);
            Send(new GameMsg_S2C_CrystalRecover(role.Lantern.Crystals));
        }

        /// <summary>
        /// The crystal trades of the role's VIP level, while it is a VIP.
        /// </summary>
        private void OnGetVipBuyCrystalInfo()
        {
            Role role = Role;
            VipPrivilege level = role != null && role.VipExpires > System.DateTime.Now ? World.VipPrivileges.Find(l => l.Level == role.VipLevel) : null;
            Send(new GameMsg_S2C_GetVipBuyCrystalInfoResult { m_nMaxCount = level != null ? level.BuyVitCount : 0 });
        }
    }

    /// <summary>
    /// A lantern stage played: the role alone in a lantern room that plays the stage's song; when it ends the
    /// song, its marks against the stage's target give the stars (a star for the target, one more for each
    /// target more, three at most) and, won, the stage's gold, item and a sweep ticket.
    /// </summary>
    public partial class World
    {
        private readonly Dictionary<GameRoom, LanternStage> m_LanternRooms = new Dictionary<GameRoom, LanternStage>();

        /// <summary>
        /// The role's new lantern room, the stage's vitality taken; null, and the tips key, where it can't enter.
        /// </summary>
        public GameRoom EnterLanternStage(Session session, LanternStage stage, out ushort error, out string errorKey)
        {
            Role role = session.Role;
            error = 0;
            errorKey = null;
            if (stage == null || !LanternStageOpen(role, stage))
            {
                error = LoveDance.Client.Common.EnterStageFail.UnLock;
                errorKey = "Lantern_StageLocked";
                return null;
            }
            lock (m_Lock)
            {
                if (role.Lantern.Crystals < stage.Crystal)
                {
                    error = (ushort)LoveDance.Client.Common.ENetResultCode.NET_RESULT_VIT_NOT_ENOUGH;
                    errorKey = "LanternZone_SweepError2";
                    return null;
                }
                if (role.Room != null && m_LanternRooms.Remove(role.Room))
                {
                    m_Rooms.Remove(role.Room.ID);
                    role.Room = null;
                }
                role.Lantern.Crystals -= stage.Crystal;
                GameRoom room = CreateRoom(session, stage.StageName, string.Empty, LoveDance.Client.Common.CreateRoomType.Lantern);
                room.Music = LanternSong(stage);
                room.Mode = (LoveDance.Client.Common.SongMode)stage.Mode;
                room.Level = (LoveDance.Client.Common.SongLevel)stage.Level;
                room.Playing = true;
                room.CheckKey = room.ID + "_" + room.Music;
                room.Find(role.RoleID).ClearMatch();
                m_LanternRooms[room] = stage;
                return room;
            }
        }

        /// <summary>
        /// The song of the music board named as the stage's, else the board's first.
        /// </summary>
        static ushort LanternSong(LanternStage stage)
        {
            foreach (string[] row in Tables.Rows("Music.txt"))
            {
                if (row.Length > 1 && row[1] == stage.Song)
                {
                    return ushort.Parse(row[0]);
                }
            }
            return MusicBoard.FirstSong();
        }

        /// <summary>
        /// The target mark of a stage: the number in its target.
        /// </summary>
        public static uint LanternTarget(LanternStage stage)
        {
            uint target;
            return uint.TryParse(new string(System.Array.FindAll(stage.Target.ToCharArray(), char.IsDigit)), out target) ? target : 0;
        }

        public static byte LanternStars(uint mark, uint target)
        {
            return (byte)(mark < target ? 0 : target == 0 ? 3 : System.Math.Min(3u, mark / target));
        }

        /// <summary>
        /// A lantern room whose song has ended: its result is sent, the role paid and the room closed (true).
        /// Under the lock.
        /// </summary>
        bool EndLanternStage(GameRoom room)
        {
            LanternStage stage;
            if (!m_LanternRooms.TryGetValue(room, out stage))
            {
                return false;
            }
            m_LanternRooms.Remove(room);
            m_Rooms.Remove(room.ID);
            room.Playing = false;
            RoomMember m = room.Dancers[0];
            if (m == null)
            {
                return true;
            }
            m.Role.Room = null;
            uint target = LanternTarget(stage);
            byte stars = LanternStars(m.Mark, target);
            bool won = stars > 0;
            uint exp = won ? (uint)(10 * stars) : 0;
            if (stars > m.Role.Lantern.StarsOf(stage))
            {
                m.Role.Lantern.Stars[stage.Key] = stars;
            }
            Reply end = new Reply(LoveDance.Client.Network.GameMsgType.MSG_S2C_LanternStageEnd);
            end.Body.PutBool(won);
            end.Body.PutByte(stars);
            end.Body.PutUInt(exp);
            end.Body.PutInt(won ? stage.Money : 0);
            end.Body.PutBool(won && LanternStory(m.Role, stage.Main, stage.Zone, (byte)LoveDance.Client.Common.LanternFrom.EndStory, stage.Stage) != null);
            Reward reward = won ? new Reward(stage.Money, 0, stage.Reward, 1, LanternJourney.SweepTicket, 1) : new Reward(0, 0);
            reward.PutItems(end.Body);
            end.Body.PutUShort(0);
            end.Body.PutUShort(1);
            end.Body.PutByte(0);
            end.Body.PutPerfixString(m.Role.Name);
            end.Body.PutUInt(m.Mark);
            end.Body.PutUShort(1);
            end.Body.PutPerfixString(stage.Target);
            end.Body.PutUInt(target);
            end.Body.PutUInt(m.Mark);
            end.Body.PutBool(won);
            m.Session.Send(end);
            m.Session.GiveReward(reward);
            m.Session.AddExp(exp);
            Log.Write(m.Role.Name + " played lantern stage " + stage.StageName + ": " + m.Mark + " of " + target + ", " + stars + " stars");
            return true;
        }
    }

    public partial class Session
    {
        private void OnRequestEnterStage(GameMsg_C2S_RequestZoneStageInfo request)
        {
            if (Role == null)
            {
                return;
            }
            ushort error;
            string errorKey;
            GameRoom room = m_World.EnterLanternStage(this, FindLanternStage(request.m_IsMainStage, request.m_ZoneIndex, request.m_StageIndex), out error, out errorKey);
            if (room == null)
            {
                Reply fail = new Reply(LoveDance.Client.Network.GameMsgType.MSG_S2C_EnterStageFail);
                fail.Body.PutUShort(error);
                fail.Body.PutPerfixString(errorKey);
                Send(fail);
                return;
            }
            byte[] stage = MusicBoard.Stage(room.Mode);
            Reply enter = new Reply(LoveDance.Client.Network.GameMsgType.MSG_S2C_EnterStageSuc);
            enter.Body.PutInt(Role.Lantern.Crystals);
            enter.Body.PutInt(0);
            enter.Body.PutByte(room.Scene);
            enter.Body.PutUShort(room.Music);
            enter.Body.PutByte((byte)room.Mode);
            enter.Body.PutByte((byte)room.Level);
            enter.Body.PutPerfixString(room.CheckKey);
            enter.Body.PutUShort((ushort)stage.Length);
            enter.Body.PutBytes(stage);
            Send(enter);
        }
    }
}
