namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// The host sends the player of a seat (room type, a RoleRoomType, and position) out; a live room
    /// names the role too.
    /// </summary>
    public class GameMsg_C2S_KickPlayer : GameMsgBase
    {
        public byte m_nRoleRoomType = 0;
        public byte m_nRoleRoomPos = 0;
        public uint m_nRoleID = 0;

        public GameMsg_C2S_KickPlayer()
            : base((int)GameMsgType.MSG_C2S_KickPlayer)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRoleRoomType);
            DataOut.PutByte(m_nRoleRoomPos);
            DataOut.PutUInt(m_nRoleID);

            return true;
        }
    }
}
