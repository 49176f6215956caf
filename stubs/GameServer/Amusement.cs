// Stand-in of the game server: the amusement park's rooms. A room is made in a scene of the park
// (res/Data/AmusementScene.txt), others come in when invited; each guest may use one device and strike
// poses, and may invite another onto its device. Two roles on one device may ask to be a couple there.
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Network;

namespace GameServer
{
    public partial class AmusementRoom
    {
        /// <summary>
        /// A room of the park: neither Other (no host) nor Constellation.
        /// </summary>
        public const byte ParkRoomType = 2;
        public const byte Capacity = 8;

        public uint RoomID;
        public byte SceneID;
        public byte TitleID;
        public string Name;
        public string Password;
        public uint HostID;
        public byte Type = ParkRoomType;
        public readonly List<Role> Guests = new List<Role>();
        /// <summary>
        /// The device each guest uses (none: absent) and the pose it strikes.
        /// </summary>
        public readonly Dictionary<uint, int> Devices = new Dictionary<uint, int>();
        public readonly Dictionary<uint, int> Poses = new Dictionary<uint, int>();
        /// <summary>
        /// Who invited whom onto which device, until answered.
        /// </summary>
        public readonly Dictionary<uint, int> DeviceInvites = new Dictionary<uint, int>();

        /// <summary>
        /// The other guests on the device of the role.
        /// </summary>
        public List<uint> Mates(uint roleID)
        {
            List<uint> mates = new List<uint>();
            int device;
            if (Devices.TryGetValue(roleID, out device))
            {
                foreach (KeyValuePair<uint, int> used in Devices)
                {
                    if (used.Key != roleID && used.Value == device)
                    {
                        mates.Add(used.Key);
                    }
                }
            }
            return mates;
        }
    }

    public partial class Role
    {
        public AmusementRoom AmusementRoom;
        /// <summary>
        /// The room a role was invited into, until it answers.
        /// </summary>
        public uint AmusementInvite;
    }

    public partial class World
    {
        private readonly Dictionary<uint, AmusementRoom> m_AmusementRooms = new Dictionary<uint, AmusementRoom>();
        private uint m_nNextAmusementRoom = 1;

        public AmusementRoom CreateAmusementRoom(Role host, byte sceneID, byte titleID, string name, string password)
        {
            lock (m_Lock)
            {
                AmusementRoom room = new AmusementRoom();
                room.RoomID = m_nNextAmusementRoom++;
                room.SceneID = sceneID;
                room.TitleID = titleID;
                room.Name = name;
                room.Password = password ?? string.Empty;
                room.HostID = host.RoleID;
                m_AmusementRooms[room.RoomID] = room;
                room.Guests.Add(host);
                host.AmusementRoom = room;
                return room;
            }
        }

        public AmusementRoom FindAmusementRoom(uint roomID)
        {
            lock (m_Lock)
            {
                AmusementRoom room;
                m_AmusementRooms.TryGetValue(roomID, out room);
                return room;
            }
        }

        /// <summary>
        /// The role leaves its room; the first guest left becomes host when the host leaves, and the
        /// room goes when it is empty. Returns the new host's id, or 0.
        /// </summary>
        public uint LeaveAmusementRoom(Role role)
        {
            lock (m_Lock)
            {
                AmusementRoom room = role.AmusementRoom;
                role.AmusementRoom = null;
                if (room == null)
                {
                    return 0;
                }
                room.Guests.Remove(role);
                room.Devices.Remove(role.RoleID);
                room.Poses.Remove(role.RoleID);
                if (room.Guests.Count == 0)
                {
                    m_AmusementRooms.Remove(room.RoomID);
                    return 0;
                }
                if (room.HostID == role.RoleID)
                {
                    room.HostID = room.Guests[0].RoleID;
                    return room.HostID;
                }
                return 0;
            }
        }
    }

    public partial class Session
    {
        private static void AddAmusementRequests()
        {
            Add(GameMsgType.MSG_C2S_RequestCreateAmusementRoom, () => new GameMsg_C2S_RequestCreateAmusementRoom(), (s, m) => s.OnCreateAmusementRoom((GameMsg_C2S_RequestCreateAmusementRoom)m));
            foreach (GameMsgType type in new GameMsgType[] { GameMsgType.MSG_C2S_QuitAmusementRoom, GameMsgType.MSG_C2S_KickAmusementPlayer,
                GameMsgType.MSG_C2S_ChangeAmusementRoomHost, GameMsgType.MSG_C2S_ChangeAmusementRoomInfo, GameMsgType.MSG_C2S_InviteAmusementPlayer,
                GameMsgType.MSG_C2S_AmusementInviteResponse, GameMsgType.MSG_C2S_DoAmusementAction })
            {
                GameMsgType msgType = type;
                Add(msgType, () => new GameMsg_C2S_Amusement(msgType), (s, m) => s.OnAmusement((GameMsg_C2S_Amusement)m));
            }
        }

        private void OnCreateAmusementRoom(GameMsg_C2S_RequestCreateAmusementRoom request)
        {
            if (Role == null)
            {
                return;
            }
            if (Role.AmusementRoom != null)
            {
                Send(AmusementMessages.Error(GameMsgType.MSG_S2C_EnterAmusementRoomFail, "Amusement_InRoom"));
                return;
            }
            AmusementRoom room = m_World.CreateAmusementRoom(Role, request.m_SceneID, request.m_TitleID, request.m_RoomName, request.m_Password);
            Log.Write(Role.Name + " made amusement room " + room.RoomID + " in scene " + room.SceneID);
            Send(EnterAmusementRoom(room));
        }

        /// <summary>
        /// The room as AmusementRoomInfo.doDecode reads it, for this role: its guests, the devices in use
        /// and the poses struck, no scene events, every device open to all.
        /// </summary>
        private Reply EnterAmusementRoom(AmusementRoom room)
        {
            Reply reply = new Reply(GameMsgType.MSG_S2C_RequestCreateAmusementRoomSuc);
            NetWriteBuffer body = reply.Body;
            body.PutUInt(room.RoomID);
            body.PutByte(room.SceneID);
            body.PutByte(room.TitleID);
            body.PutPerfixString(room.Name);
            body.PutBool(room.Password.Length > 0);
            body.PutPerfixString(room.Password);
            body.PutBool(room.HostID == Role.RoleID);
            body.PutByte(AmusementRoom.Capacity);
            body.PutByte(room.Type);
            lock (room)
            {
                body.PutUShort((ushort)room.Guests.Count);
                foreach (Role guest in room.Guests)
                {
                    AmusementMessages.PutPlayer(body, guest, (byte)(guest.RoleID == room.HostID ? 1 : 0), Items(guest));
                }
                body.PutUShort((ushort)(room.Devices.Count + room.Poses.Count));
                foreach (KeyValuePair<uint, int> used in room.Devices)
                {
                    Reply action = AmusementMessages.Action(1, used.Key, used.Value, PartnerType(room, used.Key), false);
                    body.PutBytes(action.Body.ToArray());
                }
                foreach (KeyValuePair<uint, int> pose in room.Poses)
                {
                    body.PutBytes(AmusementMessages.Action(6, pose.Key, pose.Value, 0, false).Body.ToArray());
                }
            }
            body.PutUShort(0);
            body.PutUShort(0);
            return reply;
        }

        /// <summary>
        /// Lover (1) when the role's mate on its device is its couple, else none.
        /// </summary>
        private byte PartnerType(AmusementRoom room, uint roleID)
        {
            Role role = m_World.FindRole(roleID);
            foreach (uint mate in room.Mates(roleID))
            {
                if (role != null && role.Couple != null && role.Couple.Partner(roleID) == mate)
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Sends the message to every guest of the room.
        /// </summary>
        private void SendRoom(AmusementRoom room, GameMsgBase msg)
        {
            List<Role> guests;
            lock (room)
            {
                guests = new List<Role>(room.Guests);
            }
            foreach (Role guest in guests)
            {
                Session session = m_World.FindSession(guest.RoleID);
                if (session != null)
                {
                    session.Send(msg);
                }
            }
        }

        private void OnAmusement(GameMsg_C2S_Amusement request)
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            if (request.m_nMsgType == (ushort)GameMsgType.MSG_C2S_AmusementInviteResponse)
            {
                OnAmusementInviteResponse(request);
                return;
            }
            AmusementRoom room = role.AmusementRoom;
            if (room == null)
            {
                return;
            }
            // the room's guests, devices and poses change under its lock (other sessions' threads
            // read and change them too)
            lock (room)
            {
                OnAmusementRoom(role, room, request);
            }
        }

        private void OnAmusementRoom(Role role, AmusementRoom room, GameMsg_C2S_Amusement request)
        {
            switch ((GameMsgType)request.m_nMsgType)
            {
                case GameMsgType.MSG_C2S_QuitAmusementRoom:
                    // a room left to nowhere named goes back to the park's hall
                    QuitAmusementRoom(role, 0, 0, request.m_Byte == 0 ? (byte)RoomQuitToOther.AmusementHall : request.m_Byte);
                    break;
                case GameMsgType.MSG_C2S_KickAmusementPlayer:
                    Role kicked = m_World.FindRole(request.m_RoleID);
                    if (room.HostID != role.RoleID || kicked == null || kicked.AmusementRoom != room)
                    {
                        Send(AmusementMessages.Error(GameMsgType.MSG_S2C_KickAmusementPlayerFail, "Amusement_KickFail"));
                        return;
                    }
                    Session kickedSession = m_World.FindSession(kicked.RoleID);
                    if (kickedSession != null)
                    {
                        kickedSession.QuitAmusementRoom(kicked, 1, role.RoleID, (byte)RoomQuitToOther.AmusementHall);
                    }
                    break;
                case GameMsgType.MSG_C2S_ChangeAmusementRoomHost:
                    Role host = m_World.FindRole(request.m_RoleID);
                    if (room.HostID != role.RoleID || host == null || host.AmusementRoom != room)
                    {
                        Send(AmusementMessages.Error(GameMsgType.MSG_S2C_ChangeAmusementRoomHostFail, "Amusement_ChangeHostFail"));
                        return;
                    }
                    room.HostID = host.RoleID;
                    SendRoom(room, AmusementMessages.Host(role.RoleID, host.RoleID, room.Password));
                    break;
                case GameMsgType.MSG_C2S_ChangeAmusementRoomInfo:
                    if (room.HostID != role.RoleID || string.IsNullOrEmpty(request.m_Name))
                    {
                        Send(AmusementMessages.Error(GameMsgType.MSG_S2C_ChangeAmusementRoomInfoFail, "Amusement_ChangeInfoFail"));
                        return;
                    }
                    room.Name = request.m_Name;
                    room.Password = request.m_Password;
                    SendRoom(room, AmusementMessages.RoomInfo(room));
                    break;
                case GameMsgType.MSG_C2S_InviteAmusementPlayer:
                    foreach (uint roleID in request.m_Roles)
                    {
                        Session invited = m_World.FindSession(roleID);
                        if (invited == null || invited.Role.AmusementRoom != null)
                        {
                            Send(AmusementMessages.Error(GameMsgType.MSG_S2C_InviteAmusementPlayerFail, "Amusement_InviteFail"));
                            return;
                        }
                        invited.Role.AmusementInvite = room.RoomID;
                        invited.Send(AmusementMessages.InviteNotice(role, room));
                    }
                    Send(new Reply(GameMsgType.MSG_S2C_InviteAmusementPlayerSuc));
                    break;
                case GameMsgType.MSG_C2S_DoAmusementAction:
                    OnAmusementAction(role, room, request.m_Action);
                    break;
            }
        }

        /// <summary>
        /// Takes the role out of its room: the role is told where it goes, the others who left and
        /// who is host now.
        /// </summary>
        private void QuitAmusementRoom(Role role, byte quitType, uint kickerID, byte quitTo)
        {
            AmusementRoom room = role.AmusementRoom;
            uint newHost = m_World.LeaveAmusementRoom(role);
            Send(AmusementMessages.QuitRoom(quitType, kickerID, quitTo));
            SendRoom(room, AmusementMessages.QuitPlayer(role.RoleID, newHost, room.Password));
        }

        /// <summary>
        /// An invited role that accepts comes into the room (the others are told); one that refuses
        /// is not. The room must still be there and have room.
        /// </summary>
        private void OnAmusementInviteResponse(GameMsg_C2S_Amusement request)
        {
            Role role = Role;
            AmusementRoom room = m_World.FindAmusementRoom(request.m_RoleID);
            bool invited = role.AmusementInvite == request.m_RoleID;
            role.AmusementInvite = 0;
            if (!request.m_Accept || !invited)
            {
                return;
            }
            if (room == null || role.AmusementRoom != null || room.Guests.Count >= AmusementRoom.Capacity)
            {
                Send(AmusementMessages.Error(GameMsgType.MSG_S2C_AmusementInviteResponseFail, "Amusement_RoomNotExist"));
                return;
            }
            JoinAmusementRoom(role, room);
        }

        /// <summary>
        /// The role comes into the room: the guests learn of it, it gets the room.
        /// </summary>
        private void JoinAmusementRoom(Role role, AmusementRoom room)
        {
            Reply enter = new Reply(GameMsgType.MSG_S2C_EnterAmusementPlayer);
            AmusementMessages.PutPlayer(enter.Body, role, 0, Items(role));
            lock (room)
            {
                SendRoom(room, enter);
                room.Guests.Add(role);
                role.AmusementRoom = room;
                Send(EnterAmusementRoom(room));
            }
            Log.Write(role.Name + " came into amusement room " + room.RoomID);
        }

        private void OnAmusementAction(Role role, AmusementRoom room, AmusementAction action)
        {
            switch (action.Type)
            {
                case 1:
                    UseDevice(role, room, action.ItemIndex, false);
                    break;
                case 2:
                    room.Devices.Remove(role.RoleID);
                    SendRoom(room, AmusementMessages.Action(2, role.RoleID, 0, 0, false));
                    break;
                case 3:
                    Session invited = m_World.FindSession(action.RoleID);
                    int device;
                    if (invited == null || invited.Role.AmusementRoom != room || !room.Devices.TryGetValue(role.RoleID, out device))
                    {
                        Send(AmusementMessages.Error(GameMsgType.MSG_S2C_DoAmusementActionFail, "Amusement_InviteFail"));
                        return;
                    }
                    room.DeviceInvites[action.RoleID] = device;
                    invited.Send(AmusementMessages.DeviceInvite(role, device));
                    break;
                case 4:
                    int invitedTo;
                    Session inviter = m_World.FindSession(action.RoleID);
                    if (!room.DeviceInvites.TryGetValue(role.RoleID, out invitedTo) || inviter == null)
                    {
                        return;
                    }
                    room.DeviceInvites.Remove(role.RoleID);
                    inviter.Send(AmusementMessages.DeviceAnswer(action.Accept, role.RoleID, invitedTo));
                    if (action.Accept)
                    {
                        UseDevice(role, room, invitedTo, false);
                    }
                    break;
                case 6:
                    room.Poses[role.RoleID] = action.ItemIndex;
                    SendRoom(room, AmusementMessages.Action(6, role.RoleID, action.ItemIndex, 0, false));
                    break;
                case 7:
                    room.Poses.Remove(role.RoleID);
                    SendRoom(room, AmusementMessages.Action(7, role.RoleID, 0, 0, false));
                    break;
                default:
                    OnTimeEggAction(role, room, action);
                    break;
            }
        }

        private void UseDevice(Role role, AmusementRoom room, int itemIndex, bool isInviter)
        {
            room.Devices[role.RoleID] = itemIndex;
            SendRoom(room, AmusementMessages.Action(1, role.RoleID, itemIndex, PartnerType(room, role.RoleID), isInviter));
            OpenTimeEggTogether(role, room, itemIndex);
        }
    }
}
