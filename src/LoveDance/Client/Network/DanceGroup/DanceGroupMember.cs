namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// A member of the player's dance group.
    /// </summary>
    public class DanceGroupMember
    {
        public uint m_nRoleId = 0;
        public string m_strRoleName = string.Empty;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoleId = DataIn.GetUInt();
            m_strRoleName = DataIn.GetPerfixString();
        }
    }
}
