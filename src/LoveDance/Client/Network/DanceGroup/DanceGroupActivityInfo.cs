using System.Collections.Generic;

namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// The group's activity star: its level, the power gathered toward the next level, and the
    /// star levels whose packet the role has opened.
    /// </summary>
    public class DanceGroupActivityInfo
    {
        public ushort m_nStarLevel = 0;
        public uint m_nCurrentPowerValue = 0;
        public List<ushort> m_openPacketList = new List<ushort>();

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nStarLevel = DataIn.GetUShort();
            m_nCurrentPowerValue = DataIn.GetUInt();
            m_openPacketList.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                m_openPacketList.Add(DataIn.GetUShort());
            }
        }
    }
}
