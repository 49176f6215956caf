namespace LoveDance.Client.Data.Model
{
    /// <summary>
    /// A song mode (a SongMode) as the screens show it: its name and the icon of its song choice (a texture, or a sprite
    /// of the atlas m_strChooseMusicAtlas).
    /// </summary>
    public class CModelInfo
    {
        public byte m_nModelID = 0;
        public string m_strModelName = string.Empty;
        public string m_strChooseMusicIcon = string.Empty;
        public string m_strChooseMusicAtlas = string.Empty;
    }
}
