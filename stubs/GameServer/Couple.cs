// Stand-in of the game server: couples. A role asks another (who must be on line and single, as the
// asker must be); the other accepts (both become a couple, on the day it is) or refuses with a reason;
// either may separate them. Weddings, divorce, the studio, the amusement park, time eggs and vehicles
// add their requests here too (each in its own file).
using System;
using System.Collections.Generic;
using LoveDance.Client.Network;

namespace GameServer
{
    public partial class Couple
    {
        public uint PairID;
        public Role First;
        public Role Second;
        /// <summary>
        /// Seconds since 1970 of the day they became a couple, and of their wedding.
        /// </summary>
        public uint Date;
        public uint WeddingDate;
        /// <summary>
        /// The role on the bride's side where both are of one sex, else 0.
        /// </summary>
        public uint SmallRoleID;
        public bool Married;
        public int Intimacy;

        public Role Other(Role role)
        {
            return role == First ? Second : First;
        }

        public uint Partner(uint roleID)
        {
            return roleID == First.RoleID ? Second.RoleID : First.RoleID;
        }

        public static uint Now()
        {
            return (uint)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
        }
    }

    public partial class Role
    {
        public Couple Couple;
        /// <summary>
        /// The roles whose couple requests wait for this role's answer.
        /// </summary>
        public readonly List<uint> CoupleApplies = new List<uint>();
    }

    public partial class World
    {
        private uint m_nNextPairID = 1;

        /// <summary>
        /// The applicant's request is taken out; the two become a couple where it was there and both
        /// are single. Null, and nothing changed, otherwise.
        /// </summary>
        public Couple MakeCouple(Role applicant, Role accepter)
        {
            lock (m_Lock)
            {
                lock (accepter.CoupleApplies)
                {
                    if (!accepter.CoupleApplies.Remove(applicant.RoleID) || applicant.Couple != null || accepter.Couple != null)
                    {
                        return null;
                    }
                }
                Couple pair = new Couple();
                pair.PairID = m_nNextPairID++;
                pair.First = applicant;
                pair.Second = accepter;
                pair.Date = Couple.Now();
                pair.SmallRoleID = applicant.Sex == accepter.Sex ? accepter.RoleID : 0;
                applicant.Couple = pair;
                accepter.Couple = pair;
                return pair;
            }
        }

        public void EndCouple(Couple pair)
        {
            lock (m_Lock)
            {
                pair.First.Couple = null;
                pair.Second.Couple = null;
            }
            EndWeddingRoom(pair);
        }

        public void Marry(Couple pair)
        {
            lock (m_Lock)
            {
                pair.Married = true;
                pair.WeddingDate = Couple.Now();
            }
        }
    }

    public partial class Session
    {
        static partial void AddCoupleRequests()
        {
            foreach (GameMsgType type in new GameMsgType[] { GameMsgType.MSG_C2S_SendCoupleApply, GameMsgType.MSG_C2S_AcceptCoupleApply,
                GameMsgType.MSG_C2S_RefuseCoupleApply, GameMsgType.MSG_C2S_SeparateCouple })
            {
                GameMsgType msgType = type;
                Add(msgType, () => new GameMsg_C2S_Couple(msgType), (s, m) => s.OnCouple((GameMsg_C2S_Couple)m));
            }
            AddAmusementRequests();
            AddStudioRequests();
            AddVehicleRequests();
            AddWeddingRequests();
            AddDivorceRequests();
            AddTimeEggRequests();
        }

        private void OnCouple(GameMsg_C2S_Couple request)
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            Session other = m_World.FindSession(request.m_RoleId);
            switch ((GameMsgType)request.m_nMsgType)
            {
                case GameMsgType.MSG_C2S_SendCoupleApply:
                    if (other == null || other.Role == role)
                    {
                        return;
                    }
                    if (role.Couple != null || other.Role.Couple != null)
                    {
                        Send(CoupleMessages.Answer(other.Role, false, "Already a couple.", null));
                        return;
                    }
                    lock (other.Role.CoupleApplies)
                    {
                        if (!other.Role.CoupleApplies.Contains(role.RoleID))
                        {
                            other.Role.CoupleApplies.Add(role.RoleID);
                        }
                    }
                    other.Send(CoupleMessages.Apply(role));
                    break;
                case GameMsgType.MSG_C2S_AcceptCoupleApply:
                    Role applicant = m_World.FindRole(request.m_RoleId);
                    Couple pair = applicant != null ? m_World.MakeCouple(applicant, role) : null;
                    if (pair == null)
                    {
                        Send(AmusementMessages.Error(GameMsgType.MSG_S2C_AcceptCoupleRequestFail, role.Couple != null ? "Couple_AcceptFail_HasCouple" : "Couple_AcceptFail_NoApply"));
                        return;
                    }
                    Log.Write(applicant.Name + " and " + role.Name + " are a couple");
                    Send(CoupleMessages.Accepted(applicant, pair));
                    if (other != null)
                    {
                        other.Send(CoupleMessages.Answer(role, true, string.Empty, pair));
                    }
                    break;
                case GameMsgType.MSG_C2S_RefuseCoupleApply:
                    lock (role.CoupleApplies)
                    {
                        if (!role.CoupleApplies.Remove(request.m_RoleId))
                        {
                            return;
                        }
                    }
                    if (other != null)
                    {
                        other.Send(CoupleMessages.Answer(role, false, request.m_Reason, null));
                    }
                    break;
                case GameMsgType.MSG_C2S_SeparateCouple:
                    Couple ended = role.Couple;
                    if (ended == null)
                    {
                        return;
                    }
                    m_World.EndCouple(ended);
                    Log.Write(ended.First.Name + " and " + ended.Second.Name + " separated");
                    SendBoth(ended, new Reply(GameMsgType.MSG_S2C_NotifyBeSeparated));
                    break;
            }
        }

        /// <summary>
        /// Sends the message to both roles of the couple that are on line.
        /// </summary>
        private void SendBoth(Couple pair, GameMsgBase msg)
        {
            foreach (Role role in new Role[] { pair.First, pair.Second })
            {
                Session session = m_World.FindSession(role.RoleID);
                if (session != null)
                {
                    session.Send(msg);
                }
            }
        }
    }
}
