// Stand-in of the game server: the dance group ceremony. The group's leader or vice leader holds one (the first
// free, then 100 gold) on its line; the group's members enter its room, the holder picks rookies among the new
// members (a slot 1 to 8 each) and starts it, which welcomes them: they are new members no more.
using System;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Network;
using LoveDance.Client.Network.DanceGroup;
using LoveDance.Client.Network.DanceGroupCeremony;

namespace GameServer
{
    public class GroupCeremony
    {
        public const byte FreeCount = 1;
        public const uint Price = 100;
        public const int Seconds = 600;

        public DanceGroup_Ceremony_State State;
        public int LineID;
        public DateTime Ends;
        public uint HolderID;
        public readonly List<uint> Guests = new List<uint>();
        public readonly Dictionary<uint, int> Rookies = new Dictionary<uint, int>();
        public readonly List<uint> Welcomed = new List<uint>();
        public readonly Dictionary<uint, string> Introductions = new Dictionary<uint, string>();
    }

    public partial class World
    {
        private readonly Dictionary<uint, GroupCeremony> m_Ceremonies = new Dictionary<uint, GroupCeremony>();

        /// <summary>
        /// The group's ceremony, under GroupLock.
        /// </summary>
        public GroupCeremony Ceremony(uint groupID)
        {
            GroupCeremony ceremony;
            if (!m_Ceremonies.TryGetValue(groupID, out ceremony))
            {
                ceremony = new GroupCeremony();
                m_Ceremonies[groupID] = ceremony;
            }
            return ceremony;
        }
    }

    public partial class Session
    {
        static partial void AddCeremonyRequests()
        {
            AddGroup(GameMsgType.MSG_C2S_RequestApplyCeremony, (s, r, q) => s.OnApplyCeremony(r));
            AddGroup(GameMsgType.MSG_C2S_RequestRefreshCeremony, (s, r, q) => s.OnEnterCeremony(r, GameMsgType.MSG_S2C_RefreshCeremonyRes));
            AddGroup(GameMsgType.MSG_C2S_RequestEnterCeremony, (s, r, q) => s.OnEnterCeremony(r, GameMsgType.MSG_S2C_EnterCeremonyRes));
            AddGroup(GameMsgType.MSG_C2S_RequestQuitCeremony, (s, r, q) => s.OnQuitCeremony(r, r.RoleID, 0, q.GetByte()));
            AddGroup(GameMsgType.MSG_C2S_KickCeremonyPlayer, (s, r, q) => s.OnKickCeremonyPlayer(r, q.GetUInt()));
            AddGroup(GameMsgType.MSG_C2S_SetCeremonyRookie, (s, r, q) => s.OnSetCeremonyRookie(r, q.GetUInt(), q.GetInt()));
            AddGroup(GameMsgType.MSG_C2S_CancelCeremonyRookie, (s, r, q) => s.OnCancelCeremonyRookie(r, q.GetUInt()));
            AddGroup(GameMsgType.MSG_C2S_SaveCeremonyIntruduction, (s, r, q) =>
            {
                GroupCeremony ceremony = s.RunningCeremony(r);
                if (ceremony != null)
                {
                    ceremony.Introductions[r.RoleID] = q.GetPerfixString();
                }
                s.Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_SaveCeremonyIntruductionRes, w => w.PutByte((byte)(ceremony == null ? 1 : 0))));
            });
            AddGroup(GameMsgType.MSG_C2S_RequestStartCeremony, (s, r, q) => s.OnStartCeremony(r));
        }

        /// <summary>
        /// The ceremony's price, its group's state and how many it held, as a group member sees them.
        /// </summary>
        public void SendCeremonyState(Role role)
        {
            DanceGroup group = m_World.FindGroup(role.GroupID);
            if (group == null)
            {
                return;
            }
            GroupCeremony ceremony = m_World.Ceremony(group.ID);
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_SyncCeremonyConfig, w =>
            {
                w.PutByte(GroupCeremony.FreeCount);
                w.PutByte(2);
                w.PutUInt(GroupCeremony.Price);
                w.PutByte(0);
                w.PutByte(2);
                w.PutUInt(0);
                w.PutFloat(0f);
            }));
            Send(CeremonyState(ceremony));
        }

        private static GameMsg_S2C_Body CeremonyState(GroupCeremony ceremony)
        {
            return new GameMsg_S2C_Body(GameMsgType.MSG_S2C_SyncCeremonyState, w =>
            {
                w.PutByte((byte)ceremony.State);
                w.PutInt(ceremony.LineID);
                w.PutPerfixString(World.LineName(ceremony.LineID));
            });
        }

        private GroupCeremony RunningCeremony(Role role)
        {
            DanceGroup group = m_World.FindGroup(role.GroupID);
            GroupCeremony ceremony = group != null ? m_World.Ceremony(group.ID) : null;
            return ceremony != null && ceremony.State == DanceGroup_Ceremony_State.Ceremony_On ? ceremony : null;
        }

        /// <summary>
        /// The leader or vice leader holds the group's ceremony (errors: 1 no right, 2 one under way, 3 money).
        /// </summary>
        private void OnApplyCeremony(Role role)
        {
            GroupMember me;
            DanceGroup group = MyGroup(role, out me);
            GroupCeremony ceremony = group != null ? m_World.Ceremony(group.ID) : null;
            byte error = (byte)(me == null || me.Title < DanceGroupTitle.Vice_Leader ? 1
                : ceremony.State == DanceGroup_Ceremony_State.Ceremony_On ? 2
                : group.CeremonyCount >= GroupCeremony.FreeCount && !ChangeMoney(Money_Type.GoldCoin, -(int)GroupCeremony.Price) ? 3 : 0);
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_RequestApplyCeremonyRes, w => w.PutByte(error)));
            if (error != 0)
            {
                return;
            }
            ceremony.State = DanceGroup_Ceremony_State.Ceremony_On;
            ceremony.LineID = role.LineID;
            ceremony.Ends = DateTime.Now.AddSeconds(GroupCeremony.Seconds);
            ceremony.HolderID = role.RoleID;
            ceremony.Guests.Clear();
            ceremony.Rookies.Clear();
            ++group.CeremonyCount;
            foreach (GroupMember member in group.Members)
            {
                SendTo(member.RoleID, new GameMsg_S2C_Body(GameMsgType.MSG_S2C_SyncCermonyApplyTimes, w => w.PutInt(group.CeremonyCount)));
                SendTo(member.RoleID, CeremonyState(ceremony));
            }
        }

        /// <summary>
        /// A member enters the running ceremony's room (or asks it again): the room as the reply of that type; the
        /// other guests are told of a new one (error 1: no ceremony).
        /// </summary>
        private void OnEnterCeremony(Role role, GameMsgType replyType)
        {
            GroupCeremony ceremony = RunningCeremony(role);
            DanceGroup group = m_World.FindGroup(role.GroupID);
            if (ceremony == null)
            {
                Send(new GameMsg_S2C_Body(replyType, w => w.PutByte(1)));
                return;
            }
            if (!ceremony.Guests.Contains(role.RoleID))
            {
                foreach (uint guest in ceremony.Guests)
                {
                    SendTo(guest, new GameMsg_S2C_Body(GameMsgType.MSG_S2C_OtherPlayerEnterCeremony, w => PutCeremonyGuest(w, group, ceremony, role)));
                }
                ceremony.Guests.Add(role.RoleID);
            }
            Send(new GameMsg_S2C_Body(replyType, w =>
            {
                w.PutByte(0);
                w.PutByte((byte)ceremony.State);
                w.PutFloat((float)Math.Max(0, (ceremony.Ends - DateTime.Now).TotalSeconds));
                List<Role> guests = ceremony.Guests.ConvertAll(id => m_World.FindRole(id)).FindAll(g => g != null);
                w.PutUShort((ushort)guests.Count);
                foreach (Role guest in guests)
                {
                    PutCeremonyGuest(w, group, ceremony, guest);
                }
            }));
        }

        /// <summary>
        /// As CeremonyPlayerShowInfo.doDecode reads it: a member not yet welcomed by a ceremony is a new one.
        /// </summary>
        private static void PutCeremonyGuest(NetWriteBuffer w, DanceGroup group, GroupCeremony ceremony, Role guest)
        {
            int slot;
            bool rookie = ceremony.Rookies.TryGetValue(guest.RoleID, out slot);
            GroupMember member = group.Member(guest.RoleID);
            bool isNew = member != null && member.Title != DanceGroupTitle.Leader && !ceremony.Welcomed.Contains(guest.RoleID);
            w.PutUInt(guest.RoleID);
            w.PutPerfixString(guest.Name);
            w.PutByte(guest.Sex);
            w.PutByte(0);
            w.PutBool(false);
            w.PutUShort(0);
            w.PutByte((byte)(guest.RoleID == ceremony.HolderID ? ECeremonyPlayerType.Applicant : rookie ? ECeremonyPlayerType.Rookie : ECeremonyPlayerType.Null));
            w.PutInt(rookie ? slot : 0);
            w.PutByte((byte)(isNew ? EDBProperty.Rookie : EDBProperty.Normal));
            w.PutFloat(0f);
            w.PutFloat(0f);
            w.PutFloat(0f);
            w.PutFloat(0f);
            w.PutByte(0);
            w.PutUInt(0);
            w.PutUInt(0);
            w.PutInt(0);
            byte[] items = Items(guest);
            w.PutUShort((ushort)items.Length);
            w.PutBytes(items);
            w.PutUShort(2);
            w.PutUShort(0);
            w.PutBool(false);
        }

        /// <summary>
        /// The role leaves the room or is kicked out by kickerID; the guests left are told.
        /// </summary>
        private void OnQuitCeremony(Role role, uint roleID, uint kickerID, byte quitTo)
        {
            DanceGroup group = m_World.FindGroup(role.GroupID);
            GroupCeremony ceremony = group != null ? m_World.Ceremony(group.ID) : null;
            if (ceremony == null || !ceremony.Guests.Remove(roleID))
            {
                SendTo(roleID, new GameMsg_S2C_Body(GameMsgType.MSG_S2C_QuitCeremonyRes, w => PutQuit(w, 1, 0, 0, quitTo)));
                return;
            }
            ceremony.Rookies.Remove(roleID);
            SendTo(roleID, new GameMsg_S2C_Body(GameMsgType.MSG_S2C_QuitCeremonyRes, w => PutQuit(w, 0, (byte)(kickerID != 0 ? EQuitCeremonyReason.QuitCR_KickOut : EQuitCeremonyReason.QuitCR_Normal), kickerID, quitTo)));
            foreach (uint guest in ceremony.Guests)
            {
                SendTo(guest, new GameMsg_S2C_Body(GameMsgType.MSG_S2C_OtherPlayerQuitCeremony, w => w.PutUInt(roleID)));
            }
        }

        private static void PutQuit(NetWriteBuffer w, byte error, byte quitType, uint kickerID, byte quitTo)
        {
            w.PutByte(error);
            w.PutByte(quitType);
            w.PutUInt(kickerID);
            w.PutByte(quitTo);
        }

        /// <summary>
        /// The holder puts a guest out of the room (errors: 1 not the holder, 2 no such guest).
        /// </summary>
        private void OnKickCeremonyPlayer(Role role, uint roleID)
        {
            GroupCeremony ceremony = RunningCeremony(role);
            byte error = (byte)(ceremony == null || ceremony.HolderID != role.RoleID ? 1 : !ceremony.Guests.Contains(roleID) || roleID == role.RoleID ? 2 : 0);
            if (error == 0)
            {
                OnQuitCeremony(role, roleID, role.RoleID, 0);
            }
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_KickCeremonyPlayerRes, w => w.PutByte(error)));
        }

        /// <summary>
        /// The holder makes a new member among the guests a rookie in a free slot (errors: 1 not the holder, 2 no
        /// such guest or not a new member, 3 the slot taken or out of 1 to 8).
        /// </summary>
        private void OnSetCeremonyRookie(Role role, uint roleID, int slot)
        {
            GroupCeremony ceremony = RunningCeremony(role);
            DanceGroup group = m_World.FindGroup(role.GroupID);
            GroupMember member = group != null ? group.Member(roleID) : null;
            byte error = (byte)(ceremony == null || ceremony.HolderID != role.RoleID ? 1
                : !ceremony.Guests.Contains(roleID) || member == null || member.Title == DanceGroupTitle.Leader || ceremony.Welcomed.Contains(roleID) ? 2
                : slot < 1 || slot > 8 || ceremony.Rookies.ContainsValue(slot) ? 3 : 0);
            if (error == 0)
            {
                ceremony.Rookies[roleID] = slot;
                SyncRookie(group, ceremony, roleID, true);
            }
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_SetCeremonyRookieRes, w => w.PutByte(error)));
        }

        /// <summary>
        /// The holder takes a rookie back (errors: 1 not the holder, 2 not a rookie).
        /// </summary>
        private void OnCancelCeremonyRookie(Role role, uint roleID)
        {
            GroupCeremony ceremony = RunningCeremony(role);
            byte error = (byte)(ceremony == null || ceremony.HolderID != role.RoleID ? 1 : !ceremony.Rookies.Remove(roleID) ? 2 : 0);
            if (error == 0)
            {
                SyncRookie(m_World.FindGroup(role.GroupID), ceremony, roleID, false);
            }
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_CancelCeremonyRookieRes, w => w.PutByte(error)));
        }

        private void SyncRookie(DanceGroup group, GroupCeremony ceremony, uint roleID, bool isRookie)
        {
            Role rookie = m_World.FindRole(roleID);
            foreach (uint guest in ceremony.Guests)
            {
                SendTo(guest, new GameMsg_S2C_Body(GameMsgType.MSG_S2C_SyncCeremonyRookie, w =>
                {
                    w.PutUInt(roleID);
                    w.PutBool(isRookie);
                    PutCeremonyGuest(w, group, ceremony, rookie);
                }));
            }
        }

        /// <summary>
        /// The holder starts the ceremony (errors: 1 not the holder, 2 no rookie): every guest is told its rookies,
        /// who are welcomed; the group's ceremony is over (its members told), its guests leave the hall as they go.
        /// </summary>
        private void OnStartCeremony(Role role)
        {
            GroupCeremony ceremony = RunningCeremony(role);
            byte error = (byte)(ceremony == null || ceremony.HolderID != role.RoleID ? 1 : ceremony.Rookies.Count == 0 ? 2 : 0);
            if (error != 0)
            {
                Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_StartCeremonyRes, w =>
                {
                    w.PutByte(error);
                    w.PutUShort(0);
                }));
                return;
            }
            foreach (uint guest in ceremony.Guests)
            {
                SendTo(guest, new GameMsg_S2C_Body(GameMsgType.MSG_S2C_StartCeremonyRes, w =>
                {
                    w.PutByte(0);
                    w.PutUShort((ushort)ceremony.Rookies.Count);
                    foreach (KeyValuePair<uint, int> rookie in ceremony.Rookies)
                    {
                        w.PutInt(rookie.Value);
                        w.PutUInt(rookie.Key);
                        w.PutUInt(0);
                    }
                }));
            }
            ceremony.Welcomed.AddRange(ceremony.Rookies.Keys);
            ceremony.State = DanceGroup_Ceremony_State.Ceremony_NoCeremony;
            foreach (GroupMember member in m_World.FindGroup(role.GroupID).Members)
            {
                SendTo(member.RoleID, CeremonyState(ceremony));
            }
        }
    }
}
