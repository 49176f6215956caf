// Stand-in of the game server: a role's medals, which activities give and the role wears.
using System.Collections.Generic;

namespace GameServer
{
    public partial class Role
    {
        /// <summary>
        /// The medals the role owns, by id.
        /// </summary>
        public readonly List<int> Medals = new List<int>();
    }

    public partial class Session
    {
        /// <summary>
        /// The role comes to own the medal (once).
        /// </summary>
        private void AddMedal(int medalId)
        {
            Role role = Role;
            lock (m_World.Lock)
            {
                if (role != null && !role.Medals.Contains(medalId))
                {
                    role.Medals.Add(medalId);
                }
            }
        }
    }
}
