namespace LoveDance.Client.Network.Amusement
{
    /// <summary>
    /// Strike a pose (its animation id); the server adds the role that does.
    /// </summary>
    public class AmusementActionParam_Pose : AmusementActionParam
    {
        public uint m_RoleID = 0;
        public int m_PoseAniID = 0;

        public override byte ActionType
        {
            get { return 6; }
        }

        public override void doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte((byte)m_PoseAniID);
        }

        public override void doDecode(NetReadBuffer DataIn)
        {
            m_RoleID = DataIn.GetUInt();
            m_PoseAniID = DataIn.GetByte();
        }
    }
}
