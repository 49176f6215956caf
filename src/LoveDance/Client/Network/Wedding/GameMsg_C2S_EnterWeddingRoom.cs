namespace LoveDance.Client.Network.Wedding
{
    /// <summary>
    /// Enters the wedding room m_RoomId with its password; a room id of 0 is the player's couple's own
    /// room, made at its first entry. The answer is GameMsg_S2C_EnterWeddingRoomSuc or
    /// GameMsg_S2C_EnterWeddingRoomFail.
    /// </summary>
    public class GameMsg_C2S_EnterWeddingRoom : GameMsgBase
    {
        public uint m_RoomId = 0;
        public string m_Password = string.Empty;

        public GameMsg_C2S_EnterWeddingRoom()
            : base((int)GameMsgType.MSG_C2S_EnterWeddingRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_RoomId);
            DataOut.PutPerfixString(m_Password);

            return true;
        }
    }
}
