namespace LoveDance.Client.Network.Friend
{
    /// <summary>
    /// Takes the role off the player's black list.
    /// </summary>
    public class GameMsg_C2S_RemoveBlackList : GameMsgBase
    {
        public uint m_nRoleID = 0;

        public GameMsg_C2S_RemoveBlackList()
            : base((int)GameMsgType.MSG_C2S_RemoveBlackList)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);

            return true;
        }
    }
}
