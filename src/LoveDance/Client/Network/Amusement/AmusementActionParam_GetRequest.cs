namespace LoveDance.Client.Network.Amusement
{
    /// <summary>
    /// A role invites the player onto its device m_ItemIndex (the server's side of
    /// AmusementActionParam_Invite).
    /// </summary>
    public class AmusementActionParam_GetRequest : AmusementActionParam
    {
        public uint m_RoleID = 0;
        public string m_RoleName = string.Empty;
        public int m_ItemIndex = 0;

        public override byte ActionType
        {
            get { return 3; }
        }

        public override void doDecode(NetReadBuffer DataIn)
        {
            m_RoleID = DataIn.GetUInt();
            m_RoleName = DataIn.GetPerfixString();
            m_ItemIndex = DataIn.GetByte();
        }
    }
}
