namespace LoveDance.Client.Network
{
    /// <summary>
    /// The room of a lantern stage: scene, song, mode (a SongMode) and level (a SongLevel).
    /// </summary>
    public class LanternRoomInfo
    {
        public byte m_SceneID = 0;
        public ushort m_SongID = 0;
        public byte m_Mode = 0;
        public byte m_Level = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_SceneID = DataIn.GetByte();
            m_SongID = DataIn.GetUShort();
            m_Mode = DataIn.GetByte();
            m_Level = DataIn.GetByte();
        }
    }
}
