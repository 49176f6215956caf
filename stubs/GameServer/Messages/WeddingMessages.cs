// Stand-in of the game server: the wedding's requests, decoded as the client's doEncode writes them, and
// its replies, written as the client's doDecode reads them.
using LoveDance.Client.Network;

namespace GameServer
{
    /// <summary>
    /// A wedding request, each read by its type: the room entered and its password, where the room is
    /// left to, the role kicked or given a part, the new password, the couple given red envelopes and
    /// how many, the couple whose envelopes are asked for.
    /// </summary>
    public class GameMsg_C2S_Wedding : GameMsgBase
    {
        public uint m_RoomID;
        public uint m_RoleID;
        public uint m_Count;
        public byte m_Byte;
        public string m_Text = string.Empty;
        public string m_Password = string.Empty;

        public GameMsg_C2S_Wedding(GameMsgType msgType)
            : base((int)msgType)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            switch ((GameMsgType)m_nMsgType)
            {
                case GameMsgType.MSG_C2S_EnterWeddingRoom:
                    m_RoomID = DataIn.GetUInt();
                    m_Password = DataIn.GetPerfixString();
                    break;
                case GameMsgType.MSG_C2S_QuitWeddingRoom:
                    m_Byte = DataIn.GetByte();
                    break;
                case GameMsgType.MSG_C2S_KickWeddingPlayer:
                case GameMsgType.MSG_C2S_GetCoupleRedEnvelopeGiftInfo:
                    m_RoleID = DataIn.GetUInt();
                    break;
                case GameMsgType.MSG_C2S_SetWeddingPlayerType:
                    m_RoleID = DataIn.GetUInt();
                    m_Byte = DataIn.GetByte();
                    break;
                case GameMsgType.MSG_C2S_ChangeWeddingRoomPwd:
                    m_Text = DataIn.GetPerfixString();
                    break;
                case GameMsgType.MSG_C2S_MoneyBlessingPair:
                    m_RoleID = DataIn.GetUInt();
                    m_Count = DataIn.GetUInt();
                    break;
            }
            return true;
        }
    }

    public static class WeddingMessages
    {
        public static Reply Prepare(uint time, string lineName, uint roomID)
        {
            Reply reply = new Reply(GameMsgType.MSG_S2C_NotifyWeddingPerpare);
            reply.Body.PutUInt(time);
            reply.Body.PutPerfixString(lineName);
            reply.Body.PutUInt(roomID);
            return reply;
        }

        public static Reply QuitRoom(byte quitTo)
        {
            Reply reply = new Reply(GameMsgType.MSG_S2C_QuitWeddingRoomSuc);
            reply.Body.PutByte(quitTo);
            return reply;
        }

        public static Reply PlayerType(GameMsgType msgType, uint roleID, byte type)
        {
            Reply reply = new Reply(msgType);
            reply.Body.PutUInt(roleID);
            reply.Body.PutByte(type);
            return reply;
        }

        public static Reply Start(WeddingRoom room, uint weddingDate, uint blessValue)
        {
            Reply reply = new Reply(GameMsgType.MSG_S2C_NotifyWeddingStart);
            reply.Body.PutUInt(room.GroomID);
            reply.Body.PutUInt(room.BrideID);
            reply.Body.PutUInt(weddingDate);
            reply.Body.PutUInt(blessValue);
            return reply;
        }
    }
}
