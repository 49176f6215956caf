namespace LoveDance.Client.Network.Amusement
{
    /// <summary>
    /// End the pose; empty from the client, the role from the server.
    /// </summary>
    public class AmusementActionParam_StopPose : AmusementActionParam
    {
        public uint m_RoleID = 0;

        public override byte ActionType
        {
            get { return 7; }
        }

        public override void doDecode(NetReadBuffer DataIn)
        {
            m_RoleID = DataIn.GetUInt();
        }
    }
}
