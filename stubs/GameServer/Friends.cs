// Stand-in of the game server: friends, black lists, friend applications and the temporary lists (chat
// mates, play mates) of the roles, kept under the world's lock. The error results are the tips keys the
// client shows.
using System;
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace GameServer
{
    public partial class Role
    {
        public readonly List<uint> Friends = new List<uint>();
        public readonly List<uint> BlackList = new List<uint>();
        /// <summary>
        /// The roles that asked this one to be friends, not yet answered.
        /// </summary>
        public readonly List<uint> Applicants = new List<uint>();
        public readonly List<uint> ChatMates = new List<uint>();
        public readonly List<uint> PlayMates = new List<uint>();
    }

    public partial class World
    {
        public const string PlayerNotExist = "Fri_PlayerNotExist";
        public const string FindNone = "Fri_FindNone";
        public const string AlreadyFriend = "Fri_ExitFriend";
        public const string NotOneself = "Fri_FindNotOneSelf";
        public const string BlockedBy = "Fri_BlockedBy";
        public const string NoApplication = "Fri_NoApplication";
        public const string NotFriend = "Fri_NotFriend";
        public const string NotInBlackList = "Fri_NotInBlackList";

        /// <summary>
        /// The role as the other sees it: its relation (1 friend, 7 it has black-listed the other) and
        /// whether it is online.
        /// </summary>
        public FriendEntry Entry(Role role, Role viewer)
        {
            lock (m_Lock)
            {
                FriendEntry entry = new FriendEntry();
                entry.Role = role;
                entry.Online = m_Online.ContainsKey(role.RoleID);
                if (viewer != null && role.BlackList.Contains(viewer.RoleID))
                {
                    entry.Relation = 7;
                }
                else if (viewer != null && role.Friends.Contains(viewer.RoleID))
                {
                    entry.Relation = 1;
                }
                return entry;
            }
        }

        /// <summary>
        /// The roles of one of the role's lists as it sees them.
        /// </summary>
        public List<FriendEntry> Entries(Role role, Func<Role, List<uint>> list)
        {
            List<uint> ids;
            lock (m_Lock)
            {
                ids = new List<uint>(list(role));
            }
            List<FriendEntry> entries = new List<FriendEntry>();
            foreach (uint id in ids)
            {
                Role other = FindRole(id);
                if (other != null)
                {
                    entries.Add(Entry(other, role));
                }
            }
            return entries;
        }

        /// <summary>
        /// By id, or the roles whose name holds the text (any case); never the role itself.
        /// </summary>
        public List<Role> FindRoles(Role role, bool byID, uint roleID, string name)
        {
            lock (m_Lock)
            {
                List<Role> found = new List<Role>();
                foreach (Role other in m_Roles.Values)
                {
                    bool match = byID ? other.RoleID == roleID : (name.Length > 0 && other.Name.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0);
                    if (match && other != role)
                    {
                        found.Add(other);
                    }
                }
                return found;
            }
        }

        public string Apply(Role role, Role target)
        {
            lock (m_Lock)
            {
                if (target == role)
                {
                    return NotOneself;
                }
                if (role.Friends.Contains(target.RoleID))
                {
                    return AlreadyFriend;
                }
                if (target.BlackList.Contains(role.RoleID))
                {
                    return BlockedBy;
                }
                role.BlackList.Remove(target.RoleID);
                if (!target.Applicants.Contains(role.RoleID))
                {
                    target.Applicants.Add(role.RoleID);
                }
                return null;
            }
        }

        /// <summary>
        /// Answers the applicant's application; accepted, the two are friends and off each other's black list.
        /// </summary>
        public string Answer(Role role, Role applicant, bool accept)
        {
            lock (m_Lock)
            {
                if (!role.Applicants.Remove(applicant.RoleID))
                {
                    return NoApplication;
                }
                if (accept)
                {
                    role.BlackList.Remove(applicant.RoleID);
                    applicant.BlackList.Remove(role.RoleID);
                    applicant.Applicants.Remove(role.RoleID);
                    if (!role.Friends.Contains(applicant.RoleID))
                    {
                        role.Friends.Add(applicant.RoleID);
                        applicant.Friends.Add(role.RoleID);
                    }
                }
                return null;
            }
        }

        public string RemoveFriend(Role role, Role other)
        {
            lock (m_Lock)
            {
                if (!role.Friends.Remove(other.RoleID))
                {
                    return NotFriend;
                }
                other.Friends.Remove(role.RoleID);
                return null;
            }
        }

        /// <summary>
        /// Black-lists the role; a friend stops being one on both sides. True where they were friends.
        /// </summary>
        public string Block(Role role, Role other, out bool wasFriend)
        {
            lock (m_Lock)
            {
                wasFriend = false;
                if (other == role)
                {
                    return NotOneself;
                }
                wasFriend = role.Friends.Remove(other.RoleID);
                other.Friends.Remove(role.RoleID);
                role.Applicants.Remove(other.RoleID);
                if (!role.BlackList.Contains(other.RoleID))
                {
                    role.BlackList.Add(other.RoleID);
                }
                return null;
            }
        }

        public string Unblock(Role role, uint roleID)
        {
            lock (m_Lock)
            {
                return role.BlackList.Remove(roleID) ? null : NotInBlackList;
            }
        }

        /// <summary>
        /// The role has black-listed the other.
        /// </summary>
        public bool Blocks(Role role, Role other)
        {
            lock (m_Lock)
            {
                return role.BlackList.Contains(other.RoleID);
            }
        }

        /// <summary>
        /// Two roles that talked in private are each other's chat mates, the last first.
        /// </summary>
        public void AddChatMates(Role role, Role other)
        {
            lock (m_Lock)
            {
                role.ChatMates.Remove(other.RoleID);
                role.ChatMates.Insert(0, other.RoleID);
                other.ChatMates.Remove(role.RoleID);
                other.ChatMates.Insert(0, role.RoleID);
            }
        }
    }

    public partial class Session
    {
        static partial void AddSocialRequests()
        {
            Add(GameMsgType.MSG_C2S_Chat, () => new GameMsg_C2S_Chat(), (s, m) => s.OnChat((GameMsg_C2S_Chat)m));
            Add(GameMsgType.MSG_C2S_GetTempListPlayerOnlineInfo, () => new GameMsg_C2S_Byte(GameMsgType.MSG_C2S_GetTempListPlayerOnlineInfo), (s, m) => s.OnGetTempList((GameMsg_C2S_Byte)m));
            Add(GameMsgType.MSG_C2S_FindPlayer, () => new GameMsg_C2S_FindPlayer(), (s, m) => s.OnFindPlayer((GameMsg_C2S_FindPlayer)m));
            AddRoleRequest(GameMsgType.MSG_C2S_SendFriendApply, (s, m) => s.OnSendFriendApply(m));
            AddRoleRequest(GameMsgType.MSG_C2S_AddBlackFriend, (s, m) => s.OnAddBlackFriend(m));
            AddRoleRequest(GameMsgType.MSG_C2S_AcceptApplication, (s, m) => s.OnAnswerApplication(m, true));
            AddRoleRequest(GameMsgType.MSG_C2S_RefuseApplication, (s, m) => s.OnAnswerApplication(m, false));
            AddRoleRequest(GameMsgType.MSG_C2S_RemoveFriend, (s, m) => s.OnRemoveFriend(m));
            AddRoleRequest(GameMsgType.MSG_C2S_AddBlackList, (s, m) => s.OnAddBlackList(m));
            AddRoleRequest(GameMsgType.MSG_C2S_RemoveBlackList, (s, m) => s.OnRemoveBlackList(m));
            Add(GameMsgType.MSG_C2S_GetBlackListOnlineInfo, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_GetBlackListOnlineInfo), (s, m) => s.OnGetBlackListOnlineInfo());
            AddMailRequests();
            AddCardRequests();
            AddBoardRequests();
            AddInfoCenterRequests();
        }

        static partial void AddBoardRequests();
        static partial void AddInfoCenterRequests();
        static partial void AddMailRequests();
        static partial void AddCardRequests();

        /// <summary>
        /// A request naming a role, handled with that role (null where none has that id) once this
        /// connection has one.
        /// </summary>
        private static void AddRoleRequest(GameMsgType msgType, Action<Session, Role> handle)
        {
            Add(msgType, () => new GameMsg_C2S_RoleID(msgType), (s, m) =>
            {
                if (s.Role != null)
                {
                    handle(s, s.m_World.FindRole(((GameMsg_C2S_RoleID)m).m_nRoleID));
                }
            });
        }

        /// <summary>
        /// The friends with their online state and the black list, which the client waits for at login, and
        /// the applications still waiting for its answer; the role's friends are told it came online.
        /// </summary>
        private void SendFriendData()
        {
            GameMsg_S2C_FriendList friends = new GameMsg_S2C_FriendList(GameMsgType.MSG_S2C_GetFrindInfoListResult);
            friends.m_Entries.AddRange(m_World.Entries(Role, r => r.Friends));
            Send(friends);
            GameMsg_S2C_FriendList black = new GameMsg_S2C_FriendList(GameMsgType.MSG_S2C_BlackList);
            black.m_Entries.AddRange(m_World.Entries(Role, r => r.BlackList));
            Send(black);
            foreach (FriendEntry applicant in m_World.Entries(Role, r => r.Applicants))
            {
                Send(new GameMsg_S2C_FriendEntry(GameMsgType.MSG_S2C_FriendApplication, applicant));
            }
            NotifyFriends();
        }

        /// <summary>
        /// Tells the role's friends in the world whether it is online now.
        /// </summary>
        private void NotifyFriends()
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            foreach (FriendEntry friend in m_World.Entries(role, r => r.Friends))
            {
                Session session = m_World.FindSession(friend.Role.RoleID);
                if (session != null)
                {
                    session.Send(new GameMsg_S2C_FriendEntry(GameMsgType.MSG_S2C_UpdateFriendListNotifyOnline, m_World.Entry(role, friend.Role)));
                }
            }
        }

        /// <summary>
        /// The role's chat mates or play mates (FriendTempType 1 or 0).
        /// </summary>
        private void OnGetTempList(GameMsg_C2S_Byte request)
        {
            if (Role == null)
            {
                return;
            }
            GameMsg_S2C_FriendList reply = new GameMsg_S2C_FriendList(GameMsgType.MSG_S2C_GetTempListPlayerInfoSuc);
            reply.m_nListType = request.m_nValue;
            reply.m_Entries.AddRange(m_World.Entries(Role, r => request.m_nValue == 1 ? r.ChatMates : r.PlayMates));
            Send(reply);
        }

        private void OnFindPlayer(GameMsg_C2S_FindPlayer request)
        {
            if (Role == null)
            {
                return;
            }
            List<Role> found = m_World.FindRoles(Role, request.m_nFindFriendTypeIndex == 0, request.m_nFindRoleID, request.m_strFindRoleName ?? string.Empty);
            if (found.Count == 0)
            {
                Send(new GameMsg_S2C_Text(GameMsgType.MSG_S2C_FindPlayerFail, World.FindNone));
                return;
            }
            GameMsg_S2C_FriendList reply = new GameMsg_S2C_FriendList(GameMsgType.MSG_S2C_FindPlayerResult);
            foreach (Role other in found)
            {
                reply.m_Entries.Add(m_World.Entry(other, Role));
            }
            Send(reply);
        }

        /// <summary>
        /// The application is kept for the role asked, and shown to it now where it is online.
        /// </summary>
        private void OnSendFriendApply(Role target)
        {
            string error = target == null ? World.PlayerNotExist : m_World.Apply(Role, target);
            if (error != null)
            {
                Send(new GameMsg_S2C_Text(GameMsgType.MSG_S2C_SendFriendApplyFail, error));
                return;
            }
            Send(new GameMsg_S2C_Text(GameMsgType.MSG_S2C_SENDFRIENDAPPLYSUC, target.Name));
            Session session = m_World.FindSession(target.RoleID);
            if (session != null)
            {
                session.Send(new GameMsg_S2C_FriendEntry(GameMsgType.MSG_S2C_FriendApplication, m_World.Entry(Role, target)));
            }
            Log.Write(m_strPeer + ": " + Role.Name + " asks " + target.Name + " to be friends");
        }

        /// <summary>
        /// A black-listed role asked to be a friend: it leaves the black list and the application goes.
        /// </summary>
        private void OnAddBlackFriend(Role target)
        {
            if (target == null || m_World.Unblock(Role, target.RoleID) != null)
            {
                Send(new GameMsg_S2C_Text(GameMsgType.MSG_S2C_AddBlackFriendFail, World.NotInBlackList));
                return;
            }
            Send(new GameMsg_S2C_UInt(GameMsgType.MSG_S2C_RemoveBlackListSuc, target.RoleID));
            OnSendFriendApply(target);
        }

        private void OnAnswerApplication(Role applicant, bool accept)
        {
            string error = applicant == null ? World.PlayerNotExist : m_World.Answer(Role, applicant, accept);
            if (error != null)
            {
                Send(new GameMsg_S2C_Text(accept ? GameMsgType.MSG_S2C_AcceptApplicationFail : GameMsgType.MSG_S2C_RefuseApplicaionFail, error));
                return;
            }
            if (!accept)
            {
                Send(new GameMsg_S2C_NoBody(GameMsgType.MSG_S2C_FriendRefuseSucc));
                return;
            }
            Send(new GameMsg_S2C_FriendEntry(GameMsgType.MSG_S2C_ACCEPTAPPLICATIONSUC, m_World.Entry(applicant, Role)));
            Send(new GameMsg_S2C_FriendEntry(GameMsgType.MSG_S2C_UpdateFriendListNotifyOnline, m_World.Entry(applicant, Role)));
            Session session = m_World.FindSession(applicant.RoleID);
            if (session != null)
            {
                session.Send(new GameMsg_S2C_FriendEntry(GameMsgType.MSG_S2C_NotifyHasBeenAccepted, m_World.Entry(Role, applicant)));
                session.Send(new GameMsg_S2C_FriendEntry(GameMsgType.MSG_S2C_UpdateFriendListNotifyOnline, m_World.Entry(Role, applicant)));
            }
            Log.Write(m_strPeer + ": " + Role.Name + " and " + applicant.Name + " are friends");
        }

        private void OnRemoveFriend(Role other)
        {
            string error = other == null ? World.PlayerNotExist : m_World.RemoveFriend(Role, other);
            if (error != null)
            {
                Send(new GameMsg_S2C_Text(GameMsgType.MSG_S2C_RemoveFriendFail, error));
                return;
            }
            Send(new GameMsg_S2C_UInt(GameMsgType.MSG_S2C_DeleteFriend_Suc, other.RoleID));
            TellRemoved(other);
        }

        private void TellRemoved(Role other)
        {
            Session session = m_World.FindSession(other.RoleID);
            if (session != null)
            {
                session.Send(new GameMsg_S2C_UInt(GameMsgType.MSG_S2C_DelFriendNotifyOnline, Role.RoleID));
            }
        }

        private void OnAddBlackList(Role other)
        {
            bool wasFriend = false;
            string error = other == null ? World.PlayerNotExist : m_World.Block(Role, other, out wasFriend);
            if (error != null)
            {
                Send(new GameMsg_S2C_Text(GameMsgType.MSG_S2C_AddBlackListFail, error));
                return;
            }
            Send(new GameMsg_S2C_FriendEntry(GameMsgType.MSG_S2C_ADDBLACKLISTSUCC, m_World.Entry(other, Role)));
            if (wasFriend)
            {
                TellRemoved(other);
            }
        }

        private void OnRemoveBlackList(Role other)
        {
            string error = other == null ? World.PlayerNotExist : m_World.Unblock(Role, other.RoleID);
            if (error != null)
            {
                Send(new GameMsg_S2C_Text(GameMsgType.MSG_S2C_RemoveBlackListFail, error));
                return;
            }
            Send(new GameMsg_S2C_UInt(GameMsgType.MSG_S2C_RemoveBlackListSuc, other.RoleID));
            Send(new Reply(GameMsgType.MSG_S2C_UpdateBlackListResult));
        }

        /// <summary>
        /// The black list with each role's state now; the friend window lists it anew when told the list changed.
        /// </summary>
        private void OnGetBlackListOnlineInfo()
        {
            if (Role == null)
            {
                return;
            }
            GameMsg_S2C_FriendList reply = new GameMsg_S2C_FriendList(GameMsgType.MSG_S2C_GetBlackListOnlineInfoSuc);
            reply.m_Entries.AddRange(m_World.Entries(Role, r => r.BlackList));
            Send(reply);
            Send(new Reply(GameMsgType.MSG_S2C_UpdateBlackListResult));
        }
    }
}
