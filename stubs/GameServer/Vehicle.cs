// Stand-in of the game server: vehicles. A role owning a vehicle's item (res/Data/Vehicle.txt: ID, ItemType, Name,
// MaxPassenger) calls it in an amusement room and rides it there; the others of the room see it. The owner
// invites roles of the room along while the vehicle has seats; getting off the owner's vehicle takes all off.
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Network;

namespace GameServer
{
    public partial class Role
    {
        /// <summary>
        /// The vehicle the role rides (0: none), its owner, its place on it and the room it rides in; the
        /// owners who invited it along.
        /// </summary>
        public uint VehicleID;
        public uint VehicleOwner;
        public byte VehiclePlace;
        public AmusementRoom VehicleRoom;
        public readonly List<uint> VehicleInvites = new List<uint>();

        public bool Rides
        {
            get { return VehicleID != 0 && VehicleRoom != null && VehicleRoom == AmusementRoom; }
        }
    }

    public partial class Session
    {
        private static void AddVehicleRequests()
        {
            foreach (GameMsgType type in new GameMsgType[] { GameMsgType.MSG_C2S_RequestUseVehicle, GameMsgType.MSG_C2S_RequestCancelVehicle,
                GameMsgType.MSG_C2S_InviteCarpoolVehicle, GameMsgType.MSG_C2S_ReplyCarpoolVehicle })
            {
                GameMsgType msgType = type;
                Add(msgType, () => new GameMsg_C2S_Vehicle(msgType), (s, m) => s.OnVehicle((GameMsg_C2S_Vehicle)m));
            }
        }

        /// <summary>
        /// The row of res/Data/Vehicle.txt of the id or of the item, or null.
        /// </summary>
        private static string[] VehicleRow(uint vehicleID, uint itemID)
        {
            foreach (string[] row in Tables.Rows("Vehicle.txt"))
            {
                if (row[0] == vehicleID.ToString() || row[1] == itemID.ToString())
                {
                    return row;
                }
            }
            return null;
        }

        private void OnVehicle(GameMsg_C2S_Vehicle request)
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            List<KeyValuePair<Session, GameMsgBase>> sends = new List<KeyValuePair<Session, GameMsgBase>>();
            lock (m_World.Lock)
            {
                AmusementRoom room = request.m_SceneID == (ushort)SceneMove.Amusement ? role.AmusementRoom : null;
                switch ((GameMsgType)request.m_nMsgType)
                {
                    case GameMsgType.MSG_C2S_RequestUseVehicle:
                        string[] row = VehicleRow(0, request.m_ItemID);
                        int error = row == null || !role.Items.Exists(item => item.Type == request.m_ItemID) ? 1 : room == null ? 2 : role.Rides ? 3 : 0;
                        sends.Add(Pair(this, StudioMessages.Byte(GameMsgType.MSG_S2C_RequestUseVehicleRes, error)));
                        if (error == 0)
                        {
                            Ride(role, role, uint.Parse(row[0]), 0, room, request.m_SceneID, sends);
                            Log.Write(role.Name + " rides its " + row[2]);
                        }
                        break;
                    case GameMsgType.MSG_C2S_RequestCancelVehicle:
                        sends.Add(Pair(this, StudioMessages.Byte(GameMsgType.MSG_S2C_RequestCancelVehicleRes, role.Rides ? 0 : 1)));
                        if (role.Rides)
                        {
                            bool isOwner = role.VehicleOwner == role.RoleID;
                            AmusementRoom rideRoom = role.VehicleRoom;
                            foreach (Role rider in new List<Role>(rideRoom.Guests))
                            {
                                if (rider == role || (isOwner && rider.Rides && rider.VehicleOwner == role.RoleID))
                                {
                                    Ride(rider, null, 0, 0, rideRoom, request.m_SceneID, sends);
                                }
                            }
                        }
                        break;
                    case GameMsgType.MSG_C2S_InviteCarpoolVehicle:
                        foreach (uint roleID in request.m_Roles)
                        {
                            Session other = m_World.FindSession(roleID);
                            if (role.Rides && role.VehicleOwner == role.RoleID && other != null && other.Role.AmusementRoom == room && !other.Role.VehicleInvites.Contains(role.RoleID))
                            {
                                other.Role.VehicleInvites.Add(role.RoleID);
                                sends.Add(Pair(other, VehicleMessages.Invite(role, role.VehicleID, request.m_SceneID)));
                            }
                        }
                        break;
                    case GameMsgType.MSG_C2S_ReplyCarpoolVehicle:
                        AnswerVehicleInvite(role, request, room, sends);
                        break;
                }
            }
            foreach (KeyValuePair<Session, GameMsgBase> send in sends)
            {
                send.Key.Send(send.Value);
            }
        }

        /// <summary>
        /// An invitation answered once: refused, the owner is told (3); taken, the role rides along where the
        /// owner still rides (else 1) with a seat free (else 2).
        /// </summary>
        private void AnswerVehicleInvite(Role role, GameMsg_C2S_Vehicle request, AmusementRoom room, List<KeyValuePair<Session, GameMsgBase>> sends)
        {
            Role owner = m_World.FindRole(request.m_InviterID);
            if (owner == null || !role.VehicleInvites.Remove(owner.RoleID))
            {
                return;
            }
            Session ownerSession = m_World.FindSession(owner.RoleID);
            if (!request.m_Accept)
            {
                if (ownerSession != null)
                {
                    sends.Add(Pair(ownerSession, StudioMessages.Byte(GameMsgType.MSG_S2C_ReplyCarpoolVehicle, 3)));
                }
                return;
            }
            string[] row = VehicleRow(owner.VehicleID, 0);
            int riders = 0;
            if (room != null)
            {
                riders = room.Guests.FindAll(guest => guest.Rides && guest.VehicleOwner == owner.RoleID).Count;
            }
            int error = room == null || !owner.Rides || owner.VehicleOwner != owner.RoleID || owner.VehicleRoom != room || role.Rides || row == null ? 1
                : riders >= int.Parse(row[3]) ? 2 : 0;
            sends.Add(Pair(this, StudioMessages.Byte(GameMsgType.MSG_S2C_ReplyCarpoolVehicle, error)));
            if (error == 0)
            {
                Ride(role, owner, owner.VehicleID, (byte)riders, room, request.m_SceneID, sends);
                Log.Write(role.Name + " rides along with " + owner.Name);
            }
        }

        /// <summary>
        /// The role on the owner's vehicle at the place (no owner: off it), told to every guest of the room.
        /// </summary>
        private void Ride(Role role, Role owner, uint vehicleID, byte place, AmusementRoom room, ushort sceneID, List<KeyValuePair<Session, GameMsgBase>> sends)
        {
            role.VehicleID = vehicleID;
            role.VehicleOwner = owner != null ? owner.RoleID : 0;
            role.VehiclePlace = place;
            role.VehicleRoom = owner != null ? room : null;
            GameMsgBase sync = VehicleMessages.Sync(role.RoleID, role.VehicleOwner, vehicleID, place, sceneID);
            foreach (Role guest in room.Guests)
            {
                Session session = m_World.FindSession(guest.RoleID);
                if (session != null)
                {
                    sends.Add(Pair(session, sync));
                }
            }
        }
    }
}
