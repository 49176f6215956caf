namespace LoveDance.Client.Network.Wedding
{
    /// <summary>
    /// The player's wedding is near: when it is held (seconds since 1970; 0 when it has ended), the
    /// line and the room.
    /// </summary>
    public class GameMsg_S2C_NotifyWeddingPerpare : GameMsgBase
    {
        public uint m_Time = 0;
        public string m_strLineName = string.Empty;
        public uint m_RoomId = 0;

        public GameMsg_S2C_NotifyWeddingPerpare()
            : base((int)GameMsgType.MSG_S2C_NotifyWeddingPerpare)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Time = DataIn.GetUInt();
            m_strLineName = DataIn.GetPerfixString();
            m_RoomId = DataIn.GetUInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyWeddingPerpare();
        }
    }
}
