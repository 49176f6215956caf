// Stand-in of the game server: the amusement park's requests, decoded as the client's doEncode writes
// them, and its replies, written as the client's doDecode reads them.
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace GameServer
{
    public class GameMsg_C2S_RequestCreateAmusementRoom : GameMsgBase
    {
        public byte m_SceneID;
        public byte m_TitleID;
        public string m_RoomName;
        public string m_Password;

        public GameMsg_C2S_RequestCreateAmusementRoom()
            : base((int)GameMsgType.MSG_C2S_RequestCreateAmusementRoom)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_SceneID = DataIn.GetByte();
            m_TitleID = DataIn.GetByte();
            m_RoomName = DataIn.GetPerfixString();
            m_Password = DataIn.GetPerfixString();
            return true;
        }
    }

    /// <summary>
    /// The room's other requests, each read by its type: where the room is left to, the role kicked or
    /// made host, the new name and password, the roles invited, the answer to an invitation, an action.
    /// </summary>
    public class GameMsg_C2S_Amusement : GameMsgBase
    {
        public byte m_Byte;
        public uint m_RoleID;
        public string m_Name;
        public string m_Password;
        public bool m_Accept;
        public List<uint> m_Roles = new List<uint>();
        public AmusementAction m_Action;

        public GameMsg_C2S_Amusement(GameMsgType msgType)
            : base((int)msgType)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            switch ((GameMsgType)m_nMsgType)
            {
                case GameMsgType.MSG_C2S_QuitAmusementRoom:
                    m_Byte = DataIn.GetByte();
                    break;
                case GameMsgType.MSG_C2S_KickAmusementPlayer:
                case GameMsgType.MSG_C2S_ChangeAmusementRoomHost:
                    m_RoleID = DataIn.GetUInt();
                    break;
                case GameMsgType.MSG_C2S_ChangeAmusementRoomInfo:
                    m_Name = DataIn.GetPerfixString();
                    m_Password = DataIn.GetPerfixString();
                    break;
                case GameMsgType.MSG_C2S_InviteAmusementPlayer:
                    ushort count = DataIn.GetUShort();
                    for (int i = 0; i < count; ++i)
                    {
                        m_Roles.Add(DataIn.GetUInt());
                    }
                    break;
                case GameMsgType.MSG_C2S_AmusementInviteResponse:
                    m_Accept = DataIn.GetBool();
                    m_RoleID = DataIn.GetUInt();
                    break;
                case GameMsgType.MSG_C2S_DoAmusementAction:
                    m_Action = AmusementAction.Decode(DataIn);
                    break;
            }
            return true;
        }
    }

    /// <summary>
    /// An action as GameMsg_C2S_DoAmusementAction writes it: its type, then the parameter of that type
    /// (AmusementActionParam: 1 use a device, 2 leave it, 3 invite onto it, 4 answer, 6 pose, 7 end it,
    /// 8 time egg gifts, 9 commit the egg, 10 make it, 11 open it).
    /// </summary>
    public class AmusementAction
    {
        public byte Type;
        public int ItemIndex;
        public uint RoleID;
        public bool Accept;
        public string Words = string.Empty;
        public List<KeyValuePair<uint, byte>> Goods = new List<KeyValuePair<uint, byte>>();

        public static AmusementAction Decode(NetReadBuffer DataIn)
        {
            AmusementAction action = new AmusementAction();
            action.Type = DataIn.GetByte();
            switch (action.Type)
            {
                case 1:
                case 6:
                case 11:
                    action.ItemIndex = DataIn.GetByte();
                    break;
                case 3:
                    action.RoleID = DataIn.GetUInt();
                    break;
                case 4:
                    action.Accept = DataIn.GetBool();
                    action.RoleID = DataIn.GetUInt();
                    action.ItemIndex = DataIn.GetByte();
                    break;
                case 9:
                    action.Words = DataIn.GetPerfixString();
                    ushort count = DataIn.GetUShort();
                    for (int i = 0; i < count; ++i)
                    {
                        // a good: its item type, its index in the mall and how it is paid
                        uint item = DataIn.GetUInt();
                        action.Goods.Add(new KeyValuePair<uint, byte>(item, DataIn.GetByte()));
                        DataIn.GetByte();
                    }
                    break;
            }
            return action;
        }
    }

    public static class AmusementMessages
    {
        /// <summary>
        /// A guest as AmusementPlayer.doDecode reads it (and WeddingRoomPlayer, whose part, a
        /// WeddingPlayerType, stands where the host flag does): at the entry point, walking, on no
        /// vehicle, in its clothes, without a pet.
        /// </summary>
        public static void PutPlayer(NetWriteBuffer DataOut, Role role, byte part, byte[] items)
        {
            DataOut.PutUInt(role.RoleID);
            DataOut.PutPerfixString(role.Name);
            DataOut.PutByte(role.Sex);
            DataOut.PutByte(0);
            DataOut.PutByte(part);
            DataOut.PutBool(false);
            DataOut.PutUShort(0);
            DataOut.PutFloat(0f);
            DataOut.PutFloat(0f);
            DataOut.PutFloat(0f);
            DataOut.PutFloat(0f);
            DataOut.PutByte(0);
            DataOut.PutUInt(0);
            DataOut.PutUInt(0);
            DataOut.PutByte(0);
            DataOut.PutUShort((ushort)items.Length);
            DataOut.PutBytes(items);
            DataOut.PutUShort(2);
            DataOut.PutUShort(0);
            DataOut.PutBool(false);
        }

        /// <summary>
        /// The action of a role as the client's AmusementActionParam.doDecode of its type reads it.
        /// </summary>
        public static Reply Action(byte type, uint roleID, int itemIndex, byte partnerType, bool isInviter)
        {
            Reply reply = new Reply(GameMsgType.MSG_S2C_DoAmusementActionSuc);
            reply.Body.PutByte(type);
            reply.Body.PutUInt(roleID);
            if (type == 1)
            {
                reply.Body.PutByte((byte)itemIndex);
                reply.Body.PutByte(partnerType);
                reply.Body.PutFloat(0f);
                reply.Body.PutBool(isInviter);
                reply.Body.PutUShort(0);
            }
            else if (type == 6)
            {
                reply.Body.PutByte((byte)itemIndex);
            }
            return reply;
        }

        /// <summary>
        /// An invitation onto a device (AmusementActionParam_GetRequest): the inviter and its device.
        /// </summary>
        public static Reply DeviceInvite(Role inviter, int itemIndex)
        {
            Reply reply = new Reply(GameMsgType.MSG_S2C_DoAmusementActionSuc);
            reply.Body.PutByte(3);
            reply.Body.PutUInt(inviter.RoleID);
            reply.Body.PutPerfixString(inviter.Name);
            reply.Body.PutByte((byte)itemIndex);
            return reply;
        }

        /// <summary>
        /// The answer to a device invitation (AmusementActionParam_Response), to the inviter.
        /// </summary>
        public static Reply DeviceAnswer(bool accept, uint roleID, int itemIndex)
        {
            Reply reply = new Reply(GameMsgType.MSG_S2C_DoAmusementActionSuc);
            reply.Body.PutByte(4);
            reply.Body.PutBool(accept);
            reply.Body.PutUInt(roleID);
            reply.Body.PutByte((byte)itemIndex);
            return reply;
        }

        public static Reply Error(GameMsgType msgType, string error)
        {
            Reply reply = new Reply(msgType);
            reply.Body.PutPerfixString(error);
            return reply;
        }

        public static Reply InviteNotice(Role inviter, AmusementRoom room)
        {
            Reply reply = new Reply(GameMsgType.MSG_S2C_AmusementInviteNotice);
            reply.Body.PutUInt(inviter.RoleID);
            reply.Body.PutPerfixString(inviter.Name);
            reply.Body.PutBool(false);
            reply.Body.PutUShort(0);
            reply.Body.PutUInt(room.RoomID);
            reply.Body.PutPerfixString(room.Name);
            return reply;
        }

        public static Reply QuitRoom(byte quitType, uint kickerID, byte quitTo)
        {
            Reply reply = new Reply(GameMsgType.MSG_S2C_QuitAmusementRoomSuc);
            reply.Body.PutByte(quitType);
            reply.Body.PutUInt(kickerID);
            reply.Body.PutByte(quitTo);
            return reply;
        }

        public static Reply QuitPlayer(uint roleID, uint newHostID, string password)
        {
            Reply reply = new Reply(GameMsgType.MSG_S2C_QuitAmusementPlayer);
            reply.Body.PutUInt(roleID);
            reply.Body.PutUInt(newHostID);
            reply.Body.PutPerfixString(password);
            return reply;
        }

        public static Reply RoomInfo(AmusementRoom room)
        {
            Reply reply = new Reply(GameMsgType.MSG_S2C_ChangeAmusementRoomInfoSuc);
            reply.Body.PutPerfixString(room.Name);
            reply.Body.PutPerfixString(room.Password);
            reply.Body.PutBool(room.Password.Length > 0);
            return reply;
        }

        public static Reply Host(uint oldHostID, uint newHostID, string password)
        {
            Reply reply = new Reply(GameMsgType.MSG_S2C_ChangeAmusementRoomHostSuc);
            reply.Body.PutUInt(oldHostID);
            reply.Body.PutUInt(newHostID);
            reply.Body.PutPerfixString(password);
            return reply;
        }
    }
}
