namespace LoveDance.Client.Network.Amusement
{
    /// <summary>
    /// Leave the device; empty from the client, the role that left from the server.
    /// </summary>
    public class AmusementActionParam_StopUseItem : AmusementActionParam
    {
        public uint m_RoleID = 0;

        public override byte ActionType
        {
            get { return 2; }
        }

        public override void doDecode(NetReadBuffer DataIn)
        {
            m_RoleID = DataIn.GetUInt();
        }
    }
}
