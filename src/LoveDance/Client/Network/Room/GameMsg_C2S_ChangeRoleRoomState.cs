namespace LoveDance.Client.Network.Room
{
    /// <summary>
    /// The player is ready or not (a RoleRoomState) in a room of a kind (a CreateRoomType).
    /// </summary>
    public class GameMsg_C2S_ChangeRoleRoomState : GameMsgBase
    {
        public byte m_RoomType = 0;
        public byte m_nRoleRoomState = 0;

        public GameMsg_C2S_ChangeRoleRoomState()
            : base((int)GameMsgType.MSG_C2S_ChangeRoleRoomState)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_RoomType);
            DataOut.PutByte(m_nRoleRoomState);

            return true;
        }
    }
}
