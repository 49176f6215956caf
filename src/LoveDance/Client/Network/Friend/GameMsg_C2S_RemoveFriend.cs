namespace LoveDance.Client.Network.Friend
{
    /// <summary>
    /// Takes the role off the player's friend list (and the player off the role's).
    /// </summary>
    public class GameMsg_C2S_RemoveFriend : GameMsgBase
    {
        public uint m_nRoleID = 0;

        public GameMsg_C2S_RemoveFriend()
            : base((int)GameMsgType.MSG_C2S_RemoveFriend)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);

            return true;
        }
    }
}
