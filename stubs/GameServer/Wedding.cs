// Stand-in of the game server: weddings. A couple's wedding room is made when one of them first enters it
// from the hall (both are told its number); others enter it by its number and password. The couple set
// the guests' parts, kick guests and change the password; guests give red envelopes (paid in points) to
// the couple; either of the couple starts the wedding when both are there, and they are married. When the
// room's time is up the couple are told the wedding is over and the room is no longer theirs.
using System.Collections.Generic;
using System.Threading;
using LoveDance.Client.Common;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Wedding;

namespace GameServer
{
    public class WeddingRoom
    {
        /// <summary>
        /// Guests besides the couple.
        /// </summary>
        public const int Capacity = 8;
        /// <summary>
        /// Seconds the room waits for its wedding from its making, as the room's clock counts them down.
        /// </summary>
        public const uint WaitSeconds = 3600;

        public uint RoomID;
        public uint Made = Couple.Now();
        public Timer TimeUp;
        public string Name;
        public string Password = string.Empty;
        public Couple Pair;
        public uint GroomID;
        public uint BrideID;
        public readonly List<Role> Guests = new List<Role>();
        /// <summary>
        /// Each one's part (WeddingPlayerType).
        /// </summary>
        public readonly Dictionary<uint, byte> Types = new Dictionary<uint, byte>();

        public bool IsHost(uint roleID)
        {
            return roleID == GroomID || roleID == BrideID;
        }

        public uint Remain()
        {
            uint passed = Couple.Now() - Made;
            return passed < WaitSeconds ? WaitSeconds - passed : 0;
        }
    }

    public partial class Couple
    {
        public WeddingRoom WeddingRoom;
        /// <summary>
        /// The red envelopes given to the couple: by whom (in the order they first gave) and how many.
        /// </summary>
        public readonly List<KeyValuePair<Role, uint>> Gifts = new List<KeyValuePair<Role, uint>>();
        public uint BlessValue;
    }

    public partial class Role
    {
        public WeddingRoom WeddingRoom;
    }

    public partial class World
    {
        private readonly Dictionary<uint, WeddingRoom> m_WeddingRooms = new Dictionary<uint, WeddingRoom>();
        private uint m_nNextWeddingRoom = 1;

        /// <summary>
        /// The couple's room, made where it has none. The bool tells whether it was made now.
        /// </summary>
        public WeddingRoom CoupleWeddingRoom(Couple pair, out bool made)
        {
            lock (m_Lock)
            {
                made = pair.WeddingRoom == null;
                if (made)
                {
                    WeddingRoom room = new WeddingRoom();
                    room.RoomID = m_nNextWeddingRoom++;
                    room.Name = pair.First.Name + " & " + pair.Second.Name;
                    room.Pair = pair;
                    Role bride = pair.Bride();
                    room.BrideID = bride.RoleID;
                    room.GroomID = pair.Other(bride).RoleID;
                    m_WeddingRooms[room.RoomID] = room;
                    pair.WeddingRoom = room;
                }
                return pair.WeddingRoom;
            }
        }

        public WeddingRoom FindWeddingRoom(uint roomID)
        {
            lock (m_Lock)
            {
                WeddingRoom room;
                m_WeddingRooms.TryGetValue(roomID, out room);
                return room;
            }
        }

        /// <summary>
        /// The couple's room goes with their couple (separated or divorced).
        /// </summary>
        public void EndWeddingRoom(Couple pair)
        {
            lock (m_Lock)
            {
                if (pair.WeddingRoom != null)
                {
                    m_WeddingRooms.Remove(pair.WeddingRoom.RoomID);
                    pair.WeddingRoom = null;
                }
            }
        }
    }

    public partial class Session
    {
        /// <summary>
        /// Points one red envelope costs (the client's SystemManager reads it at login).
        /// </summary>
        public const uint RedEnvelopeValue = 10;

        private static void AddWeddingRequests()
        {
            Add(GameMsgType.MSG_C2S_EnterWeddingRoom, () => new GameMsg_C2S_Wedding(GameMsgType.MSG_C2S_EnterWeddingRoom), (s, m) => s.OnEnterWeddingRoom((GameMsg_C2S_Wedding)m));
            Add(GameMsgType.MSG_C2S_MoneyBlessingPair, () => new GameMsg_C2S_Wedding(GameMsgType.MSG_C2S_MoneyBlessingPair), (s, m) => s.OnMoneyBlessingPair((GameMsg_C2S_Wedding)m));
            Add(GameMsgType.MSG_C2S_GetCoupleRedEnvelopeGiftInfo, () => new GameMsg_C2S_Wedding(GameMsgType.MSG_C2S_GetCoupleRedEnvelopeGiftInfo), (s, m) => s.OnGetCoupleRedEnvelopeGiftInfo((GameMsg_C2S_Wedding)m));
            foreach (GameMsgType type in new GameMsgType[] { GameMsgType.MSG_C2S_QuitWeddingRoom, GameMsgType.MSG_C2S_KickWeddingPlayer,
                GameMsgType.MSG_C2S_SetWeddingPlayerType, GameMsgType.MSG_C2S_ChangeWeddingRoomPwd, GameMsgType.MSG_C2S_RequestStartWedding })
            {
                GameMsgType msgType = type;
                Add(msgType, () => new GameMsg_C2S_Wedding(msgType), (s, m) => s.OnWeddingRoom((GameMsg_C2S_Wedding)m));
            }
        }

        private void OnEnterWeddingRoom(GameMsg_C2S_Wedding request)
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            WeddingRoom room;
            if (request.m_RoomID == 0)
            {
                if (role.Couple == null)
                {
                    Send(AmusementMessages.Error(GameMsgType.MSG_S2C_EnterWeddingRoomFail, "WeddingHall_NoCouple"));
                    return;
                }
                bool made;
                room = m_World.CoupleWeddingRoom(role.Couple, out made);
                if (made)
                {
                    Log.Write(role.Name + " made wedding room " + room.RoomID);
                    SendBoth(role.Couple, WeddingMessages.Prepare(Couple.Now(), World.LineName(role.LineID), room.RoomID));
                    room.TimeUp = new Timer(delegate { EndWedding(room); }, null, WeddingRoom.WaitSeconds * 1000, Timeout.Infinite);
                }
            }
            else
            {
                room = m_World.FindWeddingRoom(request.m_RoomID);
                if (room == null)
                {
                    Send(AmusementMessages.Error(GameMsgType.MSG_S2C_EnterWeddingRoomFail, "WeddingHall_NoRoom"));
                    return;
                }
            }
            lock (room)
            {
                string error = null;
                if (role.WeddingRoom != null)
                {
                    error = "WeddingHall_InRoom";
                }
                else if (!room.IsHost(role.RoleID) && room.Password != request.m_Password)
                {
                    error = "WeddingHall_WrongPwd";
                }
                else if (!room.IsHost(role.RoleID) && room.Guests.FindAll(g => !room.IsHost(g.RoleID)).Count >= WeddingRoom.Capacity)
                {
                    error = "WeddingHall_Full";
                }
                if (error != null)
                {
                    Send(AmusementMessages.Error(GameMsgType.MSG_S2C_EnterWeddingRoomFail, error));
                    return;
                }
                byte type = (byte)(role.RoleID == room.GroomID ? WeddingPlayerType.Groom : (role.RoleID == room.BrideID ? WeddingPlayerType.Bride : WeddingPlayerType.Guest));
                room.Types[role.RoleID] = type;
                Reply enter = new Reply(GameMsgType.MSG_S2C_EnterWeddingPlayer);
                AmusementMessages.PutPlayer(enter.Body, role, type, Items(role));
                SendWeddingRoom(room, enter);
                room.Guests.Add(role);
                role.WeddingRoom = room;
                Send(EnterWeddingRoom(room));
            }
            Log.Write(role.Name + " came into wedding room " + room.RoomID);
        }

        /// <summary>
        /// The room as WeddingRoomWholeInfo.doDecode reads it, for this role.
        /// </summary>
        private Reply EnterWeddingRoom(WeddingRoom room)
        {
            Reply reply = new Reply(GameMsgType.MSG_S2C_EnterWeddingRoomSuc);
            NetWriteBuffer body = reply.Body;
            body.PutUInt(room.RoomID);
            body.PutPerfixString(room.Name);
            body.PutUInt(room.GroomID);
            body.PutUInt(room.BrideID);
            body.PutUInt(room.Pair.PairID);
            body.PutBool(room.Password.Length > 0);
            body.PutPerfixString(room.Password);
            body.PutBool(room.IsHost(Role.RoleID));
            body.PutByte((byte)MyWedding_Type.MyWedding_Normal);
            body.PutUInt(room.Pair.Married ? 0 : room.Remain());
            body.PutUShort((ushort)room.Guests.Count);
            foreach (Role guest in room.Guests)
            {
                AmusementMessages.PutPlayer(body, guest, room.Types[guest.RoleID], Items(guest));
            }
            return reply;
        }

        /// <summary>
        /// The room's time is up (where it is still the couple's): the couple are told the wedding is over, those
        /// in the room that it is no longer valid (no couple in it; they stay until they leave).
        /// </summary>
        private void EndWedding(WeddingRoom room)
        {
            room.TimeUp.Dispose();
            if (room.Pair.WeddingRoom != room)
            {
                return;
            }
            m_World.EndWeddingRoom(room.Pair);
            lock (room)
            {
                room.GroomID = room.BrideID = 0;
                Reply state = new Reply(GameMsgType.MSG_S2C_WeddingRoomStateChanged);
                state.Body.PutBool(false);
                SendWeddingRoom(room, state);
            }
            SendBoth(room.Pair, WeddingMessages.Prepare(0, string.Empty, room.RoomID));
            Log.Write("wedding room " + room.RoomID + " is over");
        }

        private void SendWeddingRoom(WeddingRoom room, GameMsgBase msg)
        {
            foreach (Role guest in room.Guests)
            {
                Session session = m_World.FindSession(guest.RoleID);
                if (session != null)
                {
                    session.Send(msg);
                }
            }
        }

        private void OnWeddingRoom(GameMsg_C2S_Wedding request)
        {
            Role role = Role;
            WeddingRoom room = role != null ? role.WeddingRoom : null;
            if (room == null)
            {
                return;
            }
            // the room's guests and parts change under its lock (other sessions' threads read them too)
            lock (room)
            {
                OnWeddingRoom(role, room, request);
            }
        }

        private void OnWeddingRoom(Role role, WeddingRoom room, GameMsg_C2S_Wedding request)
        {
            bool host = room.IsHost(role.RoleID);
            Role other = m_World.FindRole(request.m_RoleID);
            switch ((GameMsgType)request.m_nMsgType)
            {
                case GameMsgType.MSG_C2S_QuitWeddingRoom:
                    QuitWeddingRoom(role, room, request.m_Byte);
                    break;
                case GameMsgType.MSG_C2S_KickWeddingPlayer:
                    if (!host || other == null || other.WeddingRoom != room || room.IsHost(other.RoleID))
                    {
                        Send(AmusementMessages.Error(GameMsgType.MSG_S2C_KickWeddingPlayerFail, "Wedding_KickFail"));
                        return;
                    }
                    Session kicked = m_World.FindSession(other.RoleID);
                    LeaveWeddingRoom(other, room);
                    if (kicked != null)
                    {
                        kicked.Send(WeddingMessages.QuitRoom((byte)EWeddingRoomQuitTo.QuitTo_WeddingHall));
                    }
                    Reply kick = new Reply(GameMsgType.MSG_S2C_KickWeddingPlayerSuc);
                    kick.Body.PutUInt(other.RoleID);
                    SendWeddingRoom(room, kick);
                    break;
                case GameMsgType.MSG_C2S_SetWeddingPlayerType:
                    WeddingPlayerType type = (WeddingPlayerType)request.m_Byte;
                    if (!host || other == null || other.WeddingRoom != room || room.IsHost(other.RoleID)
                        || (type != WeddingPlayerType.BestMan && type != WeddingPlayerType.BridesMaid && type != WeddingPlayerType.Guest))
                    {
                        Send(AmusementMessages.Error(GameMsgType.MSG_S2C_SetWeddingPlayerTypeFail, "Wedding_SetTypeFail"));
                        return;
                    }
                    room.Types[other.RoleID] = request.m_Byte;
                    foreach (Role guest in room.Guests)
                    {
                        Session session = m_World.FindSession(guest.RoleID);
                        if (session != null)
                        {
                            session.Send(WeddingMessages.PlayerType(guest == role ? GameMsgType.MSG_S2C_SetWeddingPlayerTypeSuc : GameMsgType.MSG_S2C_SetWeddingPlayerType, other.RoleID, request.m_Byte));
                        }
                    }
                    break;
                case GameMsgType.MSG_C2S_ChangeWeddingRoomPwd:
                    if (!host)
                    {
                        Send(AmusementMessages.Error(GameMsgType.MSG_S2C_ChangeWeddingRoomPwdFail, "Wedding_ChangePwdFail"));
                        return;
                    }
                    room.Password = request.m_Text;
                    SendWeddingRoom(room, AmusementMessages.Error(GameMsgType.MSG_S2C_ChangeWeddingRoomPwdSuc, room.Password));
                    break;
                case GameMsgType.MSG_C2S_RequestStartWedding:
                    string error = null;
                    if (!host)
                    {
                        error = "Wedding_StartFail_NotHost";
                    }
                    else if (room.Pair.Married)
                    {
                        error = "Wedding_StartFail_Married";
                    }
                    else if (room.Guests.FindAll(g => room.IsHost(g.RoleID)).Count < 2)
                    {
                        error = "Wedding_StartFail_NotBoth";
                    }
                    if (error != null)
                    {
                        Reply fail = new Reply(GameMsgType.MSG_S2C_RequestStartWeddingFail);
                        fail.Body.PutByte(0);
                        fail.Body.PutPerfixString(error);
                        Send(fail);
                        return;
                    }
                    m_World.Marry(room.Pair);
                    Log.Write(room.Pair.First.Name + " and " + room.Pair.Second.Name + " are married");
                    SendWeddingRoom(room, WeddingMessages.Start(room, room.Pair.WeddingDate, room.Pair.BlessValue));
                    break;
            }
        }

        /// <summary>
        /// The role leaves the room (the others are told); the room stays for the couple.
        /// </summary>
        private void LeaveWeddingRoom(Role role, WeddingRoom room)
        {
            room.Guests.Remove(role);
            room.Types.Remove(role.RoleID);
            role.WeddingRoom = null;
            Reply quit = new Reply(GameMsgType.MSG_S2C_QuitWeddingPlayer);
            quit.Body.PutUInt(role.RoleID);
            SendWeddingRoom(room, quit);
        }

        private void QuitWeddingRoom(Role role, WeddingRoom room, byte quitTo)
        {
            LeaveWeddingRoom(role, room);
            Send(WeddingMessages.QuitRoom(quitTo == 0 ? (byte)EWeddingRoomQuitTo.QuitTo_WeddingHall : quitTo));
        }

        /// <summary>
        /// A guest's red envelopes to a couple, paid in points: the couple's bless value grows by them.
        /// </summary>
        private void OnMoneyBlessingPair(GameMsg_C2S_Wedding request)
        {
            Role role = Role;
            Couple pair = role != null && role.WeddingRoom != null ? role.WeddingRoom.Pair : null;
            if (pair == null || pair.PairID != request.m_RoleID || request.m_Count == 0)
            {
                Send(AmusementMessages.Error(GameMsgType.MSG_S2C_BlessingError, "Wedding_BlessFail"));
                return;
            }
            if (!ChangeMoney(Money_Type.MB, -(int)(request.m_Count * RedEnvelopeValue)))
            {
                Send(AmusementMessages.Error(GameMsgType.MSG_S2C_BlessingError, "Mall_Bill_Cash_Not_Enough"));
                return;
            }
            lock (pair)
            {
                int index = pair.Gifts.FindIndex(g => g.Key == role);
                uint given = index >= 0 ? pair.Gifts[index].Value : 0;
                KeyValuePair<Role, uint> gift = new KeyValuePair<Role, uint>(role, given + request.m_Count);
                if (index >= 0)
                {
                    pair.Gifts[index] = gift;
                }
                else
                {
                    pair.Gifts.Add(gift);
                }
                pair.BlessValue += request.m_Count;
            }
            Log.Write(role.Name + " gave " + request.m_Count + " red envelopes to couple " + pair.PairID);
            Send(new Reply(GameMsgType.MSG_S2C_MoneyBlessingPairSuc));
        }

        private void OnGetCoupleRedEnvelopeGiftInfo(GameMsg_C2S_Wedding request)
        {
            Couple pair = Role != null ? Role.Couple : null;
            Reply reply = new Reply(GameMsgType.MSG_S2C_GetCoupleRedEnvelopeGiftInfoResult);
            if (pair == null || pair.PairID != request.m_RoleID)
            {
                reply.Body.PutUShort(0);
                Send(reply);
                return;
            }
            lock (pair)
            {
                reply.Body.PutUShort((ushort)pair.Gifts.Count);
                foreach (KeyValuePair<Role, uint> gift in pair.Gifts)
                {
                    reply.Body.PutUInt(gift.Key.RoleID);
                    reply.Body.PutPerfixString(gift.Key.Name);
                    reply.Body.PutUInt(gift.Value);
                }
            }
            Send(reply);
        }
    }
}
