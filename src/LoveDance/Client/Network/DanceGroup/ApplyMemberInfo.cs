namespace LoveDance.Client.Network.DanceGroup
{
    /// <summary>
    /// A player who asked to join the dance group (MyDanceGroupData keeps them by role id).
    /// </summary>
    public class ApplyMemberInfo
    {
        public uint m_nRoleID = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
        }
    }
}
