// Stand-in of the game server: the dance groups, their members (titles, contribution) and applicants. A group
// is created with a group card (item 31010) from the bag; its leader accepts or refuses who applies.
using System;
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Network;
using LoveDance.Client.Network.DanceGroup;

namespace GameServer
{
    public partial class Role
    {
        /// <summary>
        /// The role's group, 0 for none, and the groups it applied to.
        /// </summary>
        public uint GroupID;
        public readonly List<uint> AppliedGroups = new List<uint>();
    }

    public class GroupMember
    {
        public uint RoleID;
        public string Name;
        public Role Role;
        public DanceGroupTitle Title;
        public uint Contribution;
    }

    public class DanceGroup
    {
        public uint ID;
        public string Name;
        public ushort Logo;
        public string Profile;
        public string Announcement = string.Empty;
        public ushort Level = 1;
        public uint Honor;
        public uint Created;
        public readonly List<GroupMember> Members = new List<GroupMember>();
        public readonly List<uint> Applicants = new List<uint>();
        public int CeremonyCount;

        public const ushort MaxMembers = 30;
        public const uint MaxResource = 1000;

        /// <summary>
        /// Resources A, B and C, contributed as the items ResourceItems.
        /// </summary>
        public readonly uint[] Resources = new uint[3];
        public static readonly uint[] ResourceItems = { 31012, 31013, 31014 };

        public GroupMember Leader
        {
            get { return Members.Find(m => m.Title == DanceGroupTitle.Leader); }
        }

        public GroupMember Member(uint roleID)
        {
            return Members.Find(m => m.RoleID == roleID);
        }

        /// <summary>
        /// As the client's DanceGroupInfo.doDecode reads it (the hall's entry of the group).
        /// </summary>
        public void EncodeBrief(NetWriteBuffer w, Role reader)
        {
            w.PutUInt(ID);
            w.PutPerfixString(Name);
            w.PutUShort(Level);
            w.PutPerfixString(Leader != null ? Leader.Name : string.Empty);
            (Leader != null ? Leader.Role : new Role()).PutVip(w);
            w.PutUShort((ushort)Members.Count);
            w.PutUShort(MaxMembers);
            w.PutUInt(Honor);
            w.PutBool(reader != null && Applicants.Contains(reader.RoleID));
        }

        /// <summary>
        /// As MyDanceGroupInfo.doDecode reads it, then the members and the applicants.
        /// </summary>
        public void Encode(NetWriteBuffer w)
        {
            EncodeInfo(w);
            w.PutUShort((ushort)Members.Count);
            foreach (GroupMember member in Members)
            {
                EncodeMember(w, member);
            }
            w.PutUShort((ushort)Applicants.Count);
            foreach (uint applicant in Applicants)
            {
                w.PutUInt(applicant);
            }
        }

        /// <summary>
        /// As MyDanceGroupInfo.doDecode reads it.
        /// </summary>
        public void EncodeInfo(NetWriteBuffer w)
        {
            GroupMember leader = Leader;
            w.PutUInt(ID);
            w.PutPerfixString(Name);
            w.PutUShort(Level);
            w.PutUInt(leader != null ? leader.RoleID : 0);
            w.PutPerfixString(leader != null ? leader.Name : string.Empty);
            w.PutUShort(Logo);
            w.PutUShort(0);
            w.PutUShort(MaxMembers);
            w.PutUInt(Honor);
            foreach (uint res in Resources)
            {
                w.PutUInt(res);
            }
            for (int i = 0; i < Resources.Length; ++i)
            {
                w.PutUInt(MaxResource);
            }
            w.PutPerfixString(Announcement);
            w.PutPerfixString(Profile);
            w.PutUInt(Created);
            w.PutUInt(0);
            w.PutUInt(0);
            w.PutInt(CeremonyCount);
            w.PutUInt(0);
        }

        /// <summary>
        /// As DanceGroupMember.doDecode reads it.
        /// </summary>
        public static void EncodeMember(NetWriteBuffer w, GroupMember member)
        {
            w.PutUInt(member.RoleID);
            w.PutPerfixString(member.Name);
            w.PutByte((byte)member.Title);
            w.PutByte(0);
            w.PutUInt(member.Contribution);
            member.Role.PutVip(w);
        }
    }

    public partial class World
    {
        public const uint GroupCard = 31010;
        public const int GroupNameMax = 12;

        private readonly List<DanceGroup> m_Groups = new List<DanceGroup>();
        private uint m_nNextGroupID = 1;

        public object GroupLock
        {
            get { return m_Groups; }
        }

        public List<DanceGroup> Groups
        {
            get { return m_Groups; }
        }

        public DanceGroup FindGroup(uint groupID)
        {
            return m_Groups.Find(g => g.ID == groupID);
        }

        /// <summary>
        /// Result 0 and the new group with its creator as leader; else 1 for an empty or too long name, 2 for a
        /// name taken, 3 for a role in a group, 4 for no group card (the card is taken on success).
        /// </summary>
        public byte CreateGroup(Role role, string name, ushort logo, string profile, out DanceGroup group, out RoleItem card)
        {
            group = null;
            card = null;
            name = (name ?? string.Empty).Trim();
            if (name.Length == 0 || name.Length > GroupNameMax)
            {
                return 1;
            }
            if (m_Groups.Exists(g => g.Name == name))
            {
                return 2;
            }
            if (role.GroupID != 0)
            {
                return 3;
            }
            card = TakeBagItem(role, GroupCard, 1);
            if (card == null)
            {
                return 4;
            }
            group = new DanceGroup();
            group.ID = m_nNextGroupID++;
            group.Name = name;
            group.Logo = logo;
            group.Profile = profile ?? string.Empty;
            group.Created = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            group.Members.Add(new GroupMember { RoleID = role.RoleID, Name = role.Name, Role = role, Title = DanceGroupTitle.Leader });
            m_Groups.Add(group);
            role.GroupID = group.ID;
            role.AppliedGroups.Clear();
            return 0;
        }
    }

    public partial class Session
    {
        /// <summary>
        /// What applying answers: 1 no such group, 2 the role is in a group, 3 applied already, 4 five
        /// applications already, 5 the group is full.
        /// </summary>
        private const int MaxApplications = 5;

        static partial void AddDanceGroupRequests()
        {
            AddGroup(GameMsgType.MSG_C2S_GetDanceGroupInfoList, (s, r, q) => s.OnGetDanceGroupList(r, q.GetUInt(), q.GetUShort()));
            AddGroup(GameMsgType.MSG_C2S_GetDanceGroupInfo, (s, r, q) => s.OnGetDanceGroupInfo(r, q.GetUInt()));
            AddGroup(GameMsgType.MSG_C2S_CreateDanceGroup, (s, r, q) => s.OnCreateDanceGroup(r, q.GetPerfixString(), q.GetUShort(), q.GetPerfixString()));
            AddGroup(GameMsgType.MSG_C2S_RequestEnterDanceGroup, (s, r, q) => s.OnApplyDanceGroup(r, q.GetUInt()));
            AddGroup(GameMsgType.MSG_C2S_CancelRequestEnterDanceGroup, (s, r, q) => s.OnCancelApply(r, q.GetUInt()));
            AddGroup(GameMsgType.MSG_C2S_ReplyRequestEnterDanceGroup, (s, r, q) => s.OnReplyApply(r, q.GetUInt(), q.GetBool()));
            AddGroup(GameMsgType.MSG_C2S_RequestMyDanceGroup, (s, r, q) =>
            {
                s.Send(s.MyDanceGroup(r, q.GetInt()));
                s.SendCeremonyState(r);
            });
            AddGroup(GameMsgType.MSG_C2S_ExitDanceGroup, (s, r, q) => s.OnExitDanceGroup(r));
            AddGroup(GameMsgType.MSG_C2S_DismissDanceGroup, (s, r, q) => s.OnDismissDanceGroup(r));
            AddGroup(GameMsgType.MSG_C2S_ChangeDanceGroupLeader, (s, r, q) => s.OnChangeLeader(r, q.GetUInt()));
            AddGroup(GameMsgType.MSG_C2S_ChangeDanceGroupTitle, (s, r, q) => s.OnChangeTitle(r, q.GetUInt(), q.GetUInt()));
            AddGroup(GameMsgType.MSG_C2S_KickOutDanceGroupMember, (s, r, q) => s.OnKickOut(r, q.GetUInt()));
            AddGroup(GameMsgType.MSG_C2S_UpdateDanceGroupAnnouncement, (s, r, q) => s.OnUpdateAnnouncement(r, q.GetPerfixString()));
            AddGroup(GameMsgType.MSG_C2S_RequestContribute, (s, r, q) => s.OnContribute(r, new uint[] { q.GetUInt(), q.GetUInt(), q.GetUInt() }));
        }

        private void SendToMembers(DanceGroup group, GameMsgType type, System.Action<NetWriteBuffer> write)
        {
            foreach (GroupMember member in group.Members)
            {
                SendTo(member.RoleID, new GameMsg_S2C_Body(type, write));
            }
        }

        /// <summary>
        /// The role's group and its own member entry; null where it is in none.
        /// </summary>
        private DanceGroup MyGroup(Role role, out GroupMember me)
        {
            DanceGroup group = m_World.FindGroup(role.GroupID);
            me = group != null ? group.Member(role.RoleID) : null;
            return me != null ? group : null;
        }

        /// <summary>
        /// A member leaves (result 1: not in a group, 2: a leader with members passes the lead first); a leader
        /// alone closes the group.
        /// </summary>
        private void OnExitDanceGroup(Role role)
        {
            GroupMember me;
            DanceGroup group = MyGroup(role, out me);
            byte result = (byte)(group == null ? 1 : me.Title == DanceGroupTitle.Leader && group.Members.Count > 1 ? 2 : 0);
            if (result == 0)
            {
                group.Members.Remove(me);
                role.GroupID = 0;
                if (group.Members.Count == 0)
                {
                    m_World.Groups.Remove(group);
                }
                SendToMembers(group, GameMsgType.MSG_S2C_KickOutDanceGroupMember, w => w.PutUInt(role.RoleID));
            }
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_ExitDanceGroupResult, w => w.PutByte(result)));
        }

        /// <summary>
        /// The leader closes the group: every member is told it is gone (result 1: not the leader).
        /// </summary>
        private void OnDismissDanceGroup(Role role)
        {
            GroupMember me;
            DanceGroup group = MyGroup(role, out me);
            byte result = (byte)(group == null || me.Title != DanceGroupTitle.Leader ? 1 : 0);
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_DismissDanceGroupResult, w => w.PutByte(result)));
            if (result == 0)
            {
                m_World.Groups.Remove(group);
                foreach (GroupMember member in group.Members)
                {
                    Role left = m_World.FindRole(member.RoleID);
                    if (left != null)
                    {
                        left.GroupID = 0;
                    }
                }
                SendToMembers(group, GameMsgType.MSG_S2C_DanceGroupClosedNotify, w => { });
            }
        }

        /// <summary>
        /// The leader passes the lead to a member and becomes a member (result 1: not the leader, 2: no such
        /// member).
        /// </summary>
        private void OnChangeLeader(Role role, uint newLeaderID)
        {
            GroupMember me;
            DanceGroup group = MyGroup(role, out me);
            GroupMember target = group != null && newLeaderID != role.RoleID ? group.Member(newLeaderID) : null;
            byte result = (byte)(group == null || me.Title != DanceGroupTitle.Leader ? 1 : target == null ? 2 : 0);
            if (result == 0)
            {
                target.Title = DanceGroupTitle.Leader;
                me.Title = DanceGroupTitle.Member;
                SendToMembers(group, GameMsgType.MSG_S2C_UpdateDanceGroupMember, w => DanceGroup.EncodeMember(w, target));
                SendToMembers(group, GameMsgType.MSG_S2C_UpdateDanceGroupMember, w => DanceGroup.EncodeMember(w, me));
            }
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_ChangeDanceGroupLeaderResult, w => w.PutByte(result)));
        }

        /// <summary>
        /// A member of a higher title appoints another below it to a title below its own (result 1: no right,
        /// 2: no such member).
        /// </summary>
        private void OnChangeTitle(Role role, uint targetID, uint title)
        {
            GroupMember me;
            DanceGroup group = MyGroup(role, out me);
            GroupMember target = group != null ? group.Member(targetID) : null;
            byte result = (byte)(group == null || me.Title < DanceGroupTitle.Vice_Leader ? 1 : target == null ? 2
                : target.Title >= me.Title || title >= (uint)me.Title || title < (uint)DanceGroupTitle.Member ? 1 : 0);
            if (result == 0)
            {
                target.Title = (DanceGroupTitle)title;
                SendToMembers(group, GameMsgType.MSG_S2C_UpdateDanceGroupMember, w => DanceGroup.EncodeMember(w, target));
            }
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_ChangeDanceGroupTitleResult, w => w.PutByte(result)));
        }

        /// <summary>
        /// A member of a higher title removes one below it, who is told (result 1: no right, 2: no such member).
        /// </summary>
        private void OnKickOut(Role role, uint targetID)
        {
            GroupMember me;
            DanceGroup group = MyGroup(role, out me);
            GroupMember target = group != null ? group.Member(targetID) : null;
            byte result = (byte)(group == null || me.Title < DanceGroupTitle.Vice_Leader ? 1 : target == null ? 2 : target.Title >= me.Title ? 1 : 0);
            if (result == 0)
            {
                group.Members.Remove(target);
                Role removed = m_World.FindRole(targetID);
                if (removed != null)
                {
                    removed.GroupID = 0;
                }
                SendTo(targetID, new GameMsg_S2C_Body(GameMsgType.MSG_S2C_KickOutOfDanceGroupNotify, w => { }));
                SendToMembers(group, GameMsgType.MSG_S2C_KickOutDanceGroupMember, w => w.PutUInt(targetID));
            }
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_KickOutDanceGroupMemberResult, w => w.PutByte(result)));
        }

        /// <summary>
        /// A vice leader or the leader sets the announcement every member sees (result 1: no right).
        /// </summary>
        private void OnUpdateAnnouncement(Role role, string announcement)
        {
            GroupMember me;
            DanceGroup group = MyGroup(role, out me);
            byte result = (byte)(group == null || me.Title < DanceGroupTitle.Vice_Leader ? 1 : 0);
            if (result == 0)
            {
                group.Announcement = announcement;
                SendToMembers(group, GameMsgType.MSG_S2C_UpdateDanceGroupAnnouncementSuccess, w => w.PutPerfixString(announcement));
            }
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_UpdateDanceGroupAnnouncementResult, w => w.PutByte(result)));
        }

        /// <summary>
        /// The resource items given from the bag add to the group's resources and honor and to the member's
        /// contribution (result 1: not in a group, 2: too few of an item, 3: a resource over its top).
        /// </summary>
        private void OnContribute(Role role, uint[] counts)
        {
            GroupMember me;
            DanceGroup group = MyGroup(role, out me);
            byte result = (byte)(group == null ? 1 : 0);
            for (int i = 0; i < counts.Length && result == 0; ++i)
            {
                if (counts[i] > 0 && m_World.CountBagItem(role, DanceGroup.ResourceItems[i]) < counts[i])
                {
                    result = 2;
                }
                else if (group.Resources[i] + counts[i] > DanceGroup.MaxResource)
                {
                    result = 3;
                }
            }
            if (result == 0)
            {
                for (int i = 0; i < counts.Length; ++i)
                {
                    if (counts[i] > 0)
                    {
                        SendItems(m_World.TakeBagItem(role, DanceGroup.ResourceItems[i], (int)counts[i]));
                        group.Resources[i] += counts[i];
                        me.Contribution += counts[i];
                        group.Honor += counts[i];
                    }
                }
                SendToMembers(group, GameMsgType.MSG_S2C_UpdateMyDanceGroupInfo, w => group.EncodeInfo(w));
                SendToMembers(group, GameMsgType.MSG_S2C_UpdateDanceGroupMember, w => DanceGroup.EncodeMember(w, me));
            }
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_RequestContributeResult, w => w.PutByte(result)));
        }

        /// <summary>
        /// A request of a role in the world about the groups: handled under the groups' lock.
        /// </summary>
        private static void AddGroup(GameMsgType msgType, RoleHandler handle)
        {
            Add(msgType, () => new GameMsg_C2S_Body(msgType), (s, m) =>
            {
                Role role = s.Role;
                if (role != null)
                {
                    lock (s.m_World.GroupLock)
                    {
                        handle(s, role, ((GameMsg_C2S_Body)m).In);
                    }
                }
            });
        }

        private void SendTo(uint roleID, GameMsgBase msg)
        {
            Session session = m_World.FindSession(roleID);
            if (session != null)
            {
                session.Send(msg);
            }
        }

        /// <summary>
        /// The role's group as the world's firm building and the login read it (click place echoed); an empty
        /// group (id 0) for a role in none.
        /// </summary>
        private GameMsg_S2C_Body MyDanceGroup(Role role, int clickPlace)
        {
            DanceGroup group = m_World.FindGroup(role.GroupID);
            return new GameMsg_S2C_Body(GameMsgType.MSG_S2C_DanceGroupInfo, w =>
            {
                w.PutInt(clickPlace);
                (group ?? new DanceGroup { Name = string.Empty, Profile = string.Empty, Level = 0 }).Encode(w);
            });
        }

        /// <summary>
        /// The group's whole state to each member on line (after it changed hands or titles).
        /// </summary>
        private void SendGroupToMembers(DanceGroup group, uint except)
        {
            foreach (GroupMember member in group.Members)
            {
                if (member.RoleID != except)
                {
                    SendTo(member.RoleID, new GameMsg_S2C_Body(GameMsgType.MSG_S2C_SendMyDanceGroup, w => group.Encode(w)));
                }
            }
        }

        /// <summary>
        /// The groups from the 1-based begin index, count of them, best honor first then oldest.
        /// </summary>
        private void OnGetDanceGroupList(Role role, uint begin, ushort count)
        {
            List<DanceGroup> groups = new List<DanceGroup>(m_World.Groups);
            groups.Sort((a, b) => a.Honor != b.Honor ? b.Honor.CompareTo(a.Honor) : a.ID.CompareTo(b.ID));
            int first = (int)Math.Max(1, begin) - 1;
            List<DanceGroup> page = first < groups.Count ? groups.GetRange(first, Math.Min(count, groups.Count - first)) : new List<DanceGroup>();
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_SendDanceGroupInfoList, w =>
            {
                w.PutUInt((uint)groups.Count);
                w.PutUShort((ushort)page.Count);
                foreach (DanceGroup group in page)
                {
                    group.EncodeBrief(w, role);
                }
            }));
        }

        private void OnGetDanceGroupInfo(Role role, uint groupID)
        {
            DanceGroup group = m_World.FindGroup(groupID);
            if (group == null)
            {
                Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_GetDanceGroupInfoResult, w => w.PutByte(1)));
                return;
            }
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_SendSimpleDanceGroupInfo, w => group.EncodeBrief(w, role)));
        }

        private void OnCreateDanceGroup(Role role, string name, ushort logo, string profile)
        {
            DanceGroup group;
            RoleItem card;
            byte result = m_World.CreateGroup(role, name, logo, profile, out group, out card);
            SendItems(card);
            if (result == 0)
            {
                Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_SendMyDanceGroup, w => group.Encode(w)));
                SendCeremonyState(role);
            }
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_CreateDanceGroupResult, w => w.PutByte(result)));
        }

        private void OnApplyDanceGroup(Role role, uint groupID)
        {
            DanceGroup group = m_World.FindGroup(groupID);
            byte result = (byte)(group == null ? 1 : role.GroupID != 0 ? 2 : group.Applicants.Contains(role.RoleID) ? 3
                : role.AppliedGroups.Count >= MaxApplications ? 4 : group.Members.Count >= DanceGroup.MaxMembers ? 5 : 0);
            if (result == 0)
            {
                group.Applicants.Add(role.RoleID);
                role.AppliedGroups.Add(groupID);
                foreach (GroupMember member in group.Members)
                {
                    if (member.Title >= DanceGroupTitle.Vice_Leader)
                    {
                        SendTo(member.RoleID, new GameMsg_S2C_Body(GameMsgType.MSG_S2C_RequestEnterDanceGroup, w => w.PutUInt(role.RoleID)));
                    }
                }
            }
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_RequestEnterDanceGroupResult, w =>
            {
                w.PutByte(result);
                w.PutUInt(0);
            }));
        }

        private void OnCancelApply(Role role, uint groupID)
        {
            DanceGroup group = m_World.FindGroup(groupID);
            bool applied = group != null && group.Applicants.Remove(role.RoleID);
            role.AppliedGroups.Remove(groupID);
            if (applied)
            {
                foreach (GroupMember member in group.Members)
                {
                    SendTo(member.RoleID, new GameMsg_S2C_Body(GameMsgType.MSG_S2C_ReplyRequestEnterDanceGroup, w => w.PutUInt(role.RoleID)));
                }
            }
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_CancelRequestEnterDanceGroupResult, w => w.PutByte((byte)(applied ? 0 : 1))));
        }

        /// <summary>
        /// The leader (or a vice leader) lets an applicant in or refuses; result 1 for no right, 2 for no such
        /// applicant, 3 for an applicant now in another group, 4 for a full group.
        /// </summary>
        private void OnReplyApply(Role role, uint applicantID, bool allow)
        {
            DanceGroup group = m_World.FindGroup(role.GroupID);
            GroupMember me = group != null ? group.Member(role.RoleID) : null;
            Role applicant = m_World.FindRole(applicantID);
            byte result = (byte)(me == null || me.Title < DanceGroupTitle.Vice_Leader ? 1 : applicant == null || !group.Applicants.Contains(applicantID) ? 2
                : applicant.GroupID != 0 ? 3 : allow && group.Members.Count >= DanceGroup.MaxMembers ? 4 : 0);
            if (group != null && (result == 0 || result == 3))
            {
                group.Applicants.Remove(applicantID);
                foreach (GroupMember member in group.Members)
                {
                    SendTo(member.RoleID, new GameMsg_S2C_Body(GameMsgType.MSG_S2C_ReplyRequestEnterDanceGroup, w => w.PutUInt(applicantID)));
                }
            }
            if (result == 0 && applicant != null)
            {
                applicant.AppliedGroups.Remove(group.ID);
                if (allow)
                {
                    GroupMember joined = new GroupMember { RoleID = applicantID, Name = applicant.Name, Role = applicant, Title = DanceGroupTitle.Member };
                    foreach (GroupMember member in group.Members)
                    {
                        SendTo(member.RoleID, new GameMsg_S2C_Body(GameMsgType.MSG_S2C_AddDanceGroupMember, w => DanceGroup.EncodeMember(w, joined)));
                    }
                    group.Members.Add(joined);
                    foreach (uint other in applicant.AppliedGroups)
                    {
                        DanceGroup applied = m_World.FindGroup(other);
                        if (applied != null)
                        {
                            applied.Applicants.Remove(applicantID);
                        }
                    }
                    applicant.AppliedGroups.Clear();
                    applicant.GroupID = group.ID;
                    SendTo(applicantID, new GameMsg_S2C_Body(GameMsgType.MSG_S2C_RequestEnterDanceGroupSuccess, w => w.PutUInt(group.ID)));
                    SendTo(applicantID, new GameMsg_S2C_Body(GameMsgType.MSG_S2C_SendMyDanceGroup, w => group.Encode(w)));
                }
                else
                {
                    SendTo(applicantID, new GameMsg_S2C_Body(GameMsgType.MSG_S2C_DanceGroupBeRefuseRefresh, w => group.EncodeBrief(w, applicant)));
                }
            }
            Send(new GameMsg_S2C_Body(GameMsgType.MSG_S2C_ReplyRequestEnterDanceGroupResult, w => w.PutByte(result)));
        }
    }
}
