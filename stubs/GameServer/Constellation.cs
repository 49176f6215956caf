// Stand-in of the game server: the constellation match. A role in the lobby waits for the next role that
// enters it; the two are matched (and told a moment later) (each uses one of its daily matches), get how well their constellations
// fit and the questions of res/Data/ConstellationQuestion.txt, and send their answers.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LoveDance.Client.Network;

namespace GameServer
{
    public partial class Role
    {
        /// <summary>
        /// Constellation matches used today, and whether the role ever entered the lobby.
        /// </summary>
        public int ConstellationUses;
        public bool ConstellationEntered;
        public byte[] ConstellationAnswers;
        /// <summary>
        /// The role last matched with, until the two are in their room.
        /// </summary>
        public uint ConstellationPartner;
    }

    public partial class World
    {
        public const int ConstellationMaxUses = 3;
        public const ushort ConstellationMinLevel = 1;
        /// <summary>
        /// Milliseconds from a match to telling the two.
        /// </summary>
        public const int ConstellationMatchDelay = 3000;

        /// <summary>
        /// The roles in the constellation lobby waiting for a partner, in the order they came (one gone off line
        /// is passed over).
        /// </summary>
        private readonly List<Role> m_ConstellationLobby = new List<Role>();

        /// <summary>
        /// Puts the role in the lobby; null and the partner it is matched with (null while it waits), or the
        /// tips key of why it may not enter.
        /// </summary>
        public string EnterConstellationLobby(Role role, out Role partner)
        {
            partner = null;
            lock (m_Lock)
            {
                if (role.Level < ConstellationMinLevel)
                {
                    return "ConstellationMatch_Level_Too_Low";
                }
                if (role.ConstellationUses >= ConstellationMaxUses)
                {
                    return "ConstellationMatch_Exceed_Limit";
                }
                m_ConstellationLobby.Remove(role);
                partner = m_ConstellationLobby.Find(r => r.ConstellationUses < ConstellationMaxUses && m_Online.ContainsKey(r.RoleID));
                if (partner == null)
                {
                    m_ConstellationLobby.Add(role);
                    return null;
                }
                m_ConstellationLobby.Remove(partner);
                role.ConstellationPartner = partner.RoleID;
                partner.ConstellationPartner = role.RoleID;
                role.ConstellationUses++;
                partner.ConstellationUses++;
                return null;
            }
        }

        public void QuitConstellationLobby(Role role)
        {
            lock (m_Lock)
            {
                m_ConstellationLobby.Remove(role);
            }
        }

        /// <summary>
        /// How well two constellations fit, in percent: 100 for the same one, less by 8 for each sign between
        /// them around the zodiac.
        /// </summary>
        public static int ConstellationMatchRate(byte a, byte b)
        {
            int apart = Math.Abs(a - b) % 12;
            return 100 - 8 * Math.Min(apart, 12 - apart);
        }
    }

    public partial class Session
    {
        private void OnEnterConstellationLobby()
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            GameMsg_S2C_GetConstellationMatchInfoRes info = new GameMsg_S2C_GetConstellationMatchInfoRes();
            info.m_nMinRoleLevel = World.ConstellationMinLevel;
            info.m_nLeftOpenTime = (uint)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds;
            Send(info);
            Role partner;
            string error = m_World.EnterConstellationLobby(role, out partner);
            if (error != null)
            {
                GameMsg_S2C_EnterConstellationLobbyFail fail = new GameMsg_S2C_EnterConstellationLobbyFail();
                fail.m_strError = error;
                fail.m_nMaxUseCount = World.ConstellationMaxUses;
                Send(fail);
                return;
            }
            GameMsg_S2C_EnterConstellationLobbySuc suc = new GameMsg_S2C_EnterConstellationLobbySuc();
            suc.m_bFirstEnter = !role.ConstellationEntered;
            suc.m_nMaxUseCount = World.ConstellationMaxUses;
            suc.m_nLeftUseCount = World.ConstellationMaxUses - role.ConstellationUses;
            role.ConstellationEntered = true;
            Send(suc);
            Log.Write(m_strPeer + ": " + role.Name + " entered the constellation lobby");
            if (partner != null)
            {
                // both are told once the one who came last has its lobby up
                Task.Delay(World.ConstellationMatchDelay).ContinueWith(delegate
                {
                    Session other = m_World.FindSession(partner.RoleID);
                    Send(new GameMsg_S2C_ConstellationMatchSuc(partner, role));
                    if (other != null)
                    {
                        other.Send(new GameMsg_S2C_ConstellationMatchSuc(role, partner));
                    }
                });
                Log.Write(m_strPeer + ": " + role.Name + " matched with " + partner.Name + " by constellation");
            }
        }

        /// <summary>
        /// The two matched go into one constellation room of the park (the first to ask makes it and hosts it).
        /// </summary>
        private void OnEnterConstellationRoom()
        {
            Role role = Role;
            if (role == null || role.AmusementRoom != null || role.ConstellationPartner == 0)
            {
                Send(AmusementMessages.Error(GameMsgType.MSG_S2C_EnterAmusementRoomFail, "Amusement_RoomNotExist"));
                return;
            }
            Role partner = m_World.FindRole(role.ConstellationPartner);
            role.ConstellationPartner = 0;
            AmusementRoom room = partner != null ? partner.AmusementRoom : null;
            if (room != null && room.Type == (byte)AmusementRoomType.Constellation && room.HostID == partner.RoleID && room.Guests.Count == 1)
            {
                JoinAmusementRoom(role, room);
                return;
            }
            room = m_World.CreateAmusementRoom(role, 1, 0, role.Name, string.Empty);
            room.Type = (byte)AmusementRoomType.Constellation;
            Log.Write(role.Name + " made constellation room " + room.RoomID);
            Send(EnterAmusementRoom(room));
        }

        private void OnSendAnswer(GameMsg_C2S_SendAnswer request)
        {
            if (Role != null)
            {
                Role.ConstellationAnswers = request.m_Answers;
            }
        }
    }
}
