namespace LoveDance.Client.Network.Amusement
{
    /// <summary>
    /// Invite a role onto the player's device. The invited role gets the same action type with an
    /// AmusementActionParam_GetRequest.
    /// </summary>
    public class AmusementActionParam_Invite : AmusementActionParam
    {
        public uint m_RoleID = 0;

        public override byte ActionType
        {
            get { return 3; }
        }

        public override void doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_RoleID);
        }
    }
}
