// Stand-in of the game server: the couple's requests, decoded as the client's doEncode writes them, and
// its replies, written as the client's doDecode reads them.
using LoveDance.Client.Network;

namespace GameServer
{
    /// <summary>
    /// A couple request that names a role: asking it, accepting or refusing its request (with the
    /// reason), or none (separating).
    /// </summary>
    public class GameMsg_C2S_Couple : GameMsgBase
    {
        public uint m_RoleId;
        public string m_Reason = string.Empty;

        public GameMsg_C2S_Couple(GameMsgType msgType)
            : base((int)msgType)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (m_nMsgType != (ushort)GameMsgType.MSG_C2S_SeparateCouple)
            {
                m_RoleId = DataIn.GetUInt();
            }
            if (m_nMsgType == (ushort)GameMsgType.MSG_C2S_RefuseCoupleApply)
            {
                m_Reason = DataIn.GetPerfixString();
            }
            return true;
        }
    }

    public static class CoupleMessages
    {
        public static Reply Apply(Role applicant)
        {
            Reply reply = new Reply(GameMsgType.MSG_S2C_GetCoupleApply);
            reply.Body.PutUInt(applicant.RoleID);
            reply.Body.PutPerfixString(applicant.Name);
            return reply;
        }

        /// <summary>
        /// The answer to a request, to the role that asked: who answered, and on agreement the pair.
        /// </summary>
        public static Reply Answer(Role answerer, bool agree, string reason, Couple pair)
        {
            Reply reply = new Reply(GameMsgType.MSG_S2C_GetCoupleReply);
            reply.Body.PutUInt(answerer.RoleID);
            reply.Body.PutPerfixString(answerer.Name);
            reply.Body.PutBool(agree);
            reply.Body.PutPerfixString(reason);
            reply.Body.PutUInt(pair != null ? pair.PairID : 0);
            reply.Body.PutUInt(pair != null ? pair.Date : 0);
            reply.Body.PutUInt(pair != null ? pair.SmallRoleID : 0);
            return reply;
        }

        public static Reply Accepted(Role applicant, Couple pair)
        {
            Reply reply = new Reply(GameMsgType.MSG_S2C_AcceptCoupleRequestSuc);
            reply.Body.PutUInt(applicant.RoleID);
            reply.Body.PutPerfixString(applicant.Name);
            reply.Body.PutUInt(pair.Date);
            reply.Body.PutUInt(pair.SmallRoleID);
            reply.Body.PutUInt(pair.PairID);
            return reply;
        }

        /// <summary>
        /// The role's "Couple" packet as CoupleData.SerializeCoupleData reads it.
        /// </summary>
        public static byte[] Packet(Role role)
        {
            NetWriteBuffer data = new NetWriteBuffer();
            Couple pair = role.Couple;
            data.PutBool(pair != null);
            if (pair != null)
            {
                Role partner = pair.Other(role);
                data.PutUInt(pair.PairID);
                data.PutUInt(partner.RoleID);
                data.PutPerfixString(partner.Name);
                data.PutUInt(pair.SmallRoleID);
                data.PutUInt(pair.Date);
                data.PutBool(pair.Married);
                data.PutUInt(pair.WeddingDate);
                data.PutInt(pair.Intimacy);
                data.PutPerfixString(string.Empty);
            }
            return data.ToArray();
        }
    }
}
