// Stand-in of the game server: the studio's requests, decoded as the client's doEncode writes them, and its
// replies, written as the client's doDecode reads them.
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace GameServer
{
    /// <summary>
    /// A request of the studio, read by its type: the kind of studio made or entered, the group action,
    /// the backdrop, the state asked for, the role sent out, the roles invited, the answer to an invitation.
    /// </summary>
    public class GameMsg_C2S_Studio : GameMsgBase
    {
        public int m_Value;
        public uint m_RoleID;
        public bool m_Accept;
        public List<uint> m_Roles = new List<uint>();

        public GameMsg_C2S_Studio(GameMsgType msgType)
            : base((int)msgType)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            switch ((GameMsgType)m_nMsgType)
            {
                case GameMsgType.MSG_C2S_CreateStudio:
                case GameMsgType.MSG_C2S_ChangeCurtain:
                    m_Value = DataIn.GetUShort();
                    break;
                case GameMsgType.MSG_C2S_TryEnterMyStudio:
                case GameMsgType.MSG_C2S_ActivitySocialShare:
                case GameMsgType.MSG_C2S_ChangeMovement:
                case GameMsgType.MSG_C2S_StudioChangeState:
                case GameMsgType.MSG_C2S_StudioChangePlayerState:
                    m_Value = DataIn.GetByte();
                    break;
                case GameMsgType.MSG_C2S_StudioKickOutPlayer:
                    m_RoleID = DataIn.GetUInt();
                    break;
                case GameMsgType.MSG_C2S_InviteStudioPlayer:
                    ushort count = DataIn.GetUShort();
                    for (int i = 0; i < count; ++i)
                    {
                        m_Roles.Add(DataIn.GetUInt());
                    }
                    m_Value = DataIn.GetByte();
                    break;
                case GameMsgType.MSG_C2S_InviteeStudioResponse:
                    m_Accept = DataIn.GetBool();
                    m_RoleID = DataIn.GetUInt();
                    break;
            }
            return true;
        }
    }

    public static class StudioMessages
    {
        /// <summary>
        /// A reply of one byte (an error, a state) or none.
        /// </summary>
        public static Reply Byte(GameMsgType msgType, int value)
        {
            Reply reply = new Reply(msgType);
            reply.Body.PutByte((byte)value);
            return reply;
        }

        /// <summary>
        /// Whether a studio photo shared earns the first share's reward (GameMsg_S2C_CanSocialShareFirst).
        /// </summary>
        public static Reply CanShare(bool canShare)
        {
            Reply reply = new Reply(GameMsgType.MSG_S2C_MALL_CAN_SHARE);
            reply.Body.PutByte((byte)LoveDance.Client.Common.ShareUIFlag.Studio);
            reply.Body.PutBool(canShare);
            reply.Body.PutPerfixString(string.Empty);
            return reply;
        }

        public static Reply RoleID(GameMsgType msgType, uint roleID)
        {
            Reply reply = new Reply(msgType);
            reply.Body.PutUInt(roleID);
            return reply;
        }

        /// <summary>
        /// A player of the studio as StudioMsgPlayer.doDecode reads it: in its clothes, without a pet.
        /// </summary>
        public static void PutPlayer(NetWriteBuffer DataOut, Role role, byte pos, bool isHost, byte state, byte[] items)
        {
            DataOut.PutUInt(role.RoleID);
            DataOut.PutPerfixString(role.Name);
            DataOut.PutByte(role.Sex);
            DataOut.PutByte(0);
            DataOut.PutByte(pos);
            DataOut.PutBool(isHost);
            DataOut.PutByte(state);
            DataOut.PutBool(false);
            DataOut.PutUShort(0);
            DataOut.PutUShort((ushort)items.Length);
            DataOut.PutBytes(items);
            DataOut.PutUShort(2);
            DataOut.PutUShort(0);
            DataOut.PutBool(false);
        }
    }
}
