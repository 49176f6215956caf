// Stand-in of the game server: the world's own requests. Where the role is (the world or a room) and on
// which line, the lines and the roles on them, the roles near each other (their shared positions), the
// role's kept settings, and what the world asks for at entry: the month card, the CD key and the bind
// activation (the client reads no answer of these three), the long-acting recharge, the experience card,
// the first recharge, the privilege (its reward taken once a day) and the puzzle; the notice building's
// announcements (res/Data/Announcement.txt).
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Network;

namespace GameServer
{
    public partial class Role
    {
        public int LineID = 1;
        /// <summary>
        /// GameMsg_C2S_EnterZone's location: 0 the world, 2 a room.
        /// </summary>
        public byte Location;
        /// <summary>
        /// The position the role shares (UpdateLBSPositon), null before it shares one.
        /// </summary>
        public float[] Position;
        /// <summary>
        /// Trial cards used and the items tried.
        /// </summary>
        public int TrialsUsed;
        public readonly List<uint> TrialItems = new List<uint>();
        /// <summary>
        /// The state byte of each piece of the puzzle (1 filled).
        /// </summary>
        public readonly byte[] PuzzlePieces = new byte[World.PuzzlePieceCount];
        /// <summary>
        /// The day the privilege's reward was last taken.
        /// </summary>
        public System.DateTime RecompenstateTaken = System.DateTime.MinValue;
    }

    public partial class World
    {
        /// <summary>
        /// The lines: id, name, the most roles on it.
        /// </summary>
        public static readonly ServerLine[] Lines =
        {
            new ServerLine(1, "1", 200),
            new ServerLine(2, "2", 200),
            new ServerLine(3, "3", 1),
        };

        public static string LineName(int lineID)
        {
            ServerLine line = System.Array.Find(Lines, l => l.ID == lineID);
            return line != null ? line.Name : string.Empty;
        }

        public const uint AnnouncementVersion = 1;

        public const int PuzzleID = 1;
        public const int PuzzlePieceCount = 9;
        /// <summary>
        /// A piece is filled with a Starlight seal; the Starlight top fills the whole puzzle.
        /// </summary>
        public const uint PuzzleNormalItem = 40101;
        public const uint PuzzleSpecialItem = 20202;

        /// <summary>
        /// The privilege's reward of a day.
        /// </summary>
        public static readonly Reward RecompenstateReward = new Reward(100, 0, 31020, 1);

        /// <summary>
        /// Marks the privilege's reward taken today; false where it was already.
        /// </summary>
        public bool TakeRecompenstate(Role role)
        {
            lock (m_Lock)
            {
                if (role.RecompenstateTaken == System.DateTime.Today)
                {
                    return false;
                }
                role.RecompenstateTaken = System.DateTime.Today;
                return true;
            }
        }

        /// <summary>
        /// The roles in the world on each line.
        /// </summary>
        public Dictionary<int, int> LineCounts()
        {
            Dictionary<int, int> counts = new Dictionary<int, int>();
            foreach (ServerLine line in Lines)
            {
                counts[line.ID] = 0;
            }
            lock (m_Lock)
            {
                foreach (Session session in m_Online.Values)
                {
                    Role role = session.Role;
                    if (role != null && counts.ContainsKey(role.LineID))
                    {
                        counts[role.LineID]++;
                    }
                }
            }
            return counts;
        }

        /// <summary>
        /// Moves the role to the line: 0 done, else a GameMsg_S2C_SwitchLineRes.Resault (1 no such line,
        /// 2 full).
        /// </summary>
        public byte SwitchLine(Role role, int lineID)
        {
            ServerLine line = System.Array.Find(Lines, l => l.ID == lineID);
            if (line == null)
            {
                return 1;
            }
            if (role.LineID != lineID && LineCounts()[lineID] >= line.MaxRoles)
            {
                return 2;
            }
            lock (m_Lock)
            {
                role.LineID = lineID;
            }
            return 0;
        }

        /// <summary>
        /// The other roles in the world that share a position and have location sharing on.
        /// </summary>
        public List<Role> NearbyRoles(Role me)
        {
            List<Role> roles = new List<Role>();
            lock (m_Lock)
            {
                foreach (Session session in m_Online.Values)
                {
                    Role role = session.Role;
                    if (role != null && role != me && role.Position != null && role.Location == 0 && Option(role, 2) != 0)
                    {
                        roles.Add(role);
                    }
                }
            }
            return roles;
        }

        /// <summary>
        /// The role's setting (GameSettingType), on (1) where it never set it.
        /// </summary>
        public static byte Option(Role role, byte option)
        {
            byte state;
            return role.Options.TryGetValue(option, out state) ? state : (byte)1;
        }
    }

    public class ServerLine
    {
        public readonly int ID;
        public readonly string Name;
        public readonly int MaxRoles;

        public ServerLine(int id, string name, int maxRoles)
        {
            ID = id;
            Name = name;
            MaxRoles = maxRoles;
        }
    }

    public partial class Session
    {
        static partial void AddWorldRequests()
        {
            Add(GameMsgType.MSG_C2S_EnterZone, () => new GameMsg_C2S_EnterZone(), (s, m) => s.OnEnterZone((GameMsg_C2S_EnterZone)m));
            Add(GameMsgType.MSG_C2S_GetLineList, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_GetLineList), (s, m) => s.OnGetLineList());
            Add(GameMsgType.MSG_C2S_SwitchLine, () => new GameMsg_C2S_SwitchLine(), (s, m) => s.OnSwitchLine((GameMsg_C2S_SwitchLine)m));
            Add(GameMsgType.MSG_C2S_UpdateLBSPositon, () => new GameMsg_C2S_UpdateLBSPositon(), (s, m) => s.OnUpdateLBSPositon((GameMsg_C2S_UpdateLBSPositon)m));
            Add(GameMsgType.MSG_C2S_GetNearbyPlayers, () => new GameMsg_C2S_GetNearbyPlayers(), (s, m) => s.OnGetNearbyPlayers((GameMsg_C2S_GetNearbyPlayers)m));
            Add(GameMsgType.MSG_C2S_GetCDKeyInfo, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_GetCDKeyInfo), (s, m) => s.OnEntryInfo("CD key"));
            Add(GameMsgType.MSG_C2S_GetBindActivationInfo, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_GetBindActivationInfo), (s, m) => s.OnEntryInfo("bind activation"));
            Add(GameMsgType.MSG_C2S_ExperienceCardInfo, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_ExperienceCardInfo), (s, m) => s.OnExperienceCardInfo());
            Add(GameMsgType.MSG_C2S_GetAnnouncement, () => new GameMsg_C2S_GetAnnouncement(), (s, m) => s.OnGetAnnouncement((GameMsg_C2S_GetAnnouncement)m));
            Add(GameMsgType.MSG_C2S_GetRecompenstate, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_GetRecompenstate), (s, m) => s.OnGetRecompenstate());
        }

        /// <summary>
        /// The role is in the world (0) or a room; in the world it is told its kept settings, its first
        /// recharge, privilege and puzzle states.
        /// </summary>
        private void OnEnterZone(GameMsg_C2S_EnterZone request)
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            role.Location = request.m_nLocation;
            if (request.m_nLocation != 0)
            {
                return;
            }
            SendPlayerSettings(role);
            GameMsg_S2C_SyncFirstRechargeGiftState first = new GameMsg_S2C_SyncFirstRechargeGiftState();
            first.m_bOpen = role.Recharged == 0;
            Send(first);
            GameMsg_S2C_SyncRoleRecompenstate privilege = new GameMsg_S2C_SyncRoleRecompenstate();
            privilege.m_bOpen = m_World.Locked(() => role.RecompenstateTaken != System.DateTime.Today);
            Send(privilege);
            SendPuzzle(role);
        }

        private void SendPlayerSettings(Role role)
        {
            GameMsg_S2C_SendPlayerSetting settings = new GameMsg_S2C_SendPlayerSetting();
            // BeforeLbSData (3), the nearby players' list, follows the location sharing (2)
            m_World.Locked(() =>
            {
                settings.m_Options[1] = World.Option(role, 1);
                settings.m_Options[2] = World.Option(role, 2);
                settings.m_Options[3] = World.Option(role, 2);
                return true;
            });
            Send(settings);
        }

        private void SendPuzzle(Role role)
        {
            GameMsg_S2C_GetPuzzleInfoSuc puzzle = new GameMsg_S2C_GetPuzzleInfoSuc();
            puzzle.m_strHelpTitle = Tables.Tip("Puzzle_HelpTitle");
            puzzle.m_strHelpContent = Tables.Tip("Puzzle_HelpContent");
            puzzle.m_nPuzzleID = World.PuzzleID;
            puzzle.m_Pieces = (byte[])role.PuzzlePieces.Clone();
            puzzle.m_nNormalItem = World.PuzzleNormalItem;
            puzzle.m_nSpecialItem = World.PuzzleSpecialItem;
            Send(puzzle);
        }

        private void OnGetLineList()
        {
            Dictionary<int, int> counts = m_World.LineCounts();
            GameMsg_S2C_LineList reply = new GameMsg_S2C_LineList();
            foreach (ServerLine line in World.Lines)
            {
                reply.m_Lines.Add(new object[] { line.ID, line.Name, counts[line.ID], line.MaxRoles });
            }
            Send(reply);
        }

        /// <summary>
        /// A role moved to another line enters the world again there.
        /// </summary>
        private void OnSwitchLine(GameMsg_C2S_SwitchLine request)
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            int before = role.LineID;
            GameMsg_S2C_SwitchLineRes reply = new GameMsg_S2C_SwitchLineRes();
            reply.m_Res = m_World.SwitchLine(role, request.m_LineId);
            Send(reply);
            if (reply.m_Res == 0 && before != role.LineID)
            {
                Log.Write(m_strPeer + ": " + role.Name + " on line " + role.LineID);
                Send(EnterWorld(m_Account));
                SendWorldData();
            }
        }

        private void OnUpdateLBSPositon(GameMsg_C2S_UpdateLBSPositon request)
        {
            if (Role != null)
            {
                Role.Position = new float[] { request.m_fX, request.m_fY };
            }
        }

        private void OnGetNearbyPlayers(GameMsg_C2S_GetNearbyPlayers request)
        {
            if (Role == null)
            {
                return;
            }
            GameMsg_S2C_NearbyPlayers reply = new GameMsg_S2C_NearbyPlayers();
            reply.m_nType = request.m_LBSGetInfoType;
            reply.m_Roles.AddRange(m_World.NearbyRoles(Role));
            Send(reply);
        }

        /// <summary>
        /// The client reads no answer of it: it is logged.
        /// </summary>
        private void OnEntryInfo(string what)
        {
            Log.Write(m_strPeer + ": " + (Role != null ? Role.Name : "(no role)") + " asked for its " + what + ": none");
        }

        private void OnExperienceCardInfo()
        {
            if (Role != null)
            {
                GameMsg_S2C_ExperienceCardInfo reply = new GameMsg_S2C_ExperienceCardInfo();
                reply.m_nUsed = Role.TrialsUsed;
                reply.m_Items.AddRange(Role.TrialItems);
                Send(reply);
            }
        }

        /// <summary>
        /// The announcements where the client's version is not the table's (version 1), else that its
        /// list stands.
        /// </summary>
        private void OnGetAnnouncement(GameMsg_C2S_GetAnnouncement request)
        {
            if (request.m_AnnounceVersion == World.AnnouncementVersion)
            {
                Send(new Reply(GameMsgType.MSG_S2C_AnnoucementUpdated));
                return;
            }
            GameMsg_S2C_UpdateAnnouncement reply = new GameMsg_S2C_UpdateAnnouncement();
            reply.m_nVersion = World.AnnouncementVersion;
            reply.m_Rows.AddRange(Tables.Rows("Announcement.txt"));
            Send(reply);
        }

        /// <summary>
        /// The privilege's reward of the day: given, with the reward window's title and text; a second
        /// the same day is refused.
        /// </summary>
        private void OnGetRecompenstate()
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            if (!m_World.TakeRecompenstate(role))
            {
                GameMsg_S2C_GetRecompenstateFail fail = new GameMsg_S2C_GetRecompenstateFail();
                fail.m_strError = "Recompenstate_Taken";
                Send(fail);
                return;
            }
            GiveReward(World.RecompenstateReward);
            GameMsg_S2C_GetRecompenstateSuc reply = new GameMsg_S2C_GetRecompenstateSuc();
            reply.m_strTitle = Tables.Tip("Recompenstate_Title");
            reply.m_strContent = Tables.Tip("Recompenstate_Content");
            reply.m_Reward = World.RecompenstateReward;
            Send(reply);
        }
    }
}
