using LoveDance.Client.Network;

namespace LoveDance.Client.Network.Lantern
{
    /// <summary>
    /// A room of the lobby's room list (GameMsg_S2C_GetRoomListRes).
    /// </summary>
    public class LobbyRoomInfo
    {
        public uint m_nRoomID = 0;
        public string m_strRoomName = string.Empty;
        public bool m_bHasPwd = false;
        public byte m_nMode = 0;
        /// <summary>
        /// True once the room's dance has started.
        /// </summary>
        public bool m_bPlaying = false;
        public byte m_nPlayerCount = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoomID = DataIn.GetUInt();
            m_strRoomName = DataIn.GetPerfixString();
            m_bHasPwd = DataIn.GetBool();
            m_nMode = DataIn.GetByte();
            m_bPlaying = DataIn.GetBool();
            m_nPlayerCount = DataIn.GetByte();
        }
    }
}
