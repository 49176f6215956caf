// Stand-in of the game server: encounters. A role asking for an encounter waits for the next one of the other
// sex who asks; the two are put in an encounter room together (each told with both guests' looks).
using System.Collections.Generic;

namespace GameServer
{
    public partial class World
    {
        /// <summary>
        /// The roles waiting for an encounter, in the order they asked.
        /// </summary>
        private readonly List<Role> m_EncounterWaiting = new List<Role>();

        /// <summary>
        /// Puts the role in the waiting list; the partner it is matched with, or null while it waits.
        /// </summary>
        public Role RequestEncounter(Role role)
        {
            lock (m_Lock)
            {
                m_EncounterWaiting.Remove(role);
                Role partner = m_EncounterWaiting.Find(r => r.Sex != role.Sex && m_Online.ContainsKey(r.RoleID));
                if (partner == null)
                {
                    m_EncounterWaiting.Add(role);
                    return null;
                }
                m_EncounterWaiting.Remove(partner);
                return partner;
            }
        }

        public void CancelEncounter(Role role)
        {
            lock (m_Lock)
            {
                m_EncounterWaiting.Remove(role);
            }
        }
    }

    public partial class Session
    {
        private void OnRequestEncounterMatch()
        {
            Role role = Role;
            if (role == null)
            {
                return;
            }
            Role partner = m_World.RequestEncounter(role);
            if (partner == null)
            {
                return;
            }
            List<Role> guests = new List<Role> { partner, role };
            Send(new GameMsg_S2C_RequestEncounterMatchSuc(guests, Items(partner), Items(role)));
            Session other = m_World.FindSession(partner.RoleID);
            if (other != null)
            {
                other.Send(new GameMsg_S2C_RequestEncounterMatchSuc(guests, Items(partner), Items(role)));
            }
            Log.Write(m_strPeer + ": " + role.Name + " met " + partner.Name + " in an encounter");
        }
    }
}
