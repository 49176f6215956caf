namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// A role's team in the room (a RoomTeamColor).
    /// </summary>
    public class RoleRoomTeamInfo
    {
        public uint m_nRoleID = 0;
        public byte m_eRoomTeamColor = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_eRoomTeamColor = DataIn.GetByte();
        }
    }
}
