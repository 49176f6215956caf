namespace LoveDance.Client.Network.Friend
{
    /// <summary>
    /// The role that asks to become the player's friend, with the forms of address it chose: how it
    /// calls the player (m_bCallTo) and how it wants to be called (m_bCallBy).
    /// </summary>
    public class FriendApplicationInfo : FriendMsgInfo
    {
        public byte m_bCallBy = 0;
        public byte m_bCallTo = 0;

        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);
            m_bCallBy = DataIn.GetByte();
            m_bCallTo = DataIn.GetByte();
        }
    }
}
