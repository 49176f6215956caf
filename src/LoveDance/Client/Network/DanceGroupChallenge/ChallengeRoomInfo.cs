namespace LoveDance.Client.Network.DanceGroupChallenge
{
    /// <summary>
    /// The room of a dance group challenge: scene, song, mode (a SongMode) and level (a SongLevel).
    /// </summary>
    public class ChallengeRoomInfo
    {
        public byte m_nSceneID = 0;
        public ushort m_nSongID = 0;
        public byte m_nMode = 0;
        public byte m_nLevel = 0;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nSceneID = DataIn.GetByte();
            m_nSongID = DataIn.GetUShort();
            m_nMode = DataIn.GetByte();
            m_nLevel = DataIn.GetByte();
        }
    }
}
