/*
 * Reads one heart-beat team from a caller's buffer: the team byte, the chose-each-other flag, then
 * a ushort count followed by that many uint member ids.
 */
using System.Collections.Generic;

namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// A heart-beat team: its members, and whether they chose each other.
    /// </summary>
    public class HeartBeatTeamInfo
    {
        public byte m_HeartBeatTeam = 0;
        public bool m_SelectEachOther = false;
        public List<uint> m_TeamMember = new List<uint>();

        public void doDecode(NetReadBuffer DataIn)
        {
            m_HeartBeatTeam = DataIn.GetByte();
            m_SelectEachOther = DataIn.GetBool();
            // Cleared before reading, so a reused object holds only this team's members.
            m_TeamMember.Clear();
            ushort teamMemberCount = DataIn.GetUShort();
            for (int i = 0; i < teamMemberCount; i++)
            {
                m_TeamMember.Add(DataIn.GetUInt());
            }
        }
    }
}
