using System.Collections.Generic;

namespace LoveDance.Client.Network.DanceGroupCeremony
{
    /// <summary>
    /// A ceremony room: its state (an ECeremonyState), the seconds left before it starts (counted
    /// down on the client) and its players.
    /// </summary>
    public class CeremonyRoomInfo
    {
        public byte m_nCeremonyState = 0;
        public float m_nCeremontyCD = 0;
        public List<CeremonyPlayerShowInfo> m_ListCeremonyPlayers = new List<CeremonyPlayerShowInfo>();

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nCeremonyState = DataIn.GetByte();
            m_nCeremontyCD = DataIn.GetFloat();
            m_ListCeremonyPlayers.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                CeremonyPlayerShowInfo item = new CeremonyPlayerShowInfo();
                item.doDecode(DataIn);
                m_ListCeremonyPlayers.Add(item);
            }
        }
    }
}
