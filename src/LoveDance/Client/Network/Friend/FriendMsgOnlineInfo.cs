namespace LoveDance.Client.Network.Friend
{
    /// <summary>
    /// A friend with whether it is online and its state (what it is doing now; FriendInfo.m_State).
    /// </summary>
    public class FriendMsgOnlineInfo : FriendMsgInfo
    {
        public byte m_nState = 0;
        public bool m_bIsOnline = false;

        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);
            m_nState = DataIn.GetByte();
            m_bIsOnline = DataIn.GetBool();
        }
    }
}
