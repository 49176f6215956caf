namespace LoveDance.Client.Network.Friend
{
    /// <summary>
    /// Asks the role to be the player's friend (the friend application window).
    /// </summary>
    public class GameMsg_C2S_SendFriendApply : GameMsgBase
    {
        public uint m_nRoleID = 0;

        public GameMsg_C2S_SendFriendApply()
            : base((int)GameMsgType.MSG_C2S_SendFriendApply)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);

            return true;
        }
    }
}
