namespace LoveDance.Client.Network.Music
{
    /// <summary>
    /// One song of the music board: its file (for MusicLoader) and its cover (atlas and sprite).
    /// </summary>
    public class CMusicInfo
    {
        public ushort m_nMusicID;
        public string m_strMusicName = string.Empty;
        public string m_strFileName = string.Empty;
        public string m_strAtlas = string.Empty;
        public string m_strIcon = string.Empty;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nMusicID = DataIn.GetUShort();
            m_strMusicName = DataIn.GetPerfixString();
            m_strFileName = DataIn.GetPerfixString();
            m_strAtlas = DataIn.GetPerfixString();
            m_strIcon = DataIn.GetPerfixString();
        }
    }
}
