namespace LoveDance.Client.Network.Amusement
{
    /// <summary>
    /// The answer to a device invitation: whether it is taken, the inviter and its device. The
    /// inviter gets it back from the server in the same layout.
    /// </summary>
    public class AmusementActionParam_Response : AmusementActionParam
    {
        public bool m_Accept = false;
        public uint m_RoleID = 0;
        public int m_ItemIndex = 0;

        public override byte ActionType
        {
            get { return 4; }
        }

        public override void doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_Accept);
            DataOut.PutUInt(m_RoleID);
            DataOut.PutByte((byte)m_ItemIndex);
        }

        public override void doDecode(NetReadBuffer DataIn)
        {
            m_Accept = DataIn.GetBool();
            m_RoleID = DataIn.GetUInt();
            m_ItemIndex = DataIn.GetByte();
        }
    }
}
