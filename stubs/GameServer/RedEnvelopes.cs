// Stand-in of the game server: the dance groups' red envelopes. A paid recharge of a role in a group puts an
// envelope in its group (a tenth of the points as bound M, in five equal shares); each member opens it once for a
// share while shares are left, and its detail lists who took what. A role that chose to be anonymous sends its
// envelopes without its name.
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Network;

namespace GameServer
{
    public partial class Role
    {
        public bool EnvelopeAnonymous;
    }

    public class RedEnvelope
    {
        public const int Shares = 5;

        public uint ID;
        public uint GroupID;
        public string Sender;
        public int Amount;
        /// <summary>
        /// Who took a share: the role's id, name, share and when.
        /// </summary>
        public readonly List<RedEnvelopeShare> Taken = new List<RedEnvelopeShare>();

        public bool Finished
        {
            get { return Taken.Count >= Shares; }
        }

        public RedEnvelopeShare TakenBy(uint roleID)
        {
            return Taken.Find(t => t.RoleID == roleID);
        }
    }

    public class RedEnvelopeShare
    {
        public uint RoleID;
        public string Name;
        public int Amount;
        public uint Time;
    }

    public partial class World
    {
        /// <summary>
        /// The envelopes of all groups, under the groups' lock.
        /// </summary>
        private readonly List<RedEnvelope> m_Envelopes = new List<RedEnvelope>();
        private uint m_nNextEnvelopeID = 1;

        public List<RedEnvelope> Envelopes
        {
            get { return m_Envelopes; }
        }

        /// <summary>
        /// A paid recharge of the role: an envelope for its group, told to the members on line.
        /// </summary>
        public void RechargeEnvelope(Role role, int points)
        {
            int amount = points / 10;
            List<uint> members = new List<uint>();
            lock (GroupLock)
            {
                DanceGroup group = FindGroup(role.GroupID);
                if (group == null || amount < RedEnvelope.Shares)
                {
                    return;
                }
                RedEnvelope envelope = new RedEnvelope();
                envelope.ID = m_nNextEnvelopeID++;
                envelope.GroupID = group.ID;
                envelope.Sender = role.EnvelopeAnonymous ? string.Empty : role.Name;
                envelope.Amount = amount - amount % RedEnvelope.Shares;
                m_Envelopes.Add(envelope);
                group.Members.ForEach(m => members.Add(m.RoleID));
            }
            foreach (uint member in members)
            {
                Session session = FindSession(member);
                if (session != null)
                {
                    Reply notice = new Reply(GameMsgType.MSG_S2C_NewRedEnvelopeNotice);
                    notice.Body.PutPerfixString(role.EnvelopeAnonymous ? string.Empty : role.Name);
                    session.Send(notice);
                    session.SendEnvelopeCount();
                }
            }
        }
    }

    public partial class Session
    {
        /// <summary>
        /// What opening answers (RedEnvelope_Item.ShowOpenResult): 0 a share taken, 1 no such envelope, 2 not
        /// of the role's group, 3 opened before, 4 all shares taken.
        /// </summary>
        static partial void AddRedEnvelopeRequests()
        {
            Add(GameMsgType.MSG_C2S_GetCanGetRedEnevlopeNum, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_GetCanGetRedEnevlopeNum), (s, m) => s.SendEnvelopeCount());
            Add(GameMsgType.MSG_C2S_GetRedEnvelopeList, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_GetRedEnvelopeList), (s, m) => s.OnGetRedEnvelopeList());
            Add(GameMsgType.MSG_C2S_OpenRedEnvelope, () => new GameMsg_C2S_Body(GameMsgType.MSG_C2S_OpenRedEnvelope), (s, m) => s.OnOpenRedEnvelope(((GameMsg_C2S_Body)m).In.GetUInt()));
            Add(GameMsgType.MSG_C2S_GetRedEnvelopeDetail, () => new GameMsg_C2S_Body(GameMsgType.MSG_C2S_GetRedEnvelopeDetail), (s, m) => s.OnGetRedEnvelopeDetail(((GameMsg_C2S_Body)m).In.GetUInt()));
            Add(GameMsgType.MSG_C2S_SetAnonymity, () => new GameMsg_C2S_NoBody(GameMsgType.MSG_C2S_SetAnonymity), (s, m) => s.OnSetAnonymity());
        }

        /// <summary>
        /// The envelopes of the role's group, none for a role in no group.
        /// </summary>
        private List<RedEnvelope> GroupEnvelopes(Role role)
        {
            return m_World.Envelopes.FindAll(e => role.GroupID != 0 && e.GroupID == role.GroupID);
        }

        /// <summary>
        /// How many envelopes of its group the role can still open.
        /// </summary>
        public void SendEnvelopeCount()
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            int count;
            lock (m_World.GroupLock)
            {
                count = GroupEnvelopes(role).FindAll(e => !e.Finished && e.TakenBy(role.RoleID) == null).Count;
            }
            Send(new GameMsg_S2C_UInt(GameMsgType.MSG_S2C_UpdateRedEnvelopeNum, (uint)count));
        }

        private void OnGetRedEnvelopeList()
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            Reply reply = new Reply(GameMsgType.MSG_S2C_GetRedEnvelopeListResult);
            reply.Body.PutBool(role.EnvelopeAnonymous);
            reply.Body.PutBool(true);
            lock (m_World.GroupLock)
            {
                List<RedEnvelope> envelopes = GroupEnvelopes(role);
                reply.Body.PutUShort((ushort)envelopes.Count);
                foreach (RedEnvelope envelope in envelopes)
                {
                    RedEnvelopeShare mine = envelope.TakenBy(role.RoleID);
                    reply.Body.PutUInt(envelope.ID);
                    reply.Body.PutPerfixString(envelope.Sender);
                    reply.Body.PutBool(mine != null);
                    reply.Body.PutBool(envelope.Finished);
                    reply.Body.PutUInt(mine != null ? mine.Time : 0);
                }
            }
            Send(reply);
        }

        private void OnOpenRedEnvelope(uint envelopeID)
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            uint result;
            RedEnvelopeShare share;
            lock (m_World.GroupLock)
            {
                RedEnvelope envelope = m_World.Envelopes.Find(e => e.ID == envelopeID);
                share = envelope != null ? envelope.TakenBy(role.RoleID) : null;
                result = (uint)(envelope == null ? 1 : envelope.GroupID != role.GroupID ? 2 : share != null ? 3 : envelope.Finished ? 4 : 0);
                if (result == 0)
                {
                    share = new RedEnvelopeShare();
                    share.RoleID = role.RoleID;
                    share.Name = role.Name;
                    share.Amount = envelope.Amount / RedEnvelope.Shares;
                    share.Time = Couple.Now();
                    envelope.Taken.Add(share);
                }
            }
            if (result == 0)
            {
                ChangeMoney(Money_Type.MBbind, share.Amount);
            }
            Reply reply = new Reply(GameMsgType.MSG_S2C_OpenRedEnvelopeResult);
            reply.Body.PutUInt(result);
            reply.Body.PutUInt(envelopeID);
            reply.Body.PutByte((byte)Money_Type.MBbind);
            reply.Body.PutInt(share != null ? share.Amount : 0);
            reply.Body.PutUInt(share != null ? share.Time : 0);
            Send(reply);
            SendEnvelopeCount();
        }

        /// <summary>
        /// The envelope's sender, amount and takers; an envelope not of the role's group fails (code 1).
        /// </summary>
        private void OnGetRedEnvelopeDetail(uint envelopeID)
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            Reply reply = new Reply(GameMsgType.MSG_S2C_GetRedEnvelopeDetailResult);
            lock (m_World.GroupLock)
            {
                RedEnvelope envelope = GroupEnvelopes(role).Find(e => e.ID == envelopeID);
                if (envelope == null)
                {
                    reply = new Reply(GameMsgType.MSG_S2C_GetRedEnvelopeDetailFail);
                    reply.Body.PutByte(1);
                }
                else
                {
                    reply.Body.PutByte((byte)Money_Type.MBbind);
                    reply.Body.PutPerfixString(envelope.Sender);
                    reply.Body.PutInt(envelope.Amount);
                    reply.Body.PutUShort((ushort)envelope.Taken.Count);
                    foreach (RedEnvelopeShare share in envelope.Taken)
                    {
                        reply.Body.PutPerfixString(share.Name);
                        reply.Body.PutInt(share.Amount);
                    }
                }
            }
            Send(reply);
        }

        private void OnSetAnonymity()
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            bool anonymous = m_World.Locked(() => role.EnvelopeAnonymous = !role.EnvelopeAnonymous);
            Reply reply = new Reply(GameMsgType.MSG_S2C_UpdateAnonymity);
            reply.Body.PutBool(anonymous);
            Send(reply);
        }
    }
}
