using LoveDance.Client.Common;

namespace LoveDance.Client.Data.Studio
{
    /// <summary>
    /// One backdrop of a studio theme (StudioInfoMgr).
    /// </summary>
    public class CStudioBGInfo
    {
        public ushort m_nBGID = 0;
        public StudioType m_Theme = StudioType.None;
        public string m_strTexture = string.Empty;
    }
}
